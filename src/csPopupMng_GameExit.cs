/*
 * Shows the game-exit popup when Escape is pressed. ClosePopupExit hides it and is public so popup
 * buttons can call it.
 */
using UnityEngine;

public class csPopupMng_GameExit : MonoBehaviour 
{
	bool m_bShow;
	GameObject m_Group_GameExit;

	void Start()
	{
		// GameObject.Find only sees active objects, so the group must start active; it is hidden
		// right after by ClosePopupExit.
		m_Group_GameExit = GameObject.Find("Group_GameExit");
		ClosePopupExit();
	}

	void Update()
	{
		// The m_bShow check stops repeated Escape presses from re-showing a popup that is already
		// open.
		if(Input.GetKeyDown(KeyCode.Escape) && !m_bShow)
			ShowPopupExit();
	}

	public void ShowPopupExit()
	{
		m_bShow = true;
		m_Group_GameExit.SetActive(true);
	}

	public void ClosePopupExit()
	{
		m_bShow = false;
		m_Group_GameExit.SetActive(false);
	}
}
