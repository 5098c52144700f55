/*
 * After each enable, waits one frame, then makes up to three attempts to move the one-play reward
 * scroll camera to a local y equal to its y scale and sync its viewport size with the source
 * camera. Each attempt waits out any SpringPosition motion plus 0.3 seconds, and the loop stops
 * once |y| is below three times the scale.
 */
using UnityEngine;
using System.Collections;

public class csGroupRankRewardItems_OnePlay : MonoBehaviour {
	void OnEnable() {
		StartCoroutine(Co_CamScrl_Reposition());
	}

	IEnumerator Co_CamScrl_Reposition() {
		yield return null;
		
		GameObject objCam = GameObject.Find("Cam_Scroll_Rank_OnePlay_Reward");
		if (objCam != null) {
			for (int i = 0; i < 3; ++i) {
				float fYGap = objCam.transform.localScale.y;
				objCam.transform.localPosition = 
					new Vector3(objCam.transform.localPosition.x, fYGap, 0);
				objCam.GetComponent<UIViewportEx>().fullSize = 
					objCam.GetComponent<UIViewportEx>().sourceCamera.orthographicSize;
				
				if (objCam.GetComponent<SpringPosition>() != null) {
					while (objCam.GetComponent<SpringPosition>().enabled) {
						yield return null;
					}
				}
				yield return new WaitForSeconds(0.3f);
				
				if (Mathf.Abs(objCam.transform.localPosition.y) < Mathf.Abs(fYGap * 3.0f)) {
					break;
				}
			}
		}
	}
}
