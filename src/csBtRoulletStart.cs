/*
 * Runs the roulette start button. Each frame it decides whether a spin may start from the parent
 * csPopupRoulette's ROULETTE_START and ROULETTE_REWARD_GAIN flags and from the free ticket and
 * ruby counts in csMyInvenData. It greys the button out when a spin may not start and pulses its
 * size when one may. The popup calls ChangeEnableButton after a reward is collected.
 */
using UnityEngine;
using System.Collections;

public class csBtRoulletStart : MonoBehaviour
{
	// PRIVATE MEMBERS ////////////////////////////////////////////////
	csPopupRoulette m_ComPopup;

	Transform m_Child_Group_Free;
	Transform m_Child_Group_Ruby;
	Transform m_Child_Group_StartInfo;

	bool m_bIsEnableStart;
	bool m_bScaleChange;

	// PROPERTY ///////////////////////////////////////////////////////
	public bool IsEnableStart
	{ get { return m_bIsEnableStart; } }

	// UNITY FUNCTION //////////////////////////////////////////////////
	void OnEnable()
	{
		// 부모 Component Get ---------------------------------
		if( m_ComPopup == null )
			m_ComPopup = transform.GetComponentInParent<csPopupRoulette>();

		// Child 참조 Get -------------------------------------
		if( m_Child_Group_StartInfo == null )
			m_Child_Group_StartInfo = transform.FindChild("group_start_info");
		// The free and ruby groups are looked up under group_start_info, so that lookup must
		// succeed first.
		if( m_Child_Group_Free == null )
			m_Child_Group_Free = m_Child_Group_StartInfo.FindChild("group_free");
		if( m_Child_Group_Ruby == null )
			m_Child_Group_Ruby = m_Child_Group_StartInfo.FindChild("group_ruby");

		// -----------------------------------------------------
		ChangeEnableButton();

		if( m_bIsEnableStart )
		{
			// Coroutines stop when the object is disabled, so the flag may still read true from
			// before; clearing it lets the pulse start again.
			m_bScaleChange = false;
			ScaleChange( true );
		}
	}
	public void ChangeEnableButton()
	{
		// A free ticket takes priority over rubies. With neither, the ruby group stays shown but
		// the start is disabled.
		if( csMyInvenData.FreeRouletteCnt > 0 )
		{
			m_Child_Group_Free.gameObject.SetActive(true);
			m_Child_Group_Ruby.gameObject.SetActive(false);

			m_bIsEnableStart = true;
		}
		else if( csMyInvenData.RubyNowCnt >= csNumericaDef.ROULETTE_RUBY_NEED_CNT )
		{
			m_Child_Group_Free.gameObject.SetActive(false);
			m_Child_Group_Ruby.gameObject.SetActive(true);

			m_bIsEnableStart = true;
		}
		else
		{
			m_Child_Group_Free.gameObject.SetActive(false);
			m_Child_Group_Ruby.gameObject.SetActive(true);

			m_bIsEnableStart = false;
		}
	}


	// Update is called once per frame
	void Update ()
	{
		if( m_ComPopup )
		{
			// While a reward waits to be collected the button stays enabled, so the next tap
			// collects it.
			if( m_ComPopup.ROULETTE_REWARD_GAIN )
			{
				if( m_bIsEnableStart == false )
					m_bIsEnableStart = true;
			}
			else
			{
				if( csMyInvenData.FreeRouletteCnt > 0 || 
					csMyInvenData.RubyNowCnt >= csNumericaDef.ROULETTE_RUBY_NEED_CNT )
				{
					// With enough to pay, the button is enabled only while no spin runs, and the
					// pulse follows that state.
					m_bIsEnableStart = !m_ComPopup.ROULETTE_START;
					if( m_bIsEnableStart )
					{
						if( m_bScaleChange == false )
							ScaleChange( true );
					}
					else
					{
						if( m_bScaleChange == true )
							ScaleChange( false );
					}
				}
				else
				{
					if( m_bIsEnableStart == true )
						m_bIsEnableStart = false;
				}
			}
		}


		// 버튼 작동 가능 확인 후 색상 변경
		if( m_bIsEnableStart )
		{
			Color col = new Color(1f,1f,1f);
			GetComponent<UIButton>().defaultColor = col;
			GetComponent<UIButton>().hover = col;
			GetComponent<UIButton>().pressed = col;
		}
		else
		{
			Color col = new Color(0.5f, 0.5f, 0.5f);
			GetComponent<UIButton>().defaultColor = col;
			GetComponent<UIButton>().hover = col;
			GetComponent<UIButton>().pressed = col;
		}
	}

	void ScaleChange( bool bEnable )
	{
		if( bEnable )
		{
			if( m_bScaleChange )
				return;

			m_bScaleChange = true;
			StartCoroutine( Co_ScaleChange() );
		}
		else
		{
			StopAllCoroutines();
			m_bScaleChange = false;
			transform.GetComponent<UISprite>().MakePixelPerfect();
		}

	}
	IEnumerator Co_ScaleChange()
	{
		transform.GetComponent<UISprite>().MakePixelPerfect();

		// The pulse runs between 204 px and 204 + 20 = 224 px.
		int nOriSize = 204;
		float fSpeed = 100;

		bool bUp = true;		
		while( true )
		{
			if( m_ComPopup.ROULETTE_START )
				break;

			// The step scales with frame time. At 60 fps, 0.0167 * 100 rounds to 2 px per frame;
			// above 200 fps it rounds to 0 and the size holds.
			int nVal = Mathf.RoundToInt( Time.deltaTime * fSpeed );
			if( bUp )
			{
				transform.GetComponent<UISprite>().width += nVal;
				transform.GetComponent<UISprite>().height += nVal;

				if( transform.GetComponent<UISprite>().width >= nOriSize + (int)(nOriSize * 0.1f) )
				{
					transform.GetComponent<UISprite>().width = nOriSize + (int)(nOriSize * 0.1f);
					transform.GetComponent<UISprite>().height = nOriSize + (int)(nOriSize * 0.1f);

					bUp = false;
				}
			}
			else
			{
				transform.GetComponent<UISprite>().width -= nVal;
				transform.GetComponent<UISprite>().height -= nVal;

				if( transform.GetComponent<UISprite>().width <= nOriSize )
				{
					// Shrinking ends by restoring the sprite's native size rather than clamping to
					// 204.
					transform.GetComponent<UISprite>().MakePixelPerfect();

					bUp = true;
				}
			}

			yield return null;
		}

		// Reached once a spin starts. The flag is cleared so a later ScaleChange(true) can start a
		// new pulse.
		transform.GetComponent<UISprite>().MakePixelPerfect();
		m_bScaleChange = false;
	}
}
