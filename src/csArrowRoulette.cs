using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the pointer's tick swing: rotate back to 345 degrees, then forward to rest at 0.
/// </summary>
public class csArrowRoulette : MonoBehaviour
{
	// PRIVATE MEMBERS  ////////////////////////////////
	bool m_bAni;

	// PUBLIC FUNCTION /////////////////////////////////
	public bool StartTouch()
	{
		// A tick already playing is not restarted; false tells the caller to skip the sound too.
		if( m_bAni == false )
		{
			m_bAni = true;

			StartCoroutine( Co_StartTouch() );

			return true;
		}

		return false;
	}

	IEnumerator Co_StartTouch()
	{
		float fSpeed_Arrow = 5f;

		while(true)
		{
			transform.Rotate( Vector3.back * fSpeed_Arrow );
			// Rotating back from 0 wraps eulerAngles.z to just under 360, so the first step lands
			// near 355 and the loop keeps going until it reaches 345.
			if( transform.eulerAngles.z <= 345f )
			{
				transform.eulerAngles = new Vector3( 0,0,345 );
				break;
			}
			yield return null;
		}

		while(true)
		{
			transform.Rotate( Vector3.forward * fSpeed_Arrow );
			// Going forward from 345 passes 360 and wraps to a small angle; the range test catches
			// the wrapped value, or one just under 360, and snaps to 0.
			if( ( transform.eulerAngles.z >= 0f && transform.eulerAngles.z < 180 ) || 
				( transform.eulerAngles.z >= 358 && transform.eulerAngles.z <= 359.9f ) )
			{
				transform.eulerAngles = new Vector3( 0,0,0 );
				break;
			}
			yield return null;
		}

		m_bAni = false;
	}
}
