/*
 * Shows total play time across sessions on the attached Text, adding one second per tick and
 * saving the value to PlayerPrefs when the app pauses. Start loads the saved seconds, turns the
 * localized text into a prefix by removing the "time" key, and schedules UpdateGameTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayGameTime : MonoBehaviour
{
	static string GameTimeKey = "uPHIAC0F";

	Text m_TextGameTime;
	float m_GameTime;
	string m_title;

	void Start ()
	{
		m_TextGameTime = GetComponent<Text> ();
		m_GameTime = PlayerPrefs.GetFloat (GameTimeKey, 0f);

	    //设置前缀
        GetComponent<LocalizatronText>().ReplaceKeyInString("time", string.Empty);
		m_title = m_TextGameTime.text;
		m_TextGameTime.text = m_title + DateTimeUtils.GetSecondString ((int)m_GameTime);

		// The first tick comes after 1 s, then one every second. InvokeRepeating follows scaled
		// time, so counting stops while Time.timeScale is 0.
		InvokeRepeating ("UpdateGameTime", 1f, 1f);
	}

	void OnApplicationPause (bool paused)
	{
		// This is the only save. The next Start resumes from whatever value was last written here.
		if (paused) {
			//失去焦点
			PlayerPrefs.SetFloat (GameTimeKey, m_GameTime);
		}
	}


	// Update is called once per frame
	void Update ()
	{
	
	}

	void UpdateGameTime ()
	{
		m_GameTime++;
		m_TextGameTime.text = m_title + DateTimeUtils.GetSecondString ((int)m_GameTime);
	}
}
