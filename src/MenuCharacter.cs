/*
 * Drives one menu character model: touch-drag rotation, showing or hiding its prefab, and the name
 * animation. It also keeps a per-character jersey name, number and saved flags in PlayerPrefs
 * under keys suffixed with Id, plus three PNG paths in persistent storage. MenuShowNameState sits
 * on an animator state; when that state ends it takes a screenshot and then fires the Transition
 * trigger.
 */
using UnityEngine;
using System.IO;

public class MenuCharacter : FootballBehaviour
{
	public int Id;
	public string Name;
	public GameObject Prefab;

	public SkinnedMeshRenderer BodyMesh;
	public MeshRenderer BallMesh;

	public Animator Anim;

	public string FormaName;
	public string FormaNumber;
	public bool IsFormaNameSaved;
	public bool IsFormaNumberSaved;
	public bool IsFormaCombineSaved;
	public bool IsFormaLabelsInited;
	public Material[] FormaMaterials;

	public string FormaNameTexturePath { get { return mFormaNameTexturePath; } }
	private string mFormaNameTexturePath;

	public string FormaNumberTexturePath { get { return mFormaNumberTexturePath; } }
	private string mFormaNumberTexturePath;

	public string FormaCombineTexturePath { get { return mFormaCombineTexturePath; } }
	private string mFormaCombineTexturePath;

	public Texture2D FormaNameTexture { get; set; }
	public Texture2D FormaNumberTexture { get; set; }
	public Texture2D FormaCombineTexture { get; set; }

	private Vector2 mousePos;
	private Vector3 screenPos;
	private float mVelocity;
	private PanelCharacterSelection mCharacterSelection;

	void Update()
	{
		if (Input.GetMouseButton(0))
		{
			if (Input.touchCount == 1)
			{
				// mVelocity is recomputed only with exactly one touch, otherwise the last value is
				// reused; at 320 dpi a 4-pixel drag gives 1000*4/32 = 125 degrees per second.
				mVelocity = 1000 * Input.touches[0].deltaPosition.x / (Screen.dpi / 10.0f);
			}
			transform.Rotate(Vector3.up, -mVelocity * Time.deltaTime);
		}
	}

	public void Initialize(PanelCharacterSelection charSelection)
	{
		mCharacterSelection = charSelection;
	}

	public void Focus()
	{
		// Rotation is reset only when the model was hidden, so refocusing a visible model keeps
		// the player's drag rotation.
		if (!Prefab.activeInHierarchy)
		{
			this.ResetRotation();
			Prefab.SetActive(true);
		}

		// Falls back to a scene search when Initialize was not called first.
		if (mCharacterSelection == null) mCharacterSelection = FindObjectOfType<PanelCharacterSelection>();
		mCharacterSelection.AddTextToTexture.InitDefaultNameNumber(this);
	}

	public void UnFocus()
	{
		if (Prefab.activeInHierarchy)
		{
			Prefab.SetActive(false);
		}
	}

	public void ResetRotation()
	{
		transform.eulerAngles = new Vector3(0, 160, 0);
	}

	public void ShowName()
	{
		this.ResetRotation();
		Anim.SetTrigger("ShowName");
	}

	public void InitializeForma()
	{
		// For Id 3 the name file is SC_FormaName3.png under persistentDataPath; the flags default
		// to false when their key was never written and share keys with the Save methods below.
		mFormaNameTexturePath = Path.Combine(Application.persistentDataPath, "SC_FormaName" + Id + ".png");
		mFormaNumberTexturePath = Path.Combine(Application.persistentDataPath, "SC_FormaNumber" + Id + ".png");
		mFormaCombineTexturePath = Path.Combine(Application.persistentDataPath, "SC_FormaCombine" + Id + ".png");

		IsFormaNameSaved = (PlayerPrefs.GetInt("IsFormaNameSaved" + Id, 0) != 0);
		IsFormaNumberSaved = (PlayerPrefs.GetInt("IsFormaNumberSaved" + Id, 0) != 0);
		IsFormaCombineSaved = (PlayerPrefs.GetInt("IsFormaCombineSaved" + Id, 0) != 0);
	}

	public void SetFormaNumber(string formaNumber)
	{
		this.FormaNumber = formaNumber;
		PlayerPrefs.SetString("FormaNumber" + Id, this.FormaNumber);
		// Save writes PlayerPrefs to disk immediately instead of waiting for the application to
		// quit.
		PlayerPrefs.Save();
	}

	public void SetFormaName(string formaName)
	{
		this.FormaName = formaName;
		PlayerPrefs.SetString("FormaName" + Id, this.FormaName);
		PlayerPrefs.Save();
	}

	public void SaveFormaNumber(bool isSaved)
	{
		this.IsFormaNumberSaved = isSaved;
		PlayerPrefs.SetInt("IsFormaNumberSaved" + Id, isSaved ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void SaveFormaName(bool isSaved)
	{
		this.IsFormaNameSaved = isSaved;
		PlayerPrefs.SetInt("IsFormaNameSaved" + Id, isSaved ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void SaveFormaCombine(bool isSaved)
	{
		IsFormaCombineSaved = isSaved;
		PlayerPrefs.SetInt("IsFormaCombineSaved" + Id, isSaved ? 1 : 0);
		PlayerPrefs.Save();
	}
}

public class MenuShowNameState : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The screenshot is taken before the Transition trigger moves the animator on.
		ScreenshotTaker.Instance.TakeScreenshot();
		animator.SetTrigger("Transition");
	}
}
