/*
 * Runs the in-game tutorial as a chain of steps. Each step has a panel in TutorialObjects at the
 * step's index. OpenTutorialStepPanel hides all step panels, shows the chosen one and runs its
 * setup, which mostly pauses the game with timeScale 0. OK handlers resume time and often schedule
 * the next step with Invoke, which counts scaled time. Step 3 checks later whether the cup was
 * taken and repeats if not. Steps 5 and 6 place marked goals, and TutorialStep records which
 * action is expected. Step 7 reloads scene 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelTutorial : FootballBehaviour
{
    #region Fields       

    /// <summary>
    /// Index equals the step number, and index 0 is the control-choice panel opened after step 1.
    /// Each entry needs a CanvasGroup, because it is fetched with GetComponent when opened.
    /// </summary>
    public List<GameObject> TutorialObjects;

    #endregion

    #region Properties  
    public IngameUIManager IngameUIManager { get; set; }
    public PickupProperties TrainingCup { get; set; }
    public bool CollisionCup { get; set; }
    public TutorialStep TutorialStep { get; set; }
    #endregion

    GameObject mCrossballParticles;

    GameObject MarkedGoal1;

    GameObject MarkedGoal2;


    #region Initialization

    public void Initialize(IngameUIManager ingameUiManager)
    {
        IngameUIManager = ingameUiManager;
    }

    #endregion


    #region  TutorialSteps
    public void OpenTutorialStepPanel(int index)
    {
        Extensions.Open(CanvasGroup);
        // Hides every step object after the container opens, so only the requested panel becomes
        // visible.
        CloseTutorialsPanel();

        TutorialObjects[index].gameObject.SetActive(true);
        Extensions.Open(TutorialObjects[index].GetComponent<CanvasGroup>());

        // Steps 0, 5 and 7 need no extra setup here; TurnStep5 and TurnStep7 pause time themselves
        // before opening.
        switch(index)
        {
            case 1:
                Step1();
                break;
            case 2:
                Step2();
                break;
            case 3:
                Step3();
                break;
            case 4:
                Step4();
                break;
            case 6:
                Step6();
                break;

        }
    }

    void Step6()
    {
        // GameObject.Find only finds active objects, so SideParticles must still be active when
        // step 6 opens.
        mCrossballParticles = GameObject.Find("SideParticles");
        mCrossballParticles.SetActive(false);
    }

    void Step4()
    {
        Time.timeScale = 0f;
    }

    void Step3()
    {
        Time.timeScale = 0f;
    }


    public void CloseTutorialsPanel()
    {
        TutorialObjects.ForEach(i => i.SetActive(false));
    }

    #endregion



    public void ClosePanelTutorial()
    {
        Extensions.Close(CanvasGroup);
    }


    public void Step1()
    {
        Time.timeScale = 0f;

        // Kept in TrainingCup because step 3 later moves this cup next to the player.
        TrainingCup = GameObject.Find("TrainingCup").GetComponent<PickupProperties>();
        TrainingCup.Initialize(null);
    }


    #region Step1
    public void OnButtonOkStep1Clicked()
    {
        Time.timeScale = 1f;
        CloseTutorialsPanel();
        // timeScale was set to 1 just before, so the control panel opens after one second of game
        // time.
        Invoke("OpenControlObject", 1);
    }

    #endregion

    public void OpenControlObject()
    {
        Time.timeScale = 0f;
         Extensions.Open(CanvasGroup);
        CloseTutorialsPanel();
        TutorialObjects[0].gameObject.SetActive(true);
        Extensions.Open(TutorialObjects[0].GetComponent<CanvasGroup>());
    }

    #region Step2 
    public void Step2()
    {
        Time.timeScale = 0f;
    }

    public void OnGyroControlClicked()
    {
        Time.timeScale = 1f;
        CloseTutorialsPanel();
        IngameUIManager.PanelSettings.SelectInputType(InputTypes.Accelerometer);
    }

    public void OnArrowControllerClicked()
    {
        Time.timeScale = 1f;
        CloseTutorialsPanel();
        IngameUIManager.PanelSettings.SelectInputType(InputTypes.Touch);
    }

    public void OnButtonOkStep2Clicked()
    {
        Time.timeScale = 1f;
        CloseTutorialsPanel();
    }

    #endregion


    #region Step3

    public void OnButtonOkStep3Clicked()
    {
        // Shows the minimap marker for the cup; CheckTakeCup hides it again once the cup is taken.
        IngameUIManager.MiniMap.PickupTransforms[0].gameObject.SetActive(true);

        // The position is saved before play resumes, so RestartStep3 can put the player back.
        mPlayerPosition = IngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.position;

        Time.timeScale = 1f;
        CloseTutorialsPanel();

        IngameUIManager.IngameManager.CharacterManager.PlayerMovement.SetBorderLimit(45);

        // The cup is placed 8 units along +x from the player; for example, a player at (10,0,5)
        // puts the cup at (18,0,5).
        Vector3 pos = mPlayerPosition + new Vector3(8f, 0, 0); 

        IngameUIManager.PanelTutorial.TrainingCup.transform.position = pos;

        // After 2.3 s of game time, CheckTakeCup reads CollisionCup, which this class does not
        // set. If it is false, step 3 reopens paused and the player is moved back to try again.
        Invoke("CheckTakeCup", 2.3f);
    }

    #endregion

    Vector3 mPlayerPosition = Vector3.zero;

    void CheckTakeCup()
    {
        if(!CollisionCup)
        {
            RestartStep3();
        }
        else
        {
            IngameUIManager.MiniMap.PickupTransforms[0].gameObject.SetActive(false);
            Invoke("TurnStep4", 2.0f);
        }
    }

    #region Step4
    public void TurnStep4()
    {
        Time.timeScale = 0f;
        OpenTutorialStepPanel(4);
    }

    public void RestartStep3()
    {
        OpenTutorialStepPanel(3);
        IngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.position = mPlayerPosition;
    }


    /// <summary>
    /// Resumes play, spawns the tutorial enemy through a cast to TrainingEnemy, and opens step 5
    /// after 5 s of game time. The cast throws InvalidCastException if EnemySpawn is of another
    /// type.
    /// </summary>
    public void OnButtonOkStep4Clicked()
    {
        Time.timeScale = 1f;
        CloseTutorialsPanel();

        ((Enemy.TrainingEnemy)IngameUIManager.IngameManager.EnemySpawn).TutorialSpawnEnemy();
        Invoke("TurnStep5", 5.0f);
    }


    #endregion



    public void TurnStep5()
    {
        Time.timeScale = 0f;


        mPlayerPosition = IngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.position;

        GameObject markedGoal = IngameUIManager.IngameManager.RunMissionController.MarkedGoalPrefab;

        // The two goals sit at x=120, z=+33 and z=-33, and are registered as minimap slots 0 and
        // 1.
        MarkedGoal1 = Instantiate(markedGoal, new Vector3(120f, 0f, 33f), Quaternion.identity);
        IngameUIManager.MiniMap.SetMarkedGoalPosition(MarkedGoal1.transform.position.x, MarkedGoal1.transform.position.z,0);

        MarkedGoal2 = Instantiate(markedGoal, new Vector3(120f, 0f, -33f), Quaternion.identity);
        IngameUIManager.MiniMap.SetMarkedGoalPosition(MarkedGoal2.transform.position.x, MarkedGoal2.transform.position.z,1);

        // Records that a cross is the expected action; RestartStep5 sets it again.
        TutorialStep = TutorialStep.CrossBall;

        OpenTutorialStepPanel(5);
    }

    public void OnButtonOkStep5Clicked()
    {
        Time.timeScale = 1f;
        CloseTutorialsPanel();
    }

    public void RestartStep5()
    {
        Time.timeScale = 1f;
        IngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.position = mPlayerPosition;

        TutorialStep = TutorialStep.CrossBall;
    }

    public void TurnStep6()
    {
        MarkedGoal1.SetActive(false);
        // Moves goal 1 onto z=0 while keeping x and y, for example from (120,0,33) to (120,0,0),
        // so it becomes the target for the shot step.
        MarkedGoal1.transform.position = new Vector3(MarkedGoal1.transform.position.x, MarkedGoal1.transform.position.y,0f);

        MarkedGoal2.SetActive(false);
        Time.timeScale = 0f;
        OpenTutorialStepPanel(6);


        // The player keeps the x and y saved in TurnStep5 but is placed on z=0.
        IngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.position = new Vector3(mPlayerPosition.x, mPlayerPosition.y, 0f);

        TutorialStep = TutorialStep.Shot;

        IngameUIManager.IngameManager.CharacterManager.GoalManager.IsMarkedGoal = false;
    }

    public void OnButtonOkStep6Clicked()
    {
        // Only goal 1 is brought back, as the shot target.
        MarkedGoal1.SetActive(true);
        MarkedGoal2.SetActive(false);


        Time.timeScale = 1f;
        CloseTutorialsPanel();

        // After one second of game time the marked-goal flag is cleared again, and minimap slot 0
        // is updated to goal 1's new z=0 position.
        Invoke("ResetIsMarkedGoal", 1);
    }


    void ResetIsMarkedGoal()
    {
        IngameUIManager.IngameManager.CharacterManager.GoalManager.IsMarkedGoal = false;
        IngameUIManager.MiniMap.SetMarkedGoalPosition(MarkedGoal1.transform.position.x, MarkedGoal1.transform.position.z, 0);
    }

    public void RestartStep6()
    {
        Time.timeScale = 1f;
        // mPlayerPosition still holds the position saved in TurnStep5, not the z=0 position used
        // when step 6 opened.
        IngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.position = mPlayerPosition;

        TutorialStep = TutorialStep.Shot;
    }

    public void TurnStep7()
    {
        Time.timeScale = 0f;
        OpenTutorialStepPanel(7);

    }

    public void OnButtonOkStep7Clicked()
    {
        Time.timeScale = 1f;
        CloseTutorialsPanel();
        // timeScale is restored first because Time.timeScale persists across scene loads;
        // otherwise scene 0 would start paused.
        SceneManager.LoadScene(0);
    }
}
