/*
 * Plays a cheer. PlayCheer places the object below view, and Co_PlayCheer slides it up, spawns the
 * cheer effect three times under the effect camera object, then puts it back down. PLAYCHEER stays
 * true until the sequence ends, about 3.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class csManCheers : MonoBehaviour
{
	private bool		m_bPlayCheer;
	private GameObject 	m_EffParent;
	private Object 		m_pfEffCheer;
	private Transform	m_Child_Mans;

	public bool PLAYCHEER { get{ return m_bPlayCheer; } }

	void Start()
	{
		m_EffParent 		= GameObject.Find( "6_Cam_Effect" );
		// Start must run before PlayCheer, since the effect prefab and its parent are found here.
		m_pfEffCheer 		= Resources.Load( "InGame/Effects/Bac_Man" );
		m_Child_Mans 		= transform.FindChild( "mans" );
	}

	public void PlayCheer()
	{
		m_bPlayCheer = true;
		transform.localPosition = new Vector3( 0.0f, -470.0f, 0.0f );
		StartCoroutine( Co_PlayCheer() );
	}
	
	private IEnumerator Co_PlayCheer()
	{
		float		fSpeed	= 400.0f;

		while( true )
		{
			transform.localPosition += new Vector3( 0.0f, (Time.deltaTime * fSpeed), 0.0f );
			// At 400 units per second, the 195-unit rise from -470 to -275 takes about half a
			// second; any overshoot is clamped.
			if( transform.localPosition.y > -275.0f )
			{
				transform.localPosition	= new Vector3( 0.0f, -275.0f, 0.0f );
				break;
			}
			yield return null;
		}
		
		// Each effect copy lives for one second and is destroyed before the next one is made.
		GameObject Eff1 			= (GameObject)Instantiate(m_pfEffCheer, Vector3.zero, Quaternion.identity);
		Eff1.transform.parent 		= m_EffParent.transform;
		Eff1.transform.localScale 	= new Vector3(1,1,1);
		Eff1.transform.localPosition= new Vector3(1,1,1);
		yield return new WaitForSeconds(1.0f);
		DestroyImmediate(Eff1.gameObject);
		
		GameObject Eff2 			= (GameObject)Instantiate(m_pfEffCheer, Vector3.zero, Quaternion.identity);
		Eff2.transform.parent 		= m_EffParent.transform;
		Eff2.transform.localScale 	= new Vector3(1, 1, 1);
		Eff2.transform.localPosition= new Vector3(1, 1, 1);
		yield return new WaitForSeconds(1.0f);
		DestroyImmediate(Eff2.gameObject);
		
		GameObject Eff3 			= (GameObject)Instantiate(m_pfEffCheer, Vector3.zero, Quaternion.identity);
		Eff3.transform.parent 		= m_EffParent.transform;
		Eff3.transform.localScale 	= new Vector3(1, 1, 1);
		Eff3.transform.localPosition= new Vector3(1, 1, 1);
		yield return new WaitForSeconds(1.0f);
		DestroyImmediate(Eff3.gameObject);

		m_bPlayCheer 			= false;
		transform.localPosition	= new Vector3( 0.0f, -470.0f, 0.0f );
	}
}
