/*
 * Cycles the attached UISprite through frames loading_Circle01 to 06, half a second each,
 * restarting at frame 01 whenever the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class csAniLoadingCircle : MonoBehaviour 
{
	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(Co_AniPlay());
	}

	IEnumerator Co_AniPlay()
	{
		UISprite ComSp = GetComponent<UISprite>();
		int nIdx = 1;
		while(true)
		{
			ComSp.spriteName = "loading_Circle0" + nIdx;
			// Incrementing past 6 gives 7, which wraps to 1, so frame 06 is followed by 01.
			if(++nIdx % 7 == 0)
			{
				nIdx = 1;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
