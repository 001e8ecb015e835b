/*
 * Shows the player's gold in a text label and rewrites it only when GameManager's gold value
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldBar : MonoBehaviour {

	public Text textGold;

	float m_goldCount;


	// Use this for initialization
	void Start () {
		m_goldCount = GameManager.Instance.Gold;
		textGold.text = m_goldCount.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_goldCount == GameManager.Instance.Gold) {
			return;
		}


		m_goldCount = GameManager.Instance.Gold;
		// Shown as a truncated integer, for example 12.8 is shown as 12.
		textGold.text = ((int)m_goldCount).ToString();
	}

	/// <summary>
	/// Moves the shown count toward the real gold: a gap over 10 closes by a tenth, for example 50
	/// becomes 45. A gap over 2 and up to 10 moves one unit toward the target, for example -7 steps
	/// by -1. Anything smaller snaps to the real value.
	/// </summary>
	void UpdateNum () {
		float difference = GameManager.Instance.Gold - m_goldCount;
		if (Mathf.Abs(difference) > 10) {
			m_goldCount += difference / 10f;
		} else if (Mathf.Abs(difference) > 2 && Mathf.Abs(difference) <= 10) {
			m_goldCount += difference / Mathf.Abs(difference);
		} else {
			m_goldCount = GameManager.Instance.Gold;
		}
	}
}
