/*
 * Shows a "+N%" label that rises and fades, then destroys itself; SetAddPercent must run before
 * Start, which writes the label text only once.
 */
using UnityEngine;
using System.Collections;

public class csAddBuffPercent : MonoBehaviour {

	private float	m_fOriPosY;
	private int		m_nAddPercent;
	private UILabel m_ComTxt;

	private float m_fMoveGapY	= 50f;

	void Start () {
		m_fOriPosY = this.transform.localPosition.y;
		m_ComTxt = this.transform.FindChild("txt").GetComponent<UILabel>();
		m_ComTxt.text = "+" + m_nAddPercent.ToString() + "%";

		StartCoroutine(Co_MoveUp());
	}

	public void SetAddPercent(int nPercent)
	{
		m_nAddPercent = nPercent;
	}

	IEnumerator Co_MoveUp()
	{
		float fSpeed = 100f;
		float fAlpha = 255f;
		while(true)
		{
			// Alpha drops per frame, so it needs 850 frames to reach zero, while the 50-unit rise
			// at 100 units per second ends in 0.5 s, so the rise usually stops the loop first.
			fAlpha -= 0.3f;
			if(fAlpha < 0f)
			{
				fAlpha = 0f;
				break;
			}

			transform.localPosition  += new Vector3(0, fSpeed * Time.deltaTime, 0);
			m_ComTxt.color = new Color(1, 1, 1, fAlpha/255f);
			if((transform.localPosition.y - m_fOriPosY) >= m_fMoveGapY)
				break;

			yield return null;
		}

		DestroyImmediate( this.gameObject );
	}
}
