/*
 * Scenery selection screen. Awake wires the play, share, lock and back buttons by name and
 * subscribes to the content's AlignmentScroll CharacterChangedEvent. On each selection change, and
 * once in ShowUI, HandleCharacterChanged clamps the selected id to the scenery range. An unlocked
 * scenery gets its name plus the play and share buttons. A locked one gets the lock button, the
 * characters needed to unlock it, each tinted by its own state, and an unlocked/required count.
 * Play stores the selection in GameManager.SceneryId before starting a new game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SceneryListSelectUI : MonoBehaviour
{
	public SceneryListSelectContent sceneryListSelectContent;
	public Text textSceneryCountTips;
	public Text textSceneryName;
	public GameObject[] lockCharacterList;

	GameObject m_gameObject;
	GameObject m_btnLockScenery;
	GameObject m_btnShare;
	GameObject m_btnPlay;
	Sprites m_characterSprites;

	// Use this for initialization
	void Awake ()
	{
		Hashtable btnHashtable = new Hashtable ();
		btnHashtable.Add ("BtnPlay", "Button");
		btnHashtable.Add ("BtnShare", "Button");
		btnHashtable.Add ("BtnLock", "Button");
		btnHashtable.Add ("BtnBack", "Button");

		foreach (DictionaryEntry item in btnHashtable) {
			string objectName = item.Key as string;
			string type = item.Value as string;
			GameObject btnObj = GameObject.Find (objectName);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button> ();
				btn.onClick.AddListener (() => {
					OnClick (btnObj);
				});
			}
			// References are kept because HandleCharacterChanged deactivates these buttons, and
			// GameObject.Find would no longer locate them once inactive.
			if (objectName == "BtnPlay") {
				m_btnPlay = btnObj;
			} else if (objectName == "BtnLock") {
				m_btnLockScenery = btnObj;
			} else if (objectName == "BtnShare") {
				m_btnShare = btnObj;
			}
		}

		sceneryListSelectContent.gameObject.GetComponent<AlignmentScroll> ().CharacterChangedEvent += HandleCharacterChanged;

		m_characterSprites = GetComponentInChildren<Sprites> ();
	}

	void HandleCharacterChanged (object sender, System.EventArgs e)
	{
		// With SceneryCount 6, an id of 9 becomes 5 and −1 becomes 0. The play branch of OnClick
		// reads selectedId again without this clamping.
		int selectedId = sceneryListSelectContent.gameObject.GetComponent<AlignmentScroll> ().selectedId;
		if (selectedId < 0) {
			selectedId = 0;
		}

		if (selectedId >= AppConfig.SceneryCount) {
			selectedId = AppConfig.SceneryCount - 1;
		}

		Debug.Log ("selectedId = " + selectedId);

		if (LocalDataManager.Instance.IsSceneryUnlock (selectedId)) {
			m_btnLockScenery.SetActive (false);	
			m_btnShare.SetActive (true);
			m_btnPlay.SetActive (true);

			textSceneryName.gameObject.SetActive (true);
			// For id 2 the localization key is "kSceneryName2".
			textSceneryName.GetComponent<LocalizatronText>().SetLocalizatronKey("kSceneryName" + selectedId,null,null);

			for (int i = 0, count = lockCharacterList.Length; i < count; i++) {
				lockCharacterList [i].SetActive (false);
			}
		} else {
			m_btnLockScenery.SetActive (true);
			m_btnShare.SetActive (false);
			m_btnPlay.SetActive (false);

			textSceneryName.gameObject.SetActive (false);

			int lockCount = lockCharacterList.Length;
			// unlockIds is indexed up to lockCharacterList.Length, so each locked scenery's list
			// must have at least that many ids.
			List<int> unlockIds = AppConfig.SceneryUnlockIds (selectedId);
			int unlockNum = 0;
			for (int i = 0; i < lockCount; i++) {
				lockCharacterList [i].SetActive (true);
				Image image = lockCharacterList [i].GetComponent<Image> ();
				if (LocalDataManager.Instance.IsCharacterUnlock (unlockIds [i])) {
					image.color = Color.white;
					unlockNum++;
				} else {
					image.color = new Color (0.2f, 0.2f, 0.2f, 1f);
				}
				// The sprite comes from idle, indexed by character id. A sprite whose bounds are
				// 1.28×0.64 gets a 128×64 rect.
				image.sprite = m_characterSprites.idle [unlockIds [i]].sprite;
				image.rectTransform.sizeDelta = image.sprite.bounds.size * 100f;
			}
			// Two of three required characters unlocked shows "2/3".
			m_btnLockScenery.GetComponentInChildren<Text> ().text = unlockNum + "/" + lockCount;
		}
	}

	void OnClick (GameObject sender)
	{
		MusicManager.Instance.PlaySound (MusicManager.SoundType.SoundBtnTap);
		switch (sender.name) {
		case "BtnPlay":
			int selectedId = sceneryListSelectContent.gameObject.GetComponent<AlignmentScroll> ().selectedId;
			GameManager.Instance.SceneryId = selectedId;

			GameManager.Instance.StartNewGame ();
			HideUI ();
			break;

		case "BtnShare":
			Application.CaptureScreenshot ("Screenshot.png");
			StartCoroutine (StartShare ());
			break;

		// The lock button only plays the tap sound.
		case "BtnLock":
			
			break;

		case "BtnBack":
			HideUI ();
			GameManager.Instance.ExitGame ();
			break;
		default:
			Debug.Log ("undefine name:" + sender.name);

			break;
		}
	}

	IEnumerator StartShare ()
	{
		yield return new WaitForSeconds (0.5f);
		string shareToImage = Application.persistentDataPath + "/Screenshot.png";
		HEPlatform.Share (HESingleton<Localizatron>.Instance.Translate ("kShareSNSText"), shareToImage, "https://itunes.apple.com/app/idYOUR_APP_STORE_ID?mt=8");
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ShowUI ()
	{
		if (!m_gameObject) {
			m_gameObject = gameObject;
		}
		m_gameObject.SetActive (true);
		// Shows the unlocked/total count, e.g. "3/8".
		textSceneryCountTips.text = GameManager.Instance.GetUnlockSceneryCount () + "/" + AppConfig.SceneryCount;

		sceneryListSelectContent.Show ();

		// Null arguments are fine because the handler reads neither. This refreshes the view for
		// the current selection when the screen opens.
		HandleCharacterChanged (null, null);
	}

	public void HideUI ()
	{
		if (!m_gameObject) {
			m_gameObject = gameObject;
		}
		m_gameObject.SetActive (false);

		sceneryListSelectContent.Hide ();
	}
}
