/*
 * Scene-wide singleton that holds every UI panel and exposes Show methods that forward to them.
 * The game-over, tips and new-record methods also hide the in-game HUD and toggle gameOverTips, so
 * only one end-of-game view is visible. It also owns the music and sound switches, which are
 * persisted in PlayerPrefs. Start opens the main menu.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	private const string kMusic = "EnableMusic";
	private const string kSound = "EnableSound";

	public static UIManager Instance;

	public MainMenuUI mainMenuUI;
	public InGameUI inGameUI;
	public PauseGameUI pauseGameUI;
	public GameOverUI gameOverUI;
	public FreeGiftUI freeGiftUI;
	public AwardUI awardUI;
	public CharacterListSelectUI characterListSelectUI;
	public NewRecordUI newRecordUI;
	public SceneryListSelectUI sceneryListSelectUI;
	public GameObject gameOverTips;

	/// <summary>
	/// The setters persist these as 1 or 0 under kMusic and kSound; Awake reads them back.
	/// </summary>
	bool m_enableMusic = false;
	bool m_enableSound = true;

	public bool EnableSound {
		get {
			return m_enableSound;
		}
		set {
			m_enableSound = value;
			PlayerPrefs.SetInt (kSound, m_enableSound ? 1 : 0);
		}
	}

	public bool EnableMusic {
		get {
			return m_enableMusic;
		}
		set {
			m_enableMusic = value;
			PlayerPrefs.SetInt (kMusic, m_enableMusic ? 1 : 0);
		}
	}

	void Awake ()
	{
		// A duplicate returns before loading preferences or initializing HEGameKit.
		if (UIManager.Instance != null) {
			Debug.LogError ("More than one UIManager found in the scene");
			return;
		}
		UIManager.Instance = this;
		// With nothing saved, sound defaults to on (1) and music to off (0), the same as the field
		// initializers.
		m_enableSound = PlayerPrefs.GetInt (kSound, 1) == 1;
		m_enableMusic = PlayerPrefs.GetInt (kMusic, 0) == 1;

		HEGameKit.InitGameKitModel (null);
	}

	// Use this for initialization
	void Start ()
	{
		// This runs in Start, after the scene's Awake calls, so panels and singletons set up there
		// already exist.
		ShowMainMenuUI ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ShowMainMenuUI ()
	{
		mainMenuUI.ShowUI ();
	}

	public void ShowInGameUI ()
	{
		inGameUI.ShowUI ();
	}

	public void ShowPauseGameUI ()
	{
		pauseGameUI.ShowUI ();
	}

	public void ShowGameOverUI ()
	{
		inGameUI.HideUI ();
		gameOverTips.SetActive (false);
		gameOverUI.ShowUI ();
	}

	/// <summary>
	/// This leaves the tips visible with the HUD hidden. ShowGameOverUI and ShowNewRecordUI both
	/// turn the tips off, so either can follow it.
	/// </summary>
	public void ShowGameOverTips ()
	{
		inGameUI.HideUI ();
		gameOverTips.SetActive (true);
	}

	public void ShowNewRecordUI ()
	{
		inGameUI.HideUI ();
		gameOverTips.SetActive (false);
		newRecordUI.ShowUI ();
	}

	public void ShowFreeGiftUI ()
	{
		freeGiftUI.ShowUI ();
	}

	public void ShowAwardUI ()
	{
		awardUI.ShowUI ();
	}

	public void ShowCharacterListSelectUI ()
	{
		characterListSelectUI.ShowUI ();
	}

	public void ShowSceneryListSelectUI ()
	{
		sceneryListSelectUI.ShowUI ();
	}
}
