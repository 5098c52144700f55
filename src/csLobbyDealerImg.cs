using UnityEngine;
using System.Collections;

/// <summary>
/// Animates the chosen dealer's lobby image: Show puts that dealer's atlas from its asset bundle
/// onto the UISprite and starts an endless frame loop. csLobbyManager calls Show only after the
/// bundle load finishes.
/// </summary>
public class csLobbyDealerImg : MonoBehaviour {
	private AssetBundle		m_ab_dealer;
	private UIAtlas			m_atl;

	public void	Show()
	{
		m_ab_dealer = csUpdateInfo.GetAssetBundle(csFlagDef.GetBundleName_SelDealerIDX(csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX), PATCHINFO_KIND.MAINMENU);
		m_atl = (UIAtlas)m_ab_dealer.Load("ngui_atl_lb_" + csFlagDef.GetBundleName_SelDealerIDX(csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX), typeof(UIAtlas));
		GetComponent<UISprite>().atlas = m_atl;

		StartCoroutine(Co_StartAni());
	}
	IEnumerator		Co_StartAni()
	{
		int nIDX = 0;

		while(true)
		{
			GetComponent<UISprite>().spriteName = GetSpriteName() + nIDX;
			yield return new WaitForSeconds(0.15f);
			// The index wraps from 0 to 9 every 0.15 s, e.g. "A_Lobby_09" is followed by
			// "A_Lobby_00".
			nIDX = (++nIDX) % 10;
		}
	}
	string GetSpriteName()
	{
		// Indices outside 1 to 6 give an empty prefix, so the sprite names become bare digits.
		string strRet = string.Empty;

		switch(csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX)
		{
		case 1 :
			strRet = "A_Lobby_0";
			break;

		case 2 :
			strRet = "B_Lobby_0";
			break;

		case 3 :
			strRet = "C_Lobby_0";
			break;

		case 4 :
			strRet = "D_Lobby_0";
			break;

		case 5 :
			strRet = "E_Lobby_0";
			break;

		case 6 :
			strRet = "F_Lobby_0";
			break;
		};
		return strRet;
	}
}
