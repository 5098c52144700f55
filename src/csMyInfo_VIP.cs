/*
 * Shows text T_157 for VIP level 0; any other level shows the number followed by text T_182.
 */
using UnityEngine;

public class csMyInfo_VIP : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		GetComponent<UILabel>().text = (csMyInvenData.VIP_LV == 0)
            ? csLanguageMng.GetText("T_157")
            : csMyInvenData.VIP_LV.ToString() + csLanguageMng.GetText("T_182");
	}
}
