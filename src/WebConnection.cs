/*
 * Loads the game's configuration JSON (characters, cards, missions, teams, shop, game data and
 * forma prices) and keeps the player's saved progress in one persistent singleton, along with
 * helpers for ads, textures and leaderboards. On its first run, Initialize starts a chain of
 * coroutines. Each successful download saves its text to persistent storage, deserializes it and
 * starts the next download, and the chain ends by initializing MainGameManager. A seven-second
 * timer fills any file still missing from the saved copy or the bundled Resources asset, and it
 * sets per-file force flags so that late downloads are ignored. Player values live in PlayerPrefs,
 * and listeners learn of changes through two events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Advertisements;
using Characters;
using Facebook.Unity;


/// <summary>
/// Scene-independent holder of downloaded data and player progress. Only one instance is expected,
/// reached through Instance.
/// </summary>
public class WebConnection : FootballBehaviour
{
    private static WebConnection instance = null;
    /// <summary>
    /// Lazy singleton: returns the cached instance, otherwise adopts one already in the scene, and
    /// creates a new GameObject with the component only when neither exists.
    /// </summary>
    internal static WebConnection Instance
    {
        get
        {
            if (instance != null)
                return instance;

            instance = FindObjectOfType(typeof(WebConnection)) as WebConnection;

            if (instance != null)
                return instance;

            var go = new GameObject("WebConnection");
            instance = go.AddComponent<WebConnection>();
            return instance;
        }
    }

    public string IOSLeaderBoardKey = "IOS_LEADERBOARD_ID";
    public string GoogleLeaderBoardKey = "GOOGLE_LEADERBOARD_ID";

    #region Json Data

    // Offical JSONs, downloaded from the game server set in ServerUrl
    public static string ServerUrl = "http://203.0.113.10";
    /// <summary>
    /// Each URL is rebuilt from ServerUrl on every read, so changing ServerUrl before Initialize
    /// redirects all eight downloads.
    /// </summary>
    private static string mCharJsonPath { get { return ServerUrl + "/Characters.json"; } }
    private static string mCardsJsonPath { get { return ServerUrl + "/Cards.json"; } }
    private static string mTimeMissionJsonPath { get { return ServerUrl + "/TimeMissions.json"; } }
    private static string mFormaPriceJsonPath { get { return ServerUrl + "/FormaPrice.json"; } }
    private static string mTeamsJsonPath { get { return ServerUrl + "/Teams.json"; } }
    private static string mShopJsonPath { get { return ServerUrl + "/ShopItems.json"; } }
    private static string mGameDataJsonPath { get { return ServerUrl + "/GameData.json"; } }
    private static string mRunMissionJsonPath { get { return ServerUrl + "/RunMissions.json"; } }

    /// <summary>
    /// When true, the network is skipped and every JSON is read from the saved or bundled copy.
    /// </summary>
    public bool DownloadResources;
    
    public CharacterData CharacterData;

    public CharacterItem CharacterItemPicked;

    public List<CharacterItem> CharacterItem;

    public CardData CardData;
    public CharacterCards CurrentCharacterCards;

    public TimeMissionsData[] TimeMissionsData;

    public FormaPriceData[] FormaPriceData;

    public GameDataValues GameData;

    public ShopData ShopData;

    public TeamData TeamsData;
    public TeamItem CurrentTeam;

    public RunMissionData[] RunMissionData { get; set; }

    public string UserName { get; set; }

    public GameType GameType;
    public int CharacterXp;
    public int CharacterLevel;
    public int CharacterSkillPoint;
    public int CurrentGainedSkillPoint;
    public int CharacterTrophy;
    public int CurrentGainedTrophy;
    public int CardsCount;

    public int MaxSeasonCount;

   
    
    public string LastScreenShotPath { get; set; }

    public TextureDownloadProperty Texture1 { get; set; }

    public SoundManager SoundManager { get; set; }

    /// <summary>
    /// Card sets of the characters, keyed by character index.
    /// </summary>
    public Dictionary<int, CharacterCards> CharacterCardsDict = new Dictionary<int, CharacterCards>();

    /// <summary>
    /// For statistics scene.
    /// </summary>
    public Dictionary<string, string> PlayerStatisticDict = new Dictionary<string, string>();

    /// <summary>
    /// Static so it survives scene reloads. It becomes true as soon as any one JSON is loaded, and
    /// Initialize then takes the reload path instead of downloading again.
    /// </summary>
    private static bool mIsJsonDownloaded = false;
    private int mSavedChar;
    /// <summary>
    /// Each flag is set when its JSON is loaded by either path. The seven-second fallback reads
    /// them to decide which files still need a local copy.
    /// </summary>
    private bool mIsDownloadedCharJson = false, mIsDownloadedCardsJson = false, 
        mIsDownloadedTimeMissionsJson = false, mIsDownloadedTeamJson = false, mIsDownloadedShopJson = false,
        mIsDownloadedFormaPriceJson = false, mIsDownloadedGameDataJson = false, mIsDownloadedRunMissionsJson = false;
    
    /// <summary>
    /// Guards MainGameManager.Instance.Initialize so that the last download and the fallback timer
    /// call it only once between them.
    /// </summary>
    private bool mIsDownloadSucceed = false;

    #endregion
    
    private LobbyManager mLobbyManager;

    #region Events
    public event Action OnUpdateSkillCard;
    public event Action OnUpdateTrophy;
    #endregion

    #region Character Attribures

    public bool FirstLogin = false;
    #endregion

    #region Resources Json Path
    
    /// <summary>
    /// Set by the fallback for each file it loads locally. A download that finishes afterwards sees
    /// its flag and discards its result rather than overwriting the local data or continuing the
    /// chain.
    /// </summary>
    private bool ForceCharJson = false, ForceCardsJson = false, ForceTimeMissions = false, ForceTeamJson = false,
        ForceShopJson = false, ForceFormaPrice = false, ForceGameDataJson = false, ForceRunMissionsJson = false;
    
    #endregion

    /// <summary>
    /// Assigned in Initialize. Saving and every Resource*Json method build paths from it, so they
    /// must not run before Initialize.
    /// </summary>
    private string mResourcesPath;

    #region Overrides

    /// <summary>
    /// First call: sets up social, push and sound services, marks the object DontDestroyOnLoad and
    /// starts loading the JSON. Later calls after a scene reload find the data already present, so
    /// they rebuild the character lists and restart MainGameManager and the music instead.
    /// </summary>
    public void Initialize(LobbyManager lobbyManager)
    {
        mResourcesPath = Application.persistentDataPath;
        // A missing key reads as 0, so FirstLogin is true until some other code stores a non-zero
        // value under this exact key, including its trailing space.
        FirstLogin = PlayerPrefs.GetInt("FIRST_LOGIN ", 0) == 0;
        mLobbyManager = lobbyManager;

        if (!mIsJsonDownloaded)
        {
            mLobbyManager.SocialManager.Initialize();

            #region Character Members

            CharacterItem = new List<Characters.CharacterItem>();

            #endregion

            DontDestroyOnLoad(gameObject);
            OnesignalSoccer.Instance.Initialize();
            // The SoundManager is instantiated from the lobby's prefab only on the first run.
            // Because this object persists, the copy is reused on later reloads.
            SoundManager = Instantiate(mLobbyManager.SoundManager);
            SoundManager.Initialize();
            DownloadJson();
        }
        else
        {
            InitializeCharacter();
            // SetChars rebuilds CharacterItem and BoughtCharacters from the already loaded
            // CharacterData, then calls InitializeCharacter itself.
            SetChars();
            MainGameManager.Instance.Initialize();
            MainGameManager.Instance.MenuUIManager.PanelCustomize.SetFormaList();
            if (SoundManager != null)
            {
                SoundManager.StopAllSounds();
                SoundManager.StartBackgroundMusic();
            }
        }
        mLobbyManager.SocialManager.Initialize();
    }

    #endregion

    /// <summary>
    /// Force start the game with local resource files if any of downloads is failed.
    /// </summary>
    private void ForceStartGameWithResourceFiles()
    {
        // Runs seven seconds after the download chain starts. For every file whose flag is still
        // false, it sets the force flag first, so a late coroutine result is dropped, and then
        // loads the local copy.
        if (!DownloadResources)
        {
            if (!mIsDownloadedCharJson)
            {
                ForceCharJson = true;
                Debug.Log("Dwn - failed : CharJson - resourcing.");
                StopCoroutine(DownloadCharJson());
                ResourceCharJson();
            }
            
            // Game data is loaded here ahead of cards. Characters still come first, because
            // InitCharacterCards relies on mSavedChar, which character loading sets.
            if (!mIsDownloadedGameDataJson)
            {
                ForceGameDataJson = true;
                Debug.Log("Dwn - failed : GameDataJson - resourcing.");
                StopCoroutine(DownloadGameDataJson());
                ResourceGameDataJson();
            }
            
            if (!mIsDownloadedCardsJson)
            {
                Debug.Log("Dwn - failed : CardsJson - resourcing.");
                ForceCardsJson = true;
                StopCoroutine(DownloadCardsJson());
                ResourceCardsJson();
            }

            if (!mIsDownloadedTimeMissionsJson)
            {
                ForceTimeMissions = true;
                Debug.Log("Dwn - failed : TimeMissionsJson - resourcing.");
                StopCoroutine(DownloadTimeMissionsJson());
                ResourceTimeMissionsJson();
            }

            if (!mIsDownloadedTeamJson)
            {
                ForceTeamJson = true;
                Debug.Log("Dwn - failed : TeamJson - resourcing.");
                StopCoroutine(DownloadTeamJson());
                ResourceTeamsJson();
            }

            if (!mIsDownloadedShopJson)
            {
                ForceShopJson = true;
                Debug.Log("Dwn - failed : ShopJson - resourcing.");
                StopCoroutine(DownloadShopJson());
                ResourceShopJson();
            }
            
            if (!mIsDownloadedFormaPriceJson)
            {
                ForceFormaPrice = true;
                Debug.Log("Dwn - failed : FormaPriceJson - resourcing.");
                StopCoroutine(DownloadFormaPriceJson());
                ResourceFormaPriceJson();
            }
            
            if (!mIsDownloadedRunMissionsJson)
            {
                ForceRunMissionsJson = true;
                Debug.Log("Dwn - failed : ForceRunMissionsJson - resourcing.");
                StopCoroutine(DownloadRunMissionJson());
                ResourceRunMissionsJson();
            }

            // Starts the game exactly once when the chain did not reach its end, so players
            // continue with local data after a slow or stalled download.
            if (!mIsDownloadSucceed)
            {
                MainGameManager.Instance.Initialize();
                mIsDownloadSucceed = true;
            }
        }
    }

    /// <summary>
    /// Only with a reachable network and DownloadResources off does it start the chain (characters
    /// → cards → time missions → teams → shop → game data → run missions → forma price) and arm the
    /// fallback timer. Otherwise everything is loaded locally at once.
    /// </summary>
    private void DownloadJson()
    {
        if (IsInternetConnection() && !DownloadResources)
        {
            // Called by name through Invoke, so renaming ForceStartGameWithResourceFiles silently
            // disables the fallback.
            Invoke("ForceStartGameWithResourceFiles", 7);
            StartCoroutine(DownloadCharJson());
        }
        else
        {
            ResourceAllJson();
        }
    }

    /// <summary>
    /// Loads characters first and cards second, so that mSavedChar is set before the card set is
    /// selected, then starts the game straight away.
    /// </summary>
    private void ResourceAllJson()
    {
        ResourceCharJson();
        ResourceCardsJson();
        ResourceTimeMissionsJson();
        ResourceFormaPriceJson();
        ResourceTeamsJson();
        ResourceShopJson();
        ResourceGameDataJson();
        ResourceRunMissionsJson();
        MainGameManager.Instance.Initialize();
    }

    private bool IsInternetConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// Selects the saved character and makes it the only Activated entry: any other Activated item
    /// is demoted to Owned. Also maps each name to the PlayerPrefs key that UpdatePlayerStatistics
    /// uses.
    /// </summary>
    private void InitializeCharacter()
    {

        mSavedChar = PlayerPrefs.GetInt("SelectedCharIndex", 0);
        // The saved index must lie within the four entries built by SetChars; anything else
        // throws.
        CharacterItemPicked = CharacterItem[mSavedChar];
        
        for (int i = 0; i < CharacterItem.Count; i++)
        {
            if (CharacterItem[i].State == (int) Character.CharacterState.Activated)
                CharacterItem[i].State = (int) Character.CharacterState.Owned;

            if (!PlayerStatisticDict.ContainsKey(CharacterItem[i].Name))
                PlayerStatisticDict.Add(CharacterItem[i].Name, CharacterItem[i].Name + "Statistics");
        }

        CharacterItemPicked.State = (int) Character.CharacterState.Activated;

        // First-run defaults are level 1, 10 trophies and 500 skill points. The keys must keep
        // their exact spelling or saved progress is lost.
        CharacterLevel = PlayerPrefs.GetInt("CharacterLevl", 1);
        CharacterTrophy = PlayerPrefs.GetInt("CharacterThrophy", 10);
        CharacterSkillPoint = PlayerPrefs.GetInt("CharacterSkillPoint", 500);
    }

    #region Character Result

    public int GetCharacterLevel()
    {
        CharacterLevel = PlayerPrefs.GetInt("CharacterLevl", 1);
        return CharacterLevel;
    }

    /// <summary>
    /// Increments the stored level rather than the field, e.g. stored 3 becomes 4 and is written
    /// back, so two calls raise it by two.
    /// </summary>
    public void SetCharacterLevel()
    {
        CharacterLevel = PlayerPrefs.GetInt("CharacterLevl", 1);
        CharacterLevel++;
        PlayerPrefs.SetInt("CharacterLevl", CharacterLevel);
    }

    #endregion

    #region Download Jsons from Web Url

    /// <summary>
    /// Writes to the same persistent path that the Resource*Json methods check first, so a
    /// downloaded file takes priority over the bundled asset on later offline starts.
    /// </summary>
    public void SaveResourcesTextFromDownloadedText(string fileName, string downloadedText)
    {
        string filePath = mResourcesPath + "/" + fileName + ".json";
        File.WriteAllText(filePath, downloadedText);
    }

    #region CaracterJson

    private IEnumerator DownloadCharJson()
    {
        WWW www = new WWW(mCharJsonPath);
        yield return www;
        // The WWW error string is empty on success. On failure the local copy is loaded, but no
        // further download is started, so later files wait for the fallback timer.
        if (string.IsNullOrEmpty(www.error))
        {
            if (!ForceCharJson)
            {
                mIsJsonDownloaded = true;

                SaveResourcesTextFromDownloadedText("Characters", www.text);
                CharacterData = JsonConvert.DeserializeObject<CharacterData>(www.text);
                // Characters must be in place before the cards download, because
                // InitCharacterCards selects the card set by the saved character index.
                SetChars();
                mIsDownloadedCharJson = true;
                StartCoroutine(DownloadCardsJson());
            }
            
        }
        else
        {
            if (!ForceCharJson)
                ResourceCharJson();
        }
    }

    private IEnumerator DownloadShopJson()
    {
        WWW www = new WWW(mShopJsonPath);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (!ForceShopJson)
            {
                mIsJsonDownloaded = true;

                SaveResourcesTextFromDownloadedText("ShopItems", www.text);
                ShopData = JsonConvert.DeserializeObject<ShopData>(www.text);

                // InAppPurchase is initialized only after ShopData exists, both here and in
                // ResourceShopJson.
                InAppPurchase.Instance.Initialize();
                mIsDownloadedShopJson = true;
                StartCoroutine(DownloadGameDataJson());
            }
        }
        else
        {
            if (!ForceShopJson)
                ResourceShopJson();
        }
    }

    private IEnumerator DownloadTeamJson()
    {
        WWW www = new WWW(mTeamsJsonPath);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (!ForceTeamJson)
            {
                mIsJsonDownloaded = true;

                SaveResourcesTextFromDownloadedText("Teams", www.text);
                TeamsData = JsonConvert.DeserializeObject<TeamData>(www.text);
                // The season count comes from the last team in the list. An empty list makes
                // LastOrDefault return null, and this line throws.
                MaxSeasonCount = TeamsData.Teams.LastOrDefault().Season;

                mIsDownloadedTeamJson = true;
                StartCoroutine(DownloadShopJson());
            }
        }
        else
        {
            if (!ForceTeamJson)
                ResourceTeamsJson();
        }
    }

    #endregion

    #region CardsJson

    private IEnumerator DownloadCardsJson()
    {
        WWW www = new WWW(mCardsJsonPath);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (!ForceCardsJson)
            {
                mIsJsonDownloaded = true;

                SaveResourcesTextFromDownloadedText("Cards", www.text);
                CardData = JsonConvert.DeserializeObject<CardData>(www.text);
                // The card dictionary is filled only on the first load, so a later call keeps the
                // existing sets.
                InitCharacterCards();
                SetMaxCardCount();
                mIsDownloadedCardsJson = true;
                StartCoroutine(DownloadTimeMissionsJson());
            }
        }
        else
        {
            if (!ForceCardsJson)
                ResourceCardsJson();
        }
    }

    #endregion

    #region TimeMissionsJson

    private IEnumerator DownloadTimeMissionsJson()
    {
        WWW www = new WWW(mTimeMissionJsonPath);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (!ForceTimeMissions)
            {
                mIsJsonDownloaded = true;

                SaveResourcesTextFromDownloadedText("TimeMissions", www.text);
                TimeMissionsData = JsonConvert.DeserializeObject<TimeMissionsData[]>(www.text);
                mIsDownloadedTimeMissionsJson = true;
                StartCoroutine(DownloadTeamJson());
            }
        }
        else
        {
            if (!ForceTimeMissions)
                ResourceTimeMissionsJson();
        }
    }

    #endregion

    #region GameDataJson

    private IEnumerator DownloadGameDataJson()
    {
        WWW www = new WWW(mGameDataJsonPath);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (!ForceGameDataJson)
            {
                mIsJsonDownloaded = true;

                SaveResourcesTextFromDownloadedText("GameData", www.text);
                GameData = JsonConvert.DeserializeObject<GameDataValues>(www.text);
                mIsDownloadedGameDataJson = true;
                StartCoroutine(DownloadRunMissionJson());
            }
        }
        else
        {
            if (!ForceGameDataJson)
                ResourceGameDataJson();
        }
    }

    private IEnumerator DownloadRunMissionJson()
    {
        WWW www = new WWW(mRunMissionJsonPath);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (!ForceRunMissionsJson)
            {
                mIsJsonDownloaded = true;
                SaveResourcesTextFromDownloadedText("RunMissions", www.text);
                RunMissionData = JsonConvert.DeserializeObject<RunMissionData[]>(www.text);
                mIsDownloadedRunMissionsJson = true;
                StartCoroutine(DownloadFormaPriceJson());
            }
        }
        else
        {
            if (!ForceRunMissionsJson)
                ResourceRunMissionsJson();
        }
    }

    #endregion

    #region FormaPriceJson

    private IEnumerator DownloadFormaPriceJson()
    {
        WWW www = new WWW(mFormaPriceJsonPath);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (!ForceFormaPrice)
            {
                mIsJsonDownloaded = true;

                SaveResourcesTextFromDownloadedText("FormaPrice", www.text);
                FormaPriceData = JsonConvert.DeserializeObject<FormaPriceData[]>(www.text);
                // Refreshes the customize panel's forma list now that prices exist. This relies on
                // MainGameManager's menu already being reachable.
                MainGameManager.Instance.MenuUIManager.PanelCustomize.SetFormaList();
                mIsDownloadedFormaPriceJson = true;
                // This is the last link of the chain, so reaching it means every download
                // succeeded; the shared flag stops the fallback from starting the game a second
                // time.
                if (!mIsDownloadSucceed)
                {
                    mIsDownloadSucceed = true;
                    MainGameManager.Instance.Initialize();
                }
            }
        }
        else
        {
            if (!ForceFormaPrice)
                ResourceFormaPriceJson();
        }
    }

    #endregion
    
    

    /// <summary>
    /// The order Standard, Speedy, Girl, Stronger fixes indexes 0–3, which match the keys of
    /// CharacterCardsDict, the positions in BoughtCharacters and the saved "SelectedCharIndex".
    /// </summary>
    private void SetChars()
    {
        CharacterItem.Clear();
        CharacterItem.Add(CharacterData.Standard);
        CharacterItem.Add(CharacterData.Speedy);
        CharacterItem.Add(CharacterData.Girl);
        CharacterItem.Add(CharacterData.Stronger);

        BoughtCharacters = new List<int>(4);
        // The bought list is seeded from the item states before InitializeCharacter changes them
        // to Owned or Activated.
        InitializeBoughtCharacters();
        InitializeCharacter();
    }

    #endregion
    
    #region ResourcesJson

    /// <summary>
    /// Char Json
    /// </summary>
    private void ResourceCharJson()
    {
        // Prefers the copy saved by an earlier download and falls back to the asset bundled under
        // Resources. Every Resource*Json method follows this pattern.
        if (File.Exists(mResourcesPath + "/Characters.json"))
        {
            string json = File.ReadAllText(mResourcesPath + "/Characters.json");
            CharacterData = JsonConvert.DeserializeObject<CharacterData>(json);
        }
        else
        {
            TextAsset textJson = Resources.Load("Characters") as TextAsset;
            CharacterData = JsonConvert.DeserializeObject<CharacterData>(textJson.text);
        }

        SetChars();
        // Marking the file as loaded keeps the fallback timer from loading it again.
        mIsDownloadedCharJson = true;
        mIsJsonDownloaded = true;
    }

    /// <summary>
    /// Cards Json
    /// </summary>
    private void ResourceCardsJson()
    {
        if (File.Exists(mResourcesPath + "/Cards.json"))
        {
            string json = File.ReadAllText(mResourcesPath + "/Cards.json");
            CardData = JsonConvert.DeserializeObject<CardData>(json);
        }
        else
        {
            TextAsset textJson = Resources.Load("Cards") as TextAsset;
            CardData = JsonConvert.DeserializeObject<CardData>(textJson.text);
        }

        InitCharacterCards();
        SetMaxCardCount();
        mIsDownloadedCardsJson = true;
        mIsJsonDownloaded = true;
    }

    /// <summary>
    /// Set current card set of character
    /// </summary>
    /// <param name="index"></param>
    public void SetSelectedCharacterCards(int index)
    {
        // Throws if the index has no card set, i.e. anything outside 0–3 once InitCharacterCards
        // has run.
        CurrentCharacterCards = CharacterCardsDict[index];
    }

    /// <summary>
    /// TimeMissions Json
    /// </summary>
    private void ResourceTimeMissionsJson()
    {
        if (File.Exists(mResourcesPath + "/TimeMissions.json"))
        {
            string json = File.ReadAllText(mResourcesPath + "/TimeMissions.json");
            TimeMissionsData = JsonConvert.DeserializeObject<TimeMissionsData[]>(json);
        }
        else
        {
            TextAsset textJson = Resources.Load("TimeMissions") as TextAsset;
            TimeMissionsData = JsonConvert.DeserializeObject<TimeMissionsData[]>(textJson.text);
        }

        mIsJsonDownloaded = true;
        mIsDownloadedTimeMissionsJson = true;
    }

    /// <summary>
    /// Forma Price Json
    /// </summary>
    private void ResourceFormaPriceJson()
    {
        if (File.Exists(mResourcesPath + "/FormaPrice.json"))
        {
            string json = File.ReadAllText(mResourcesPath + "/FormaPrice.json");
            FormaPriceData = JsonConvert.DeserializeObject<FormaPriceData[]>(json);
        }
        else
        {
            TextAsset textJson = Resources.Load("FormaPrice") as TextAsset;
            FormaPriceData = JsonConvert.DeserializeObject<FormaPriceData[]>(textJson.text);
        }

        // Same panel refresh as in the download path, so forma prices appear whichever source
        // supplied them.
        MainGameManager.Instance.MenuUIManager.PanelCustomize.SetFormaList();

        mIsDownloadedFormaPriceJson = true;
        mIsJsonDownloaded = true;
    }

    /// <summary>
    /// Save Json Data about Teams info
    /// </summary>
    private void ResourceTeamsJson()
    {
        if (File.Exists(mResourcesPath + "/Teams.json"))
        {
            String json = File.ReadAllText(mResourcesPath + "/Teams.json");
            TeamsData = JsonConvert.DeserializeObject<TeamData>(json);
        }
        else
        {
            TextAsset textJson = Resources.Load("Teams") as TextAsset;
            TeamsData = JsonConvert.DeserializeObject<TeamData>(textJson.text);
        }
        MaxSeasonCount = TeamsData.Teams.LastOrDefault().Season;
        mIsJsonDownloaded = true;
        mIsDownloadedTeamJson = true;
    }
    
    /// <summary>
    /// Save Json Data about Shops Items
    /// </summary>
    private void ResourceShopJson()
    {
        if (File.Exists(mResourcesPath + "/ShopItems.json"))
        {
            String json = File.ReadAllText(mResourcesPath + "/ShopItems.json");
            ShopData = JsonConvert.DeserializeObject<ShopData>(json);
        }
        else
        {
            TextAsset textJson = Resources.Load("ShopItems") as TextAsset;
            ShopData = JsonConvert.DeserializeObject<ShopData>(textJson.text);
        }
        // Initializes InAppPurchase again for each load of the shop data. On the download path,
        // this call is reached only when the download failed.
        InAppPurchase.Instance.Initialize();
        mIsJsonDownloaded = true;
        mIsDownloadedShopJson = true;
    }

    /// <summary>
    /// Json Data about Game
    /// </summary>
    private void ResourceGameDataJson()
    {
        if (File.Exists(mResourcesPath + "/GameData.json"))
        {
            String json = File.ReadAllText(mResourcesPath + "/GameData.json");
            GameData = JsonConvert.DeserializeObject<GameDataValues>(json);
        }
        else
        {
            TextAsset textJson = Resources.Load("GameData") as TextAsset;
            GameData = JsonConvert.DeserializeObject<GameDataValues>(textJson.text);
        }

        mIsJsonDownloaded = true;
        mIsDownloadedGameDataJson = true;
    }

    private void ResourceRunMissionsJson()
    {
        if (File.Exists(mResourcesPath + "/RunMissions.json"))
        {
            String json = File.ReadAllText(mResourcesPath + "/RunMissions.json");
            RunMissionData = JsonConvert.DeserializeObject<RunMissionData[]>(json);
        }
        else
        {
            TextAsset textJson = Resources.Load("RunMissions") as TextAsset;
            RunMissionData = JsonConvert.DeserializeObject<RunMissionData[]>(textJson.text);
        }

        mIsJsonDownloaded = true;
        mIsDownloadedRunMissionsJson = true;
    }
    #endregion

    /// <summary>
    /// Does nothing when the dictionary already holds entries, so reloading card data does not
    /// replace the first card sets. Indexes 0–3 follow the character order in SetChars.
    /// </summary>
    private void InitCharacterCards()
    {
        if (CharacterCardsDict != null && CharacterCardsDict.Count == 0)
        {
            CharacterCardsDict.Add(0, CardData.Standard);
            CharacterCardsDict.Add(1, CardData.Speedy);
            CharacterCardsDict.Add(2, CardData.Girl);
            CharacterCardsDict.Add(3, CardData.Stronger);

            SetSelectedCharacterCards(mSavedChar);
        }
    }

    /// <summary>
    /// Set Max Cards count as char
    /// </summary>
    public void SetMaxCardCount()
    {
        // Fixed at four, independent of the loaded data.
        CardsCount = 4;
    }

    /// <summary>
    /// Clamps at zero, e.g. 500 minus 600 stores 0. The event is raised only after the value is
    /// saved, so listeners read the new total.
    /// </summary>
    public void DecreaseSkillCard(int value)
    {
        CharacterSkillPoint -= value;

        if (CharacterSkillPoint < 0)
            CharacterSkillPoint = 0;

        PlayerPrefs.SetInt("CharacterSkillPoint", CharacterSkillPoint);

        if (OnUpdateSkillCard != null)
            OnUpdateSkillCard();
    }

    /// <summary>
    /// No upper clamp. CurrentGainedSkillPoint accumulates gains within the session until
    /// SetGainedSkillCardToZero resets it.
    /// </summary>
    public void GainSkillCard(int value)
    {
        CharacterSkillPoint += value;
        CurrentGainedSkillPoint += value;
        PlayerPrefs.SetInt("CharacterSkillPoint", CharacterSkillPoint);

        if (OnUpdateSkillCard != null)
            OnUpdateSkillCard();
    }

    /// <summary>
    /// Same clamp-then-save-then-notify order as DecreaseSkillCard, applied to trophies.
    /// </summary>
    public void DecreaseThrophy(int value)
    {
        CharacterTrophy -= value;

        if (CharacterTrophy < 0)
            CharacterTrophy = 0;

        PlayerPrefs.SetInt("CharacterThrophy", CharacterTrophy);

        if (OnUpdateTrophy != null)
            OnUpdateTrophy();
    }

    public void GainTrophy(int value)
    {
        CharacterTrophy += value;
        CurrentGainedTrophy += value;
        PlayerPrefs.SetInt("CharacterThrophy", CharacterTrophy);

        if (OnUpdateTrophy != null)
            OnUpdateTrophy();
    }

    /// <summary>
    /// "CupInfo" is stored as two numbers joined by ';', and this returns the second one, e.g.
    /// "3;7" gives 7. The default "0;0" gives 0. A stored value without ';' makes index 1 out of
    /// range.
    /// </summary>
    public int GetCupModeMaxLevel()
    {
        string cupInfo = PlayerPrefs.GetString("CupInfo", "0;0");
        string[] cupParts = cupInfo.Split(';');
        return Convert.ToInt32(cupParts[1]);
    }

    public string[] GetCupModeToPlayerPrefs()
    {
        string cupInfo = PlayerPrefs.GetString("CupInfo", "0;0");
        return cupInfo.Split(';');
    }

    /// <summary>
    /// Adds the given counts to the JSON record saved under charName + "Statistics". The text
    /// "Empty" marks a character with no record, and in that case the arguments become the first
    /// totals. Example: 2 saved goals plus goal 1 gives 3.
    /// </summary>
    public void UpdatePlayerStatistics(string charName, int goal = 0, int dribble = 0, int passedMan = 0, int distance = 0, int skill = 0, int trophy = 0)
    {
        string saveKey = charName + "Statistics";

        string saveText = PlayerPrefs.GetString(saveKey, "Empty");
        PlayerStatistics ps;
        if (saveText == "Empty")
            ps = new PlayerStatistics { GoalCount = goal, DribbleCount = dribble, PassedManCount = passedMan, RunDistance = distance, GainedSkillCard = skill, GainedTrophy = trophy };
        else
        {
            ps = JsonConvert.DeserializeObject<PlayerStatistics>(saveText);
            ps.GoalCount += goal;
            ps.DribbleCount += dribble;
            ps.PassedManCount += passedMan;
            ps.RunDistance += distance;
            ps.GainedSkillCard += skill;
            ps.GainedTrophy += trophy;
        }
        string jsonString = JsonConvert.SerializeObject(ps);
        PlayerPrefs.SetString(saveKey, jsonString);
    }

    /// <summary>
    /// Returns a zeroed PlayerStatistics when nothing is saved, so callers never get null for an
    /// unknown name.
    /// </summary>
    public PlayerStatistics GetPlayerStatistics(string charName)
    {
        string saveKey = charName + "Statistics";

        string saveText = PlayerPrefs.GetString(saveKey, "Empty");
        PlayerStatistics ps;
        if (saveText == "Empty")
            ps = new PlayerStatistics();
        else
            ps = JsonConvert.DeserializeObject<PlayerStatistics>(saveText);
        return ps;
    }


    /// <summary>
    /// Per instance and never saved, so the ad cadence restarts with each app launch.
    /// </summary>
    private int mPlayedGameCount = 0;
    public List<int> BoughtCharacters;

    /// <summary>
    /// Shows an unrewarded ad on every third call: counts 3, 6, 9 and so on.
    /// </summary>
    public void UpdatePlayedGameCount()
    {
        mPlayedGameCount++;

        Debug.Log("UpdatePlayedGameCount " + mPlayedGameCount);
        if (mPlayedGameCount % 3 == 0)
        {
            ShowUnityAds(false);
        }
    }

    /// <summary>
    /// Shows nothing if the "video" placement is not ready. The result is handled only for rewarded
    /// calls; other results are ignored.
    /// </summary>
    public void ShowUnityAds(bool isGainReward)
    {
        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions { resultCallback = result => { if (isGainReward) HandleShowResult(result); } };
            Advertisement.Show("video", options);

        }
    }

    /// <summary>
    /// Only a finished view grants a reward: the GainAmount of the first shop item. This requires
    /// ShopData to be loaded.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GainSkillCard(ShopData.ShopItem[0].GainAmount);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    #region Sharing Texture

    public void NativeShareImage()
    {
        // Nothing is shared until a screenshot path has been set.
        if (!string.IsNullOrEmpty(LastScreenShotPath))
            NativeImageSharer.ShareImage(LastScreenShotPath, new Texture2D(1, 1));
    }

    /// <summary>
    /// In-memory textures keyed by the MD5 of the requested URL, as computed before spaces are
    /// replaced.
    /// </summary>
    private Dictionary<string, Texture2D> mTextures = new Dictionary<string, Texture2D>();

    /// <summary>
    /// Order of lookups: memory first, then, for the cached path, the disk copy, and last the
    /// network. The hash is taken from the original URL so that memory and disk keys agree between
    /// calls.
    /// </summary>
    public void DownloadTexture(string url, Action<Texture2D> onTextureLoad, bool cache, string resourceName)
    {
        string hash = CalculateMD5Hash(url);
        Texture2D texture;
        if (mTextures.TryGetValue(hash, out texture))
        {
            if (onTextureLoad != null && texture != null)
                onTextureLoad(texture);
            // Image is already in memory, no need to download
        }
        else
        {
            // Handles spaces that can show up in some URIs (such as Google Plus images)
            url = url.Replace(" ", "%20");

            if (cache)
                StartCoroutine(DownloadAndCacheTextureCoroutine(url, hash, onTextureLoad, resourceName));
            else
                StartCoroutine(DownloadTextureCoroutine(url, hash, onTextureLoad, resourceName));
        }
    }

    /// <summary>
    /// A PlayerPrefs entry under the hash marks that a file "&lt;hash&gt;.dat" was saved. A failed
    /// read, a null texture or a missing callback leaves download true, so the file is fetched from
    /// the network again.
    /// </summary>
    private IEnumerator DownloadAndCacheTextureCoroutine(string url, string hash, Action<Texture2D> onTextureLoad, string resourceName)
    {
        string savePath = Application.persistentDataPath + "/" + hash + ".dat";

        string textureData = PlayerPrefs.GetString(hash, "-1");

        bool download = true;
        if (textureData != "-1") // File has already been downloaded
        {
            using (WWW www = new WWW("file:///" + savePath))
            {
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    Texture2D texture = www.texture;
                    if (onTextureLoad != null && texture != null)
                    {
                        onTextureLoad(texture);
                        // Save the downloaded texture in memory, so we don't have to copy it from the hard drive in subsequent requests.
                        mTextures[hash] = texture;

                        download = false;
                    }
                }
            }
        }

        bool error = false;
        if (download)
        {
            using (WWW www = new WWW(url))
            {
                yield return www;
                Texture2D texture = null;
                if (string.IsNullOrEmpty(www.error))
                {
                    texture = www.texture;
                    try
                    {
                        // Only non-empty responses are saved and flagged. Zero bytes or a write
                        // exception count as errors, even though the texture itself may have
                        // decoded.
                        if (www.bytes.Length > 0)
                        {
                            File.WriteAllBytes(savePath, www.bytes);
                            PlayerPrefs.SetString(hash, "1");
                        }
                        else
                        {
                            error = true;
                            Logger.Log("File length is 0: " + url, LogLevel.Editor);
                        }
                    }
                    catch (Exception e)
                    {
                        error = true;
                        Logger.Log("CachedFileWriteError: " + e.Message, LogLevel.Editor);
                        Logger.Log("File path: " + savePath, LogLevel.Editor);
                    }
                }
                else
                {
                    error = true;
                    Logger.Log("Download Texture Error: " + url, LogLevel.Editor);
                }

                // On any error the callback receives the named Resources texture instead.
                // Resources.Load returns null when that name does not exist.
                if (error)
                {
                    Texture2D tex = Resources.Load<Texture2D>(resourceName);
                    if (onTextureLoad != null)
                        onTextureLoad(tex);
                }
                else if (onTextureLoad != null && texture != null)
                {
                    onTextureLoad(texture);

                    if (string.IsNullOrEmpty(www.error))
                        mTextures[hash] = texture;
                }
            }
        }
    }

    /// <summary>
    /// Uncached variant: no memory or disk lookup and nothing stored. A null texture also falls
    /// back to the named Resources texture.
    /// </summary>
    private IEnumerator DownloadTextureCoroutine(string url, string hash, Action<Texture2D> onTextureLoad, string resourceName)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (onTextureLoad != null && www.texture != null)
                onTextureLoad(www.texture);
            else
            {
                Texture2D tex = Resources.Load<Texture2D>(resourceName);
                if (onTextureLoad != null)
                    onTextureLoad(tex);
            }
        }
    }

    /// <summary>
    /// Gives 32 lowercase hex characters for any string, which makes the key safe for file names
    /// and PlayerPrefs.
    /// </summary>
    public string CalculateMD5Hash(string input)
    {
        return CalculateMD5Hash(GetASCIIBytes(input));
    }

    /// <summary>
    /// One byte per char: values below 0x80 are copied, and any other character becomes '?', so the
    /// output length always equals str.Length.
    /// </summary>
    public byte[] GetASCIIBytes(string str)
    {
        byte[] bytes = new byte[str.Length];
        for (int i = 0; i < str.Length; i++)
        {
            char ch = str[i]; // note: not value, but really char value

            bytes[i] = (byte)(ch < 0x80 ? ch : '?'); // if this is a unicode char outside of ascii range, sub in a '?'
        }
        return bytes;
    }

    // hash some bytes
    public string CalculateMD5Hash(byte[] input)
    {
        // step 1, calculate MD5 hash from input
        MD5 md5 = MD5.Create();
        // MD5 always yields 16 bytes, which become 32 hex digits below.
        byte[] hash = md5.ComputeHash(input);

        // step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // "x2" pads to two digits, e.g. byte 10 becomes "0a", so every byte adds exactly two
            // characters.
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }

    #endregion


    /// <summary>
    /// Initialize boughts characters
    /// </summary>
    public void InitializeBoughtCharacters()
    {
        // On first run the list is seeded from the four item states and saved as JSON under
        // "BUY_CHARACTERS". Either way the list is then replaced by the parsed JSON, so it always
        // matches what is stored.
        string jsonString = null;

        if (PlayerPrefs.HasKey("BUY_CHARACTERS"))
        {
            jsonString = PlayerPrefs.GetString("BUY_CHARACTERS");
        }
        else
        {
            BoughtCharacters.Add(CharacterItem[0].State);
            BoughtCharacters.Add(CharacterItem[1].State);
            BoughtCharacters.Add(CharacterItem[2].State);
            BoughtCharacters.Add(CharacterItem[3].State);

            jsonString = JsonConvert.SerializeObject(BoughtCharacters);
            PlayerPrefs.SetString("BUY_CHARACTERS", jsonString);
        }

        BoughtCharacters = JsonConvert.DeserializeObject<List<int>>(jsonString);
    }

    /// <summary>
    /// Marks one index as Owned in the stored list and saves it back. CharacterItem states are not
    /// touched, and the index must be 0–3.
    /// </summary>
    public void SetBuyingCharacter(int index)
    {
        string jsonString = null;

        jsonString = PlayerPrefs.GetString("BUY_CHARACTERS");
        BoughtCharacters = JsonConvert.DeserializeObject<List<int>>(jsonString);
        BoughtCharacters[index] = (int) Character.CharacterState.Owned;
        jsonString = JsonConvert.SerializeObject(BoughtCharacters);
        PlayerPrefs.SetString("BUY_CHARACTERS", jsonString);
    }

    /// <summary>
    /// Removes every subscriber, not only one handler.
    /// </summary>
    public void SetNullOnUpdateSkillCardEvent()
    {
        OnUpdateSkillCard = null;
    }
    public void SetNullOnUpdateTrophyEvent()
    {
        OnUpdateTrophy = null;
    }
    public void SetGainedSkillCardToZero()
    {
        CurrentGainedSkillPoint = 0;
    }
    /// <summary>
    /// Stores the score unconditionally, so callers must compare against GetTimeAttackHighScore
    /// themselves before calling.
    /// </summary>
    public void SetTimeAttackHighScore(int score)
    {
        PlayerPrefs.SetInt("TimeAttackHighScoreKey", score);
        SendScoreToLeaderboard(score);
    }
    /// <summary>
    /// Two separate try blocks, so a failure reporting to one service still lets the other receive
    /// the score. Each report is sent only when that service's user is signed in.
    /// </summary>
    public void SendScoreToLeaderboard(int score)
    {
        try
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportScore(score, GetLeaderBoardId(), null);
            }
        }
        catch (Exception ex1)
        {
            Debug.Log("ex1  " + ex1);
        }
        try
        {
            if (FB.IsLoggedIn)
            {
                FacebookManager.Instance.SetScore(score);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ex  " + ex);
        }

    }
    public int GetTimeAttackHighScore()
    {
        return PlayerPrefs.GetInt("TimeAttackHighScoreKey", 0);
    }
    /// <summary>
    /// Returns the Google key on every platform.
    /// </summary>
    public string GetLeaderBoardId()
    {
        return GoogleLeaderBoardKey;
    }
}
