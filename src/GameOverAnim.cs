/*
 * Plays the entry animation of the game-over panel with iTween. Score texts and reward buttons
 * slide in from the left, the bottom row of buttons rises from below, and the score grows from
 * half to full size. The first StartShowAnim call records each object's current position as its
 * resting place. Every call then moves the objects off-screen and tweens them back to those stored
 * positions, so the animation can be replayed. Delays stagger the elements: the texts start at 0
 * seconds, then the reward buttons at 0.2, 0.4 and 0.6, and the bottom row at 1.2.
 */
using UnityEngine;

public class GameOverAnim : MonoBehaviour
{
	public GameObject textScoreTitle;
	public GameObject textScore;
	public GameObject textBestScore;

	public GameObject btnAdForGold;
	public GameObject btnFreeGift;
	public GameObject btnNextFreeGift;
	public GameObject btnAward;

	public GameObject btnHome;
	public GameObject btnReplay;
	public GameObject btnShare;

	Vector3 m_TextScoreTitlePos;
	Vector3 m_TextScorePos;
	Vector3 m_TextBestScorePos;
	Vector3 m_BtnAdForGoldPos;
	Vector3 m_BtnFreeGiftPos;
	Vector3 m_BtnNextFreeGiftPos;
	Vector3 m_BtnAwardPos;
	Vector3 m_BtnHomePos;
	Vector3 m_BtnReplayPos;
	Vector3 m_BtnSharePos;

	/// <summary>
	/// Positions are captured only once, so a replay started while an earlier tween is still moving
	/// the objects still targets the original layout.
	/// </summary>
	bool m_isInited = false;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void StartShowAnim ()
	{
		if (!m_isInited) {
			m_isInited = true;

			m_TextScoreTitlePos = textScoreTitle.transform.position;
			m_TextScorePos = textScore.transform.position;
			m_TextBestScorePos = textBestScore.transform.position;

			m_BtnAdForGoldPos = btnAdForGold.transform.position;
			m_BtnFreeGiftPos = btnFreeGift.transform.position;
			m_BtnNextFreeGiftPos = btnNextFreeGift.transform.position;
			m_BtnAwardPos = btnAward.transform.position;
        
			m_BtnHomePos = btnHome.transform.position;
			m_BtnReplayPos = btnReplay.transform.position;
			m_BtnSharePos = btnShare.transform.position;
		}



		MoveGameObject (textScoreTitle, m_TextScoreTitlePos, 0.5f, 0f);
		MoveGameObject (textScore, m_TextScorePos, 0.5f, 0f);
		MoveGameObject (textBestScore, m_TextBestScorePos, 0.5f, 0f);

		MoveGameObject (btnAdForGold, m_BtnAdForGoldPos, 0.5f, 0.2f);
		MoveGameObject (btnFreeGift, m_BtnFreeGiftPos, 0.5f, 0.4f);
		MoveGameObject (btnNextFreeGift, m_BtnNextFreeGiftPos, 0.5f, 0.4f);
		MoveGameObject (btnAward, m_BtnAwardPos, 0.5f, 0.6f);

		// With orthographicSize 5, the home, replay and share buttons start 500 units below their
		// resting positions.
		float orthographicSize = Camera.main.orthographicSize * 100f;
		MoveGameObject (btnHome, new Vector3 (m_BtnHomePos.x, m_BtnHomePos.y - orthographicSize, m_BtnHomePos.z), m_BtnHomePos, 0.5f, 1.2f);
		MoveGameObject (btnReplay, new Vector3 (m_BtnReplayPos.x, m_BtnReplayPos.y - orthographicSize, m_BtnReplayPos.z), m_BtnReplayPos, 0.5f, 1.2f);
		MoveGameObject (btnShare, new Vector3 (m_BtnSharePos.x, m_BtnSharePos.y - orthographicSize, m_BtnSharePos.z), m_BtnSharePos, 0.5f, 1.2f);

		// The scale is reset before each tween. Its 0.6 s delay starts the grow after the score
		// has finished its 0.5 s slide with no delay.
		textScore.transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		iTween.ScaleTo (textScore, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "EaseType", iTween.EaseType.easeInOutBack, "delay", 0.6f));
	}

	void MoveGameObject (GameObject go, Vector3 targetPos, float time, float delayTime)
	{
		// For aspect 0.5625 and size 5, halfWidth is 2.8125 and offset is 1125, so the object
		// starts 1125 units left of its target.
		float halfWidth = (Camera.main.aspect * Camera.main.orthographicSize);
		float offset = halfWidth * 4 * 100f;
		go.transform.position = new Vector3 (targetPos.x - offset, targetPos.y, targetPos.z);
		iTween.MoveTo (go, iTween.Hash ("position", targetPos, "time", time, "delay", delayTime));
	}

	void MoveGameObject (GameObject go, Vector3 fromPos, Vector3 targetPos, float time, float delayTime)
	{
		// The object snaps to fromPos at once, so it waits off-screen during the delay rather than
		// at its old spot.
		go.transform.position = fromPos;
		iTween.MoveTo (go, iTween.Hash ("position", targetPos, "time", time, "delay", delayTime));
	}
}
