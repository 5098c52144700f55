/*
 * Looks up its Info child on Start and does not use it further.
 */
using UnityEngine;

public class csRankRewardItem : MonoBehaviour
{



	// UNITY FUNCTION /////////////////////////////////////////////
	void Start()
	{
		Transform Child_Info = transform.FindChild("Info");
	}



}
