/*
 * Drives the game-over screen: it shows the score and best score, a language-specific icon, and
 * buttons to replay, go home, share, spend gold on an award, open a free gift or watch an ad for
 * gold. ShowUI takes a snapshot of the free-gift cooldown, and Update counts it down every frame.
 * When it reaches zero, the "next gift" button and its countdown text give way to the free-gift
 * button. The rewarded-ad result callback pays out gold and shows the ad button again only when
 * another video is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour {

	/**
	 *文字下一个自由礼物提示
	 */
	public Text textNextFreeGiftTips;
	
	/**
	 *文字得分
	 */
	public Text textScore;
	
	/**
	 *文字最佳分数
	 */
	public Text textBestScore;

	public GameObject iconCN;
	public GameObject iconEN;

	/// <summary>
	/// Lazily cached reference to this component's own GameObject.
	/// </summary>
	GameObject m_gameObject;

	GameObject m_btnFreeGift;

	GameObject m_btnNextFreeGift;

	GameObject m_btnAward;

	GameObject m_btnAdForGold;

	//离开时间礼物
	float m_leftGiftTime;

	// Use this for initialization
	void Awake () {	
		Hashtable btnsHashtable = new Hashtable();
		btnsHashtable.Add("BtnAdForGold","Button");
		btnsHashtable.Add("BtnFreeGift","Button");
		btnsHashtable.Add("BtnNextFreeGift","Button");
		btnsHashtable.Add("BtnAward","Button");
		btnsHashtable.Add("BtnHome","Button");
		btnsHashtable.Add("BtnReplay","Button");
		btnsHashtable.Add("BtnShare","Button");
		
		// Every name must match an active object when Awake runs; the four fields below keep the
		// buttons whose visibility changes later.
		foreach(DictionaryEntry item in btnsHashtable) {
			string name = item.Key as string;
			string type = item.Value as string;
			
			GameObject btnObj = GameObject.Find(name);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button>();
				btn.onClick.AddListener(() => { OnClick(btnObj);});
			}

			if (name == "BtnFreeGift") {
				m_btnFreeGift = btnObj;
			} else if (name == "BtnNextFreeGift") {
				m_btnNextFreeGift = btnObj;
			} else if (name == "BtnAward") {
				m_btnAward = btnObj;
			} else if (name == "BtnAdForGold") {		
				m_btnAdForGold = btnObj;
			}
		}
	}

	/// <summary>
	/// Only a finished video pays WatchADGold. Finished and Failed both set the button to whether
	/// another video is ready. Skipped changes nothing, so the button stays visible.
	/// </summary>
	void HandleShowResult (UnityEngine.Advertisements.ShowResult result)
	{
		switch (result) {
		case UnityEngine.Advertisements.ShowResult.Finished:
			{
				GameManager.Instance.Gold += AppConfig.WatchADGold;
				m_btnAdForGold.SetActive(AdManager.Instance.IsVideoReady());
			}
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			{
				
			}
			break;
		case UnityEngine.Advertisements.ShowResult.Failed:
			{
				m_btnAdForGold.SetActive(AdManager.Instance.IsVideoReady());
			}
			break;

		default:
			break;
		}
	}
	
	// Handle Button Toggle Click Event
	void OnClick (GameObject sender)
	{ 
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundBtnTap);

		switch (sender.name)
		{
		case "BtnAdForGold":
			{
				AdManager.Instance.ShowAdVideo(new UnityEngine.Advertisements.ShowOptions()
				{
					resultCallback = HandleShowResult
				});
			}
			break;
		case "BtnFreeGift":
			{
				// The screen is hidden before the GameManager call so the next screen opens with
				// this one already gone.
				HideUI();
				GameManager.Instance.GotFreeGift();
			}
			break;
		case "BtnAward":
			{
				HideUI();
				GameManager.Instance.GotAward();
			}
			break;
		case "BtnHome":
			HideUI ();
			GameManager.Instance.ExitGame ();
			break;
		case "BtnReplay":
			HideUI();
			GameManager.Instance.StartNewGame();
			break;
		case "BtnShare":
			{
				Application.CaptureScreenshot("Screenshot.png");
				StartCoroutine(StartShare());
			}
			break;
		default:
			Debug.Log("undefine name:" + sender.name);
			break;
		}
	}

	/// <summary>
	/// Waits half a second so the end-of-frame screenshot file exists before it is shared.
	/// </summary>
	IEnumerator StartShare () {
		yield return new WaitForSeconds(0.5f);
		string shareToImage = Application.persistentDataPath + "/Screenshot.png";
		
		HEPlatform.Share(HESingleton<Localizatron>.Instance.Translate("kShareSNSText"), shareToImage, "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8");
	}
	
	// Update is called once per frame
	void Update () {
		// Runs only while the screen is active. It overrides the buttons set in ShowUI from the
		// next frame, using the countdown rather than IsHaveFreeGift.
		m_leftGiftTime -= Time.deltaTime;
		if (m_leftGiftTime <= 0) {
			m_leftGiftTime = 0f;
			m_btnFreeGift.SetActive(true);
			m_btnNextFreeGift.SetActive(false);
		} else {
			m_btnFreeGift.SetActive(false);
			m_btnNextFreeGift.SetActive(true);
		}

		// The localized tip's "time" placeholder is rewritten every frame with the whole seconds
		// left, for example 65.7 becomes 65.
		textNextFreeGiftTips.GetComponent<LocalizatronText>().ReplaceKeyInString("time", DateTimeUtils.GetSecondString((int)m_leftGiftTime));
	}

	public void ShowUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}

		m_gameObject.SetActive(true);
		if (GameManager.Instance.IsHaveFreeGift() == true) {
			m_btnFreeGift.SetActive(true);
			m_btnNextFreeGift.SetActive(false);
		} else {
			m_btnFreeGift.SetActive(false);
			m_btnNextFreeGift.SetActive(true);
		}		
		
		// Snapshot of the cooldown; from here on it is counted down locally in Update rather than
		// asked for again.
		m_leftGiftTime = GameManager.Instance.GetLeftFreeGiftTime();
		
		textScore.text = GameManager.Instance.Score.ToString();
		textBestScore.GetComponent<LocalizatronText>().ReplaceKeyInString("score", GameManager.Instance.BestScore.ToString());

		// Award is offered only when the player can afford it, for example gold 120 with a price
		// of 100.
		if (GameManager.Instance.Gold >= AppConfig.AwardPrice) {
			m_btnAward.SetActive(true);
		} else {
			m_btnAward.SetActive(false);
		}

		if (AppConfig.IsChineseLanguage()) {
			iconCN.SetActive(true);
			iconEN.SetActive(false);
		} else {
			iconCN.SetActive(false);
			iconEN.SetActive(true);
		}

		// The ad button is shown only when a video is ready to play.
		m_btnAdForGold.SetActive(AdManager.Instance.IsVideoReady());

		// Needs a GameOverAnim component on the same GameObject.
		GetComponent<GameOverAnim>().StartShowAnim();
	}
	
	public void HideUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(false);
	}
}
