/*
 * Enables the attached button only when the insurance count is positive and the player holds at
 * least the number of rubies that using insurance requires. The same check runs at start and
 * whenever the object is enabled.
 */
using UnityEngine;

public class csBtInsuranceCharge : MonoBehaviour
{
    void Start()
	{
        if (csMyInvenData.INSURANCE_CNT <= 0)
        {
            GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            GetComponent<UIButton>().isEnabled = (csMyInvenData.RubyNowCnt >= csNumericaDef.INSURANCE_USE_RUBY_NEED_CNT) ? true : false;
        }
    }

    void OnEnable()
    {
        if (csMyInvenData.INSURANCE_CNT <= 0)
        {
            GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            GetComponent<UIButton>().isEnabled = (csMyInvenData.RubyNowCnt >= csNumericaDef.INSURANCE_USE_RUBY_NEED_CNT) ? true : false;
        }
    }
}
