/*
 * Lays out the main buff icons: charm and dealer icons always show, the VIP icon only at VIP level
 * above zero, and the liquid icon only while its buff percent rounds to at least 1. Update keeps
 * toggling the liquid icon as the buff runs out but never moves it.
 */
using UnityEngine;

public class csBuffMainIcoGroup : MonoBehaviour {
	private Transform m_btCharmBuff;
	private Transform m_btDealerBuff;
	private Transform m_btVIP;
	private Transform m_btLiquid;

	void Start () {
		m_btCharmBuff = transform.FindChild("bt_chambuff");
		m_btDealerBuff = transform.FindChild("bt_dealerbuff");
		m_btVIP = transform.FindChild("bt_vip");
		m_btLiquid = transform.FindChild("bt_liquid");

		// 매력수치 및 생존확률 버프는 항상 떠있다
		m_btCharmBuff.gameObject.SetActive(true);
		m_btDealerBuff.gameObject.SetActive(true);

		// vip버프의 경우 떠있지 않을 수도 있다.
		float fPosX = 174f;
		if(0 < csMyInvenData.VIP_LV)
		{
			m_btVIP.gameObject.SetActive(true);
			// 버튼 배치를 조정한다.
			m_btVIP.localPosition = new Vector3(fPosX, -3, 0);
			fPosX += 87f;
		}
		else
		{
			m_btVIP.gameObject.SetActive(false);
		}

		// 바카라 물약 버프의 경우도 떠있지 않을 수도 있다.
		if( 0 < csMyInvenData.BUFF_LIQUID_TIME_END )
		{
			// A returned fraction under 0.005 rounds to 0 percent, e.g. 0.004 gives 0 and hides
			// the icon.
			int nPercentVal = Mathf.RoundToInt(csNumericaDef.GetLiquidBuffApplyPercent(csMyInvenData.BUFF_LIQUID_TIME_END) * 100f);
			if(0 < nPercentVal)
			{
				m_btLiquid.gameObject.SetActive(true);
				// 버튼 배치를 조정한다.
				m_btLiquid.localPosition = new Vector3(fPosX, 0, 0);
			}
			else
			{
				m_btLiquid.gameObject.SetActive(false);
			}
		}
		else
		{
			m_btLiquid.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		if( 0 < csMyInvenData.BUFF_LIQUID_TIME_END )
		{
			int nPercentVal = Mathf.RoundToInt(csNumericaDef.GetLiquidBuffApplyPercent(csMyInvenData.BUFF_LIQUID_TIME_END) * 100f);
			if(0 < nPercentVal)
			{
				m_btLiquid.gameObject.SetActive(true);
			}
			else
			{
				m_btLiquid.gameObject.SetActive(false);
			}
		}
		else
		{
			m_btLiquid.gameObject.SetActive(false);
		}
	}
}
