/*
 * Styles one mission row's reward area once when it starts, using the mission data found by tab
 * and index. The index comes from the parent's name, and the tab from whether the enclosing
 * csMissionItemGroup's name contains day. The background, mission icon, reward icon, state sprite,
 * clear mark and label are then set to gray finished looks or to active yellow ones. A mission
 * counts as finished once its current progress reaches or passes its maximum.
 */
using UnityEngine;

public class csMSRewardState : MonoBehaviour {

	private Transform 				m_ObjMissionMng;
	private csMissionManager		m_ComMissionMng;

	private UISprite				m_ComSp_BG;
	private UISprite				m_ComSp_ICO;
	private UISprite				m_ComSp_Reward_ICO;
	private UILabel					m_ComLabel;

	private UISprite				m_ComSp_State;
	private UISprite				m_ComSp_Clear;

	private csMyInvenData.csMission m_Info;

	private csFlagDef.en_MISSION_TAP m_MSKind;
	private int						 m_nIDX;
	private bool					 bComplete;
	
	// Use this for initialization
	void Start () {
		// A parent named Item_3 gives index 3; a name that leaves anything but digits makes
		// int.Parse throw.
		m_nIDX			= int.Parse(transform.parent.name.Replace("Item_",string.Empty));
		// The match ignores case: Group_Items_Day gives DAY, and any name without day gives
		// CUMULATIVE.
		m_MSKind		= transform.GetComponentInParent<csMissionItemGroup>().name.ToLower().Contains("day")?
				csFlagDef.en_MISSION_TAP.DAY:csFlagDef.en_MISSION_TAP.CUMULATIVE;

		m_Info			= csMyInvenData.GetMissionInfo(m_MSKind,m_nIDX);
		// With no mission data, the row keeps the sprites and text it already has.
		if(m_Info == null)
		{
			return;
		}
		m_ObjMissionMng	= GameObject.Find("MissionMng").transform;
		m_ComMissionMng	= m_ObjMissionMng.GetComponent<csMissionManager>();

		m_ComSp_BG		= transform.parent.FindChild("bg").GetComponent<UISprite>();
		m_ComSp_ICO		= transform.parent.FindChild("ico").GetComponent<UISprite>();
		m_ComSp_Reward_ICO	= transform.parent.FindChild("reward_ico").GetComponent<UISprite>();
		m_ComSp_State	= transform.GetComponent<UISprite>();

		m_ComLabel		= transform.FindChild("lb_reward").GetComponent<UILabel>();
		m_ComSp_Clear	= transform.FindChild("ico_clear").GetComponent<UISprite>();

		if(m_MSKind == csFlagDef.en_MISSION_TAP.DAY)
		{
			// The row is finished when progress reaches the maximum, as with 5 of 5 or 6 of 5; 4
			// of 5 takes the active branch.
			if(m_Info.nMaxProgress <= m_Info.nNowProgress)
			{
				m_ComSp_BG.spriteName	= "bar_missionlist_gray";
				m_ComSp_ICO.spriteName	= "missionIcon01_gray";
				m_ComLabel.text			= csLanguageMng.GetText("T_84");
				m_ComSp_Clear.enabled	= true;
				m_ComSp_State.spriteName	= "mission_gray";
				// Reward kinds other than these three leave the reward icon as it is, and the same
				// holds for the switches below.
				switch(m_Info.enReward)
				{
				case csFlagDef.MISSION_REWARD_KIND.RUBY:
					m_ComSp_Reward_ICO.spriteName	= "mailpopup_luby_gray";
					break;
				case csFlagDef.MISSION_REWARD_KIND.GAMECHIP:
					m_ComSp_Reward_ICO.spriteName	= "mailpopup_chip_gray";
					break;
				case csFlagDef.MISSION_REWARD_KIND.CHARM_CARD:
					m_ComSp_Reward_ICO.spriteName	= "shoplist_charming_gray";
					break;
				}
			}
			else
			{
				m_ComSp_BG.spriteName	= "bar_missionlist";
				// Inside the DAY branch this always gives missionIcon01.
				m_ComSp_ICO.spriteName	= m_MSKind == csFlagDef.en_MISSION_TAP.DAY ? 
					"missionIcon01" : "missionIcon02";
				// The progress is appended after the T_85 text, so 2 of 5 adds (2/5).
				m_ComLabel.text			= csLanguageMng.GetText("T_85")+
					"("+(m_Info.nNowProgress).ToString()+
						"/"+m_Info.nMaxProgress+")";
				m_ComSp_Clear.enabled	= false;
				m_ComSp_State.spriteName	= "mission_yellow";
				switch(m_Info.enReward)
				{
				case csFlagDef.MISSION_REWARD_KIND.RUBY:
					m_ComSp_Reward_ICO.spriteName	= "mailpopup_luby";
					break;
				case csFlagDef.MISSION_REWARD_KIND.GAMECHIP:
					m_ComSp_Reward_ICO.spriteName	= "mailpopup_chip";
					break;
				case csFlagDef.MISSION_REWARD_KIND.CHARM_CARD:
					m_ComSp_Reward_ICO.spriteName	= "shoplist_charming";
					break;
				}
			}
		}
		else if(m_MSKind == csFlagDef.en_MISSION_TAP.CUMULATIVE)
		{
			// The cumulative row picks every sprite by the same finished test, but its active icon
			// is missionIcon02 and its label is T_84 or T_85 without progress counts.
			m_ComSp_BG.spriteName	= m_Info.nMaxProgress <= m_Info.nNowProgress ? "bar_missionlist_gray" : "bar_missionlist";
			m_ComSp_ICO.spriteName	= m_Info.nMaxProgress <= m_Info.nNowProgress ? "missionIcon01_gray" : "missionIcon02";
			m_ComLabel.text			= m_Info.nMaxProgress <= m_Info.nNowProgress ? csLanguageMng.GetText("T_84") : csLanguageMng.GetText("T_85");
			m_ComSp_Clear.enabled	= m_Info.nMaxProgress <= m_Info.nNowProgress ? true : false;
			m_ComSp_State.spriteName= m_Info.nMaxProgress <= m_Info.nNowProgress ? 
				"mission_gray" : "mission_yellow";
			switch(m_Info.enReward)
			{
			case csFlagDef.MISSION_REWARD_KIND.RUBY:
				m_ComSp_Reward_ICO.spriteName	= m_Info.nMaxProgress <= m_Info.nNowProgress ? 
					"mailpopup_luby_gray" : "mailpopup_luby";
				break;
			case csFlagDef.MISSION_REWARD_KIND.GAMECHIP:
				m_ComSp_Reward_ICO.spriteName	= m_Info.nMaxProgress <= m_Info.nNowProgress ? 
					"mailpopup_chip_gray" : "mailpopup_chip";
				break;
			case csFlagDef.MISSION_REWARD_KIND.CHARM_CARD:
				m_ComSp_Reward_ICO.spriteName	= m_Info.nMaxProgress <= m_Info.nNowProgress ? 
					"shoplist_charming_gray" : "shoplist_charming";
				break;
			}
		}
	}
	
}
