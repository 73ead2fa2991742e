/*
 * One leaderboard row: InitializeData writes the three given strings into its texts, and
 * InitializeMyUserBackgrounds recolors the row for the local user.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingElement : MonoBehaviour
{
    public Text Name;
    public Text Order;
    public Text Score;
    public Image ScoreImage;
    public Image BackgroundImage;

    public void InitializeData(string name,string order,string score)
    {
        Name.text = name;
        Order.text = order;
        Score.text = score;

    }
    public void InitializeMyUserBackgrounds()
    {
        ScoreImage.color = Color.white;
        BackgroundImage.color = new Color(0.6f, 0.86f, 0.4f, 1.0f);
  
    }
}
