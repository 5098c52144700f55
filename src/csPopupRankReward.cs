/*
 * Reward popup with two tabs, best and one-play. Each tab pairs a group under bg with a separate
 * ViewUI object found by name in the scene, and the shown tab has its own button disabled. Init
 * hides both tabs, opening shows the best tab, the tab buttons swap between them, and closing
 * hides both.
 */
using UnityEngine;

public class csPopupRankReward : csPopupBase
{	
	public override void Init()
	{
		base.Init();
		
		// Found once and cached, so Init must run before the other methods. GameObject.Find only
		// sees active objects, so both ViewUI objects must be active at that point.
		m_Child_BtBest = transform.FindChild("bg").FindChild("bt_best").gameObject;
		m_Child_BtBest.GetComponent<UIButton>().isEnabled = false;
		
		m_Child_BtOnePlay = transform.FindChild("bg").FindChild("bt_oneplay").gameObject;
		m_Child_BtOnePlay.GetComponent<UIButton>().isEnabled = true;

		m_Child_GroupBest = transform.FindChild("bg").FindChild("Group_Best").gameObject;
		m_Child_GroupBest.SetActive(false);

		m_Child_GroupOnePlay = transform.FindChild("bg").FindChild("Group_OnePlay").gameObject;
		m_Child_GroupOnePlay.SetActive(false);

		objViewUI_RANK_BEST_REWARD = GameObject.Find("ViewUI_RANK_BEST_REWARD");
		objViewUI_RANK_BEST_REWARD.SetActive(false);
		
		objViewUI_RANK_ONEPLAY_REWARD = GameObject.Find("ViewUI_RANK_ONEPLAY_REWARD");
		objViewUI_RANK_ONEPLAY_REWARD.SetActive(false);
	}

	GameObject m_Child_BtBest,m_Child_BtOnePlay,m_Child_GroupBest,m_Child_GroupOnePlay, objViewUI_RANK_BEST_REWARD,objViewUI_RANK_ONEPLAY_REWARD ;
	public override void ShowPopup( UnityEngine.GameObject objRcv )
	{
		base.ShowPopupEx(objRcv, false);

		// Opening always shows the best tab, with its button disabled to mark it.
		m_Child_BtBest.GetComponent<UIButton>().isEnabled = false;
		m_Child_BtOnePlay.GetComponent<UIButton>().isEnabled = true;
		m_Child_GroupBest.SetActive(true);
		objViewUI_RANK_BEST_REWARD.SetActive(true);
		m_Child_GroupOnePlay.SetActive(false);
		objViewUI_RANK_ONEPLAY_REWARD.SetActive(false);
	}
	
	public override void ClosePopup()
	{
		base.ClosePopupEx(false);

		m_Child_GroupBest.SetActive(false);
		objViewUI_RANK_BEST_REWARD.SetActive(false);
		m_Child_GroupOnePlay.SetActive(false);
		objViewUI_RANK_ONEPLAY_REWARD.SetActive(false);
	}

	public override void ClickButton(string btname)
	{
		if( btname.Contains("bt_close") )
		{
			ClosePopup();
		} else if( btname.Contains("bt_best"  ) ) {
			// Choosing best disables its own button and enables the other; the one-play branch
			// below mirrors this.
			m_Child_BtBest.GetComponent<UIButton>().isEnabled = false;
			
			m_Child_GroupBest.SetActive(true);
			objViewUI_RANK_BEST_REWARD.SetActive(true);

			m_Child_BtOnePlay.GetComponent<UIButton>().isEnabled = true;
			m_Child_GroupOnePlay.SetActive(false);
			objViewUI_RANK_ONEPLAY_REWARD.SetActive(false);
		} else if( btname.Contains("bt_oneplay"  ) ) {
			m_Child_BtBest.GetComponent<UIButton>().isEnabled = true;
			
			m_Child_GroupBest.SetActive(false);
			objViewUI_RANK_BEST_REWARD.SetActive(false);

			m_Child_BtOnePlay.GetComponent<UIButton>().isEnabled = false;
			m_Child_GroupOnePlay.SetActive(true);
			objViewUI_RANK_ONEPLAY_REWARD.SetActive(true);
		}
	}
}
