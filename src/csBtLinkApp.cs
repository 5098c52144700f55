/*
 * Button that cycles its icon through the shared m_ArrLinkInfo list every five seconds and opens
 * the URL of the entry on show when clicked. A second coroutine plays a three-frame effect, then
 * pauses two seconds. With an empty list the sprite is hidden and neither coroutine starts.
 */
using UnityEngine;
using System.Collections;

public class csBtLinkApp : MonoBehaviour
{
	public struct _st_linkapp
	{
		public string StrURL;
		public string StrName;
	}
	/// <summary>
	/// Holds _st_linkapp values and must be filled before Start; the count is read once, so later
	/// additions are never shown.
	/// </summary>
	public static ArrayList m_ArrLinkInfo = new ArrayList();

	private int m_nNowIDX = 0;
	private _st_linkapp m_NowLinkAppInfo;

	void Start()
	{
		if (m_ArrLinkInfo.Count > 0) 
		{
			GetComponent<UISprite> ().alpha = 1.0f;
			StartCoroutine (Co_LinkIcoAni ());

			StartCoroutine(Co_EffectAni());
		} 
		else 
		{
			GetComponent<UISprite> ().alpha = 0.0f;
		}
	}

	private IEnumerator Co_EffectAni()
	{
		Transform pfEff = transform.FindChild ("ico").FindChild("effect");

		int nIDX = 1;
		while (true) 
		{
			pfEff.GetComponent<UISprite>().alpha = 1.0f;
			pfEff.GetComponent<UISprite>().spriteName = "LinkBtn_Eff0" + nIDX;
			yield return new WaitForSeconds(0.1f);

			// nIDX runs 1, 2, 3 (LinkBtn_Eff01 to 03, 0.1 s each); the step to 4 wraps to 0, hides
			// the effect for 2 s and restarts at 1.
			if ((nIDX = (nIDX + 1) % 4) == 0) 
			{
				pfEff.GetComponent<UISprite>().alpha = 0.0f;
				yield return new WaitForSeconds(2.0f);
				nIDX = 1;
			}
		}
	}

	private IEnumerator Co_LinkIcoAni()
	{
		int nTotalCnt = m_ArrLinkInfo.Count;
		Transform pfICO = transform.FindChild ("ico");

		while (true) 
		{
			m_NowLinkAppInfo = (_st_linkapp)m_ArrLinkInfo[m_nNowIDX];
			pfICO.GetComponent<UISprite>().spriteName = m_NowLinkAppInfo.StrName;

			yield return new WaitForSeconds(5.0f);

			m_nNowIDX = ( ++m_nNowIDX ) % nTotalCnt;
		}
	}

	private void OnClick()
	{
		Application.OpenURL (m_NowLinkAppInfo.StrURL);
	}
}
