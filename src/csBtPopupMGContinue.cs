/*
 * Enables this button only while the ruby count covers the continue cost, rechecked on start and
 * on each re-enable.
 */
using UnityEngine;

public class csBtPopupMGContinue : MonoBehaviour 
{
	void Start() {
		GetComponent<UIButton>().isEnabled = (csMyInvenData.RubyNowCnt >= csNumericaDef.MG_CONTINUE_RUBY_NEED_CNT) ? true : false;
	}

	void OnEnable() {
		GetComponent<UIButton>().isEnabled = (csMyInvenData.RubyNowCnt >= csNumericaDef.MG_CONTINUE_RUBY_NEED_CNT) ? true : false;
	}
}
