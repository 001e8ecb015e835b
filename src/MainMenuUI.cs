/*
 * Runs the main menu: its buttons start a game, open the character or scenery selection screens,
 * or show the leaderboard, and a toggle mutes sound. Screen changes hide this menu first and then
 * ask GameManager or UIManager to show the next screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour {
	
	GameObject m_gameObject;
	
	// Use this for initialization
	void Start () {
		Hashtable btnsHashtable = new Hashtable();
		btnsHashtable.Add("BtnStartGame","Button");
		btnsHashtable.Add("BtnChangeRole","Button");
		btnsHashtable.Add("BtnChangeBg","Button");
		btnsHashtable.Add("BtnRank","Button");
		btnsHashtable.Add("ToggleCloseMusic","Toggle");

		foreach(DictionaryEntry item in btnsHashtable) {
			string name = item.Key as string;
			string type = item.Value as string;
			
			GameObject btnObj = GameObject.Find(name);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button>();
				btn.onClick.AddListener(() => { OnClick(btnObj);});
				
			} else if (type == "Toggle") {
				Toggle toggle = btnObj.GetComponent<Toggle>();
				// The toggle is "close music", so isOn means sound is off, and both this handler
				// and the setup below invert it.
				toggle.onValueChanged.AddListener((isOn) => {OnValueChanged(btnObj, isOn);});

				if (name == "ToggleCloseMusic") {
					// Set after the listener is attached, so if this changes the toggle the
					// handler runs and writes back the same EnableSound value.
					toggle.isOn = !UIManager.Instance.EnableSound;
				}
			}
		}
	}

	void OnValueChanged(GameObject sender, bool isOn)
	{ 
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundBtnTap);
		
		switch (sender.name)
		{
		case "ToggleCloseMusic":
			// Stores the inverse of the toggle: checked means sound disabled.
			UIManager.Instance.EnableSound = !isOn;
			break;
		default:
			Debug.Log("undefine name:" + sender.name);
			break;
		}
	}
	
	// Handle Button Toggle Click Event
	void OnClick (GameObject sender)
	{ 
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundBtnTap);

		switch (sender.name)
		{
		case "BtnStartGame":
			{
				HideUI();
				GameManager.Instance.StartNewGame();
			}
			break;
		case "BtnChangeRole":
			{
				HideUI();
				UIManager.Instance.ShowCharacterListSelectUI();
			}
			break;
		case "BtnChangeBg":
			{
				HideUI();
				UIManager.Instance.ShowSceneryListSelectUI();
			}
			break;
		case "BtnRank":
			{
				// Opens the leaderboard over the menu without hiding it.
				HEGameKit.ShowLeaderboard();
			}
			break;
		default:
			Debug.Log("undefine name:" + sender.name);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(true);
	}
	
	public void HideUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(false);
	}
}
