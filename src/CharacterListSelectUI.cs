/*
 * Drives the character selection screen: it wires the screen's buttons and then keeps the Play,
 * Share and Buy buttons matched to whichever character the AlignmentScroll has centred. Awake
 * caches the buttons and subscribes to the scroll's change event and to the payment kit's
 * completion callback. A Buy tap blocks input with noTouchView and starts a payment.
 * PaymentComplete unblocks input and, on success, unlocks and selects the bought character and
 * refreshes the buttons and the unlocked-count text. ShowUI and HideUI switch the screen and its
 * scroll content together, and ShowUI refreshes the buttons right away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterListSelectUI : MonoBehaviour {

	/// <summary>
	/// Its AlignmentScroll is read for the selected id on every change and every button tap, so it
	/// must carry that component.
	/// </summary>
	public CharacterListSelectContent characterListSelectContent;
	public Text textCharacterCountTips;

	public Text textCharacterName;
	
	/// <summary>
	/// Full-screen blocker that is turned on while a purchase or restore request is pending and
	/// turned off by PaymentComplete or ShowUI.
	/// </summary>
	public GameObject noTouchView;

	/// <summary>
	/// Lazily cached reference to this component's own GameObject, filled on the first ShowUI or
	/// HideUI call.
	/// </summary>
	GameObject m_gameObject;
	GameObject m_btnBuyCharacter;
	GameObject m_btnShare;
	GameObject m_btnPlay;

	GameObject m_btnRestoreIAP;
	GameObject m_btnRestoreIAPCN;

	/// <summary>
	/// Written on each Buy tap; PaymentComplete takes the character id from the payment message
	/// instead.
	/// </summary>
	int m_wantBuyCharacterId;

	// Use this for initialization
	void Awake () {	
		Hashtable btnsHashtable = new Hashtable();
		btnsHashtable.Add("BtnPlay","Button");
		btnsHashtable.Add("BtnShare","Button");
		btnsHashtable.Add("BtnBuy","Button");
		btnsHashtable.Add("BtnBack","Button");

		btnsHashtable.Add("BtnRestoreIAP","Button");
		btnsHashtable.Add("BtnRestoreIAPCN","Button");

		// Hashtable order is not fixed, but each entry is handled on its own, so order does not
		// matter. Each name must match an active object in the scene when Awake runs, or
		// GameObject.Find gives null and the button lookup fails.
		foreach(DictionaryEntry item in btnsHashtable) {
			string name = item.Key as string;
			string type = item.Value as string;
			
			GameObject btnObj = GameObject.Find(name);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button>();
				// btnObj is declared inside the loop, so each listener captures its own button
				// rather than the last one found.
				btn.onClick.AddListener(() => { OnClick(btnObj);});
			}
			
			if (name == "BtnPlay") {
				m_btnPlay = btnObj;
			} else if (name == "BtnBuy") {
				m_btnBuyCharacter = btnObj;
			} else if (name == "BtnShare") {
				m_btnShare = btnObj;
			} else if (name == "BtnRestoreIAP") {
				m_btnRestoreIAP = btnObj;
			} else if (name == "BtnRestoreIAPCN") {
				m_btnRestoreIAPCN = btnObj;
			}
		}

		// Both restore buttons are hooked up for clicks but start hidden; nothing shown here turns
		// them back on.
		m_btnRestoreIAP.SetActive(false);
		m_btnRestoreIAPCN.SetActive(false);

		characterListSelectContent.gameObject.GetComponent<AlignmentScroll>().CharacterChangedEvent += HandleCharacterChanged;
		// Plain assignment, so this screen replaces any payment callback set earlier.
		HEGspKit.PaymentComplete = PaymentComplete;
	}

	
	/// <summary>
	/// Expects a message of the form "identifier,status". On "Success" the character id is read as
	/// the integer in the identifier from character index 19 onward. That character is unlocked,
	/// made current, and given its linked scenery, and then the buttons and the "unlocked/total"
	/// text are refreshed.
	/// </summary>
	private void PaymentComplete (object sender, HEGameLibEventArgs e)
	{
		// Input is unblocked for every status, so a failed or cancelled payment does not leave the
		// screen locked.
		noTouchView.SetActive(false);
		string[] datas = e.Message.Split(',');
		string identifier = datas[0];
		string status = datas[1];
		if (status == "Success") {
			int boughtCharacterId = int.Parse(identifier.Substring(19));
			LocalDataManager.Instance.UnlockCharacter(boughtCharacterId);
			GameManager.Instance.CharacterId = boughtCharacterId;
			GameManager.Instance.CheckUnlockSceneryAndUse(boughtCharacterId);
			HandleCharacterChanged(this, System.EventArgs.Empty);
			textCharacterCountTips.text = GameManager.Instance.GetUnlockCharacterCount () + "/" + AppConfig.CharacterCount;
		} else if (status == "IapConfigSuccess") {
			
		} else if (status == "Error") {
		}
	}

	/// <summary>
	/// Both arguments are ignored, which is why ShowUI can call this with nulls. The selection is
	/// clamped to 0..CharacterCount-1; for example, with 10 characters a scroll id of 12 becomes 9
	/// and -1 becomes 0.
	/// </summary>
	void HandleCharacterChanged (object sender, System.EventArgs e)
	{
		int selectedId = characterListSelectContent.gameObject.GetComponent<AlignmentScroll>().selectedId;
		if (selectedId < 0) {
			selectedId = 0;
		}
		if (selectedId >= AppConfig.CharacterCount) {
			selectedId = AppConfig.CharacterCount - 1;
		}

		print ("selectedId = " + selectedId);

		textCharacterName.GetComponent<LocalizatronText>().SetLocalizatronKey("kCharacterName" + selectedId);

		// Id 0 is always playable and uses a random character, so it never offers Buy or Share.
		// Other ids show Share and Play when unlocked, and only Buy when locked.
		if (selectedId == 0) {
			m_btnBuyCharacter.SetActive(false);
			m_btnShare.SetActive(false);
			m_btnPlay.SetActive(true);
		} else {
			if (LocalDataManager.Instance.IsCharacterUnlock(selectedId) == true) {
				m_btnBuyCharacter.SetActive(false);
				m_btnShare.SetActive(true);
				m_btnPlay.SetActive(true);
			} else {
				m_btnBuyCharacter.SetActive(true);
				m_btnShare.SetActive(false);
				m_btnPlay.SetActive(false);
			}
		}
	}

	// Handle Button Toggle Click Event
	void OnClick (GameObject sender)
	{ 
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundBtnTap);

		switch (sender.name)
		{
		case "BtnPlay":
			{
				// Unlike HandleCharacterChanged, this reads the raw scroll id without clamping. If
				// that character is locked, CharacterId is left as it was and the game still
				// starts.
				int selectedId = characterListSelectContent.gameObject.GetComponent<AlignmentScroll> ().selectedId;
				if (selectedId == 0) {
					GameManager.Instance.SetRandomCharacterId();
				} else if (LocalDataManager.Instance.IsCharacterUnlock(selectedId)) {
					GameManager.Instance.CharacterId = selectedId;
				}
				GameManager.Instance.StartNewGame();
				HideUI();
			}
			break;
		case "BtnShare":
			{	
				// The screenshot is written at the end of the frame, so the coroutine waits half a
				// second before sharing the file from persistentDataPath.
				Application.CaptureScreenshot("Screenshot.png");
				
				StartCoroutine(StartShare());
			}
			break;
		case "BtnBuy":
			{
				// Input stays blocked until PaymentComplete runs.
				noTouchView.SetActive(true);
				m_wantBuyCharacterId = characterListSelectContent.gameObject.GetComponent<AlignmentScroll>().selectedId;
				string identifier = AppConfig.GetCharacterIAPID(m_wantBuyCharacterId);
				Debug.Log ("identifier01 1111111:" + identifier);
				HEGspKit.RequestPayment(identifier);
			}
			break;
		case "BtnBack":
			HideUI();
			GameManager.Instance.ExitGame();
			break;
		case "BtnRestoreIAP":
			{
				noTouchView.SetActive(true);
				HEGspKit.RestoreIAP();
			}
			break;
		case "BtnRestoreIAPCN":
			{
				noTouchView.SetActive(true);
				HEGspKit.RestoreIAP();
			}
			break;
		default:
			Debug.Log("undefine name:" + sender.name);
			break;
		}
	}

	/// <summary>
	/// Shares the localized share text, the captured screenshot path and a store link.
	/// </summary>
	IEnumerator StartShare () {
		yield return new WaitForSeconds(0.5f);
		string shareToImage = Application.persistentDataPath + "/Screenshot.png";
		
		HEPlatform.Share(HESingleton<Localizatron>.Instance.Translate("kShareSNSText"), shareToImage, "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8");
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// noTouchView is cleared here too, so reopening the screen never starts blocked.
	/// </summary>
	public void ShowUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		noTouchView.SetActive(false);
		m_gameObject.SetActive(true);
		textCharacterCountTips.text = GameManager.Instance.GetUnlockCharacterCount () + "/" + AppConfig.CharacterCount;
		// The count text is refreshed before the content is shown, and the buttons are set
		// afterwards so they match the scroll's current selection.
		characterListSelectContent.Show();

		HandleCharacterChanged(null, null);
	}
	
	public void HideUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(false);
		characterListSelectContent.Hide();
	}

	public void HEGspKitProxyPaymentCallback(string msg)
	{
	}
	
	
}
