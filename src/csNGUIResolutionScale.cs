/*
 * At Start, scales and moves this object uniformly by the smaller of the two screen-to-1280x720
 * ratios, keeping the layout's aspect.
 */
using UnityEngine;

public class csNGUIResolutionScale : MonoBehaviour
{
	private float ResolutionWidth = 1280.0f;
	private float ResolutionHeight = 720.0f;

	public float RESOLUTION_WIDTH
    {
		get { return ResolutionWidth; }
    }

	public float RESOLUTION_HEIGHT
    {
		get { return ResolutionHeight; }
    }

	public static float m_fResolutionX;
	public static float m_fResolutionY;
	
	void Start()
    {
		m_fResolutionX = (float)Screen.width / ResolutionWidth;
		m_fResolutionY = (float)Screen.height / ResolutionHeight;

		float fResVal_Min = 0.0f;

			// Subtracting 1 and adding it back just gives min(X, Y); at 1920x1200, X is 1.5 and Y
			// is about 1.67, so both public statics become 1.5.
			float fResolutionX_Temp = m_fResolutionX - 1;
			float fResolutionY_Temp = m_fResolutionY - 1;

			fResVal_Min = (fResolutionX_Temp < fResolutionY_Temp) ? fResolutionX_Temp : fResolutionY_Temp;

		m_fResolutionX = 1.0f + fResVal_Min;
		m_fResolutionY = 1.0f + fResVal_Min;

		transform.localScale = new Vector3(transform.localScale.x * m_fResolutionX, transform.localScale.y * m_fResolutionY, transform.localScale.z);
		transform.localPosition = new Vector3(transform.localPosition.x * m_fResolutionX, transform.localPosition.y * m_fResolutionY, transform.localPosition.z);
    }
}
