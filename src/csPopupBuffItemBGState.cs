/*
 * On each enable, picks a lit or gray bar sprite depending on which buff this object's name
 * mentions and whether that buff currently applies.
 */
using UnityEngine;

public class csPopupBuffItemBGState : MonoBehaviour {	
	void OnEnable() {
		bool bOn = false;
		
		string strLowName = name.ToLower();
		if(strLowName.Contains("charm")) {
			if(csNumericaDef.GetCharmBuffApplyPercent(csMyInvenData.BUFF_CHARM) > 0)
				bOn = true;
		} 
		else if(strLowName.Contains("dealer")) {
			if(csMyInvenData.MYDEALER_INFO.GetHaveDealerCount() > 0)
				bOn = true;
		} 
		else if(strLowName.Contains("vip")) {
			if(csMyInvenData.VIP_LV > 0)
				bOn = true;
		} 
		else if(strLowName.Contains("liquid")) {
			// The liquid percent is scaled by 100 and rounded, so a fraction under 0.005 still
			// counts as off.
			int nPer = Mathf.RoundToInt(csNumericaDef.GetLiquidBuffApplyPercent(csMyInvenData.BUFF_LIQUID_TIME_END) * 100);
			if(nPer > 0)
				bOn = true;
		} 
		
		GetComponent<UISprite>().spriteName = bOn ? "buf_bar" : "buf_bar_gray";
	}
}
