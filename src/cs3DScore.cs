/*
 * Copies the player or banker score label's text, chosen by this object's name, onto this object's
 * own UILabel every frame.
 */
using UnityEngine;

public class cs3DScore : MonoBehaviour {
	UILabel m_ComScoreLabel;
	// Use this for initialization
	void Start () {
		if(name == "P_Score")
			m_ComScoreLabel = GameObject.Find("Group_Score").transform.FindChild("player").FindChild("box").FindChild("P_Score").GetComponent<UILabel>();
		else if(name == "B_Score")
			m_ComScoreLabel = GameObject.Find("Group_Score").transform.FindChild("banker").FindChild("box").FindChild("B_Score").GetComponent<UILabel>();
	}

	void Update () {
		GetComponent<UILabel>().text = m_ComScoreLabel.text;
	}
}
