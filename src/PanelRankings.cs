/*
 * Shows a Facebook score leaderboard. Open shows the panel and requests scores once; while the
 * Facebook SDK is uninitialized, it instead subscribes itself to the login event and starts
 * initialization, so it runs again after login. InitedLeaderBoard sorts the scores, adds a
 * RankingElement row per entry under ContentTransform, sizes the content and scrolls it by the
 * user's row.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PanelRankings : FootballBehaviour {
    private MenuUIManager MenuUIManager{ get;set;}
    public RectTransform ContentTransform;
    public RankingElement RankingElement;
    private bool isInitiedList; 
    public void Initialize(MenuUIManager menuUiManager)
    {
        MenuUIManager = menuUiManager;
    }

    public void Open()
    {
        if (Facebook.Unity.FB.IsInitialized)
        {
            CanvasGroup.Open();
            // The flag is set on the first answer, even an empty one, so scores are requested only
            // until then.
            if (!isInitiedList)
            {
                FacebookManager.Instance.OnLoadedLeaderboardItems += InitedLeaderBoard;
                FacebookManager.Instance.GetScore();   
            }
        }
        else
        {
            FacebookManager.Instance.OnLoginFaceBook += Open;
            FacebookManager.Instance.Initialize();
        }
    }

    public void Close()
    {
        CanvasGroup.Close();
    }
    public void InitedLeaderBoard(FacebookScoreData scores)
    {
        isInitiedList = true;
        int counter = 1;
        int mainImagePosition = 0;
        LayoutElement layoutElement = RankingElement.GetComponent<LayoutElement>();
        float minHeightSize = layoutElement.minHeight;
        int padding =25;
        
        if (scores.data!=null && scores.data.Count>0)
        {
            // Scores are strings parsed as int, so "10" ranks above "9", and a non-numeric score
            // throws.
            scores.data = scores.data.OrderByDescending(o=>int.Parse(o.score)).ToList();
            float totalheight = 0;
            foreach (var facebookScoreItem in scores.data)
            {
                
                string name = facebookScoreItem.user.name;
                string score = facebookScoreItem.score;
               
                RankingElement rankElm = Instantiate(RankingElement,Vector3.zero,Quaternion.identity);
                
                
                rankElm.InitializeData(name, counter.ToString(), score);
                counter++;
                rankElm.transform.SetParent(ContentTransform.transform);
                rankElm.transform.localScale = Vector3.one;
                totalheight += minHeightSize;
                var isMe = FacebookManager.Instance.IsMe(facebookScoreItem.user.id);
                if (isMe)
                {
                    rankElm.InitializeMyUserBackgrounds();
                    // This is stored after counter++, so it is rank plus one: rank 1 stores 2.
                    mainImagePosition = counter;
                }
            }
            // After the loop, counter - 1 is the row count: 3 rows with minHeight 100 and padding
            // 25 give 300 + 75 = 375.
            totalheight += (counter - 1)*padding;
            ContentTransform.sizeDelta = new Vector2(ContentTransform.sizeDelta.x,totalheight);
            // With a row step of 125, rank 1 gives (2 - 5) * 125 = -375 and rank 7 gives 375. If
            // no row is the user's, the value stays 0 and gives -625.
            float height = (mainImagePosition-5) * (minHeightSize+padding);
            ContentTransform.anchoredPosition = new Vector2(ContentTransform.anchoredPosition.x,height);
        }

    }
}
