/*
 * Base class for a 2D card sprite on an NGUI UISprite that is dealt, opened and swept away.
 * SetCardInfo gives the card its number, shape and seat order, and GetCardSpriteName turns these
 * into an atlas sprite name. Open flips the card by rotating it, and Open_AutoHidden reveals it by
 * sliding a Cover child over a hidden-face sprite. Sweep slides an opened card up and fades it
 * out. m_bOpening and m_bMoveing tell callers whether an open or move is still running, and
 * subclasses supply Move.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class csCard : MonoBehaviour
{
	#region Struct

	/// <summary>
	/// Number and shape of a card. Reset sets it to (0, NONE), which shows the card back.
	/// </summary>
	public struct st_Card_Info
	{
		public st_Card_Info(int nNum, csFlagDef.en_CARD_SHAPE kind)
		{
			m_nNum = nNum;
			m_enKind = kind;
		}

		public int										m_nNum;
		public csFlagDef.en_CARD_SHAPE					m_enKind;
	}

	#endregion

	#region Var

	protected st_Card_Info								m_st_CardInfo;
	/// <summary>
	/// Seat number that the subclasses' GetPosToMove turns into a target; Reset sets it to 0.
	/// </summary>
	protected int										m_nOrder;
	protected bool										m_bMoveing					= false;
	protected bool										m_bOpening					= false;

	/// <summary>
	/// Set by Open and Open_AutoHidden. Sweep only runs for a card that has been opened.
	/// </summary>
	protected bool										m_bSelected					= false;

	/// <summary>
	/// Loaded on the first Open_AutoHidden call and kept for later calls.
	/// </summary>
	private UIAtlas										m_AtlNormal 				= null;
	private UIAtlas										m_AtlHide					= null;

	#endregion

	#region Property

	public int CardNum
	{
		get
		{
			return m_st_CardInfo.m_nNum;
		}
	}

	public csFlagDef.en_CARD_SHAPE CardShape
	{
		get
		{
			return m_st_CardInfo.m_enKind;
		}
	}

	public bool IsMoveing
	{
		get
		{
			return m_bMoveing;
		}
	}

	public bool IsOpening
	{
		get
		{
			return m_bOpening;
		}
	}


	#endregion

	#region MonoBehaviour

	void Start()
	{
		Reset();
	}
	
	#endregion

	#region Method

	/// <summary>
	/// Returns the card to a hidden, face-down state at its parent's origin. NONE makes the sprite
	/// "back", and alpha 0 hides it. The card needs a parent and a child named Cover.
	/// </summary>
	public void Reset()
	{
		m_st_CardInfo.m_enKind = csFlagDef.en_CARD_SHAPE.NONE;
		m_st_CardInfo.m_nNum = 0;
		
		GetComponent<UISprite>().spriteName = GetCardSpriteName();
		GetComponent<UISprite>().alpha = 0;
		
		m_nOrder = 0;
		m_bMoveing = false;
		m_bOpening = false;
		m_bSelected = false;
		
		m_Vec2MovePos = Vector2.zero;
		transform.localPosition = Vector3.zero;
		
		transform.localRotation = Quaternion.Euler (Vector3.zero);
		
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// The parent is shrunk to 0.25 so that the subclasses' Co_Move can grow it back to
		// m_fMaxScale.
		transform.parent.localScale = new Vector3(0.25f, 0.25f, 0.25f);

		transform.FindChild("Cover").gameObject.SetActive(false);
		transform.FindChild("Cover").transform.localPosition = Vector3.zero;
	}

	#region Sweep

	//스왑시작.
	public void Sweep()
	{
		if (m_bSelected)
			StartCoroutine(Co_Sweep());
	}

	/// <summary>
	/// Moves the card 240 units up at 500 units per second while lowering alpha by 10/255 each
	/// frame. At 60 frames per second the trip takes about 29 frames, so alpha reaches 0 on the
	/// way. At 30 frames per second, about 14 frames leave the card about half visible before alpha
	/// is set to 0.
	/// </summary>
	IEnumerator Co_Sweep()
	{
		bool bMove = true;

		Vector2 Vec2MovePos = transform.localPosition + new Vector3(0, 240, 0);

		UISprite sp_img = GetComponent<UISprite>();
		
		while (bMove)
		{
			Vector2 m_Vec2MyPosition = transform.localPosition;
			
			Vector2 vec2Dir = Vec2MovePos - m_Vec2MyPosition;
			vec2Dir.Normalize();
			
			Vector2 vec2Temp = vec2Dir * (Time.deltaTime * m_fSweepSpeed);
			vec2Temp = m_Vec2MyPosition + vec2Temp; 
			
			float fNowDistance = Vector2.Distance(vec2Temp, m_Vec2MyPosition);
			float fDestDistance = Vector2.Distance(Vec2MovePos, m_Vec2MyPosition);
			
			// The card arrives when this frame's step would reach or pass the target, and it lands
			// exactly on the target instead of overshooting.
			if (fNowDistance >= fDestDistance)
			{
				m_Vec2MyPosition = Vec2MovePos;

				bMove = false;
			}
			else
			{
				m_Vec2MyPosition = vec2Temp;
			}
			
			transform.localPosition = m_Vec2MyPosition;

			sp_img.alpha -= 10.0f / 255.0f;

			yield return null;
		}
		
		sp_img.alpha = 0;
	}

	
	#endregion

	public void SetCardInfo(st_Card_Info info, int nOrder)
	{
		m_st_CardInfo = info;
		m_nOrder = nOrder;
	}


	/// <summary>
	/// Builds a sprite name from a shape prefix and the number; for example, HEART 7 gives "h_7".
	/// NONE gives "back", and any other shape gives an empty name.
	/// </summary>
	public string GetCardSpriteName()
	{
		switch(m_st_CardInfo.m_enKind)
		{
		case csFlagDef.en_CARD_SHAPE.CLOVER:
			return  "c_" + m_st_CardInfo.m_nNum;	
		case csFlagDef.en_CARD_SHAPE.DIA:
			return  "d_" + m_st_CardInfo.m_nNum;	
		case csFlagDef.en_CARD_SHAPE.HEART:
			return  "h_" + m_st_CardInfo.m_nNum;	
		case csFlagDef.en_CARD_SHAPE.SPADE:
			return  "s_" + m_st_CardInfo.m_nNum;
		case csFlagDef.en_CARD_SHAPE.NONE:
			return "back";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Same scheme with a 0 after the shape letter, for example "h0_7", looked up in the hide
	/// atlas.
	/// </summary>
	public string GetCardSpriteName_Hide()
	{
		switch(m_st_CardInfo.m_enKind)
		{
		case csFlagDef.en_CARD_SHAPE.CLOVER:
			return  "c0_" + m_st_CardInfo.m_nNum;	
		case csFlagDef.en_CARD_SHAPE.DIA:
			return  "d0_" + m_st_CardInfo.m_nNum;	
		case csFlagDef.en_CARD_SHAPE.HEART:
			return  "h0_" + m_st_CardInfo.m_nNum;	
		case csFlagDef.en_CARD_SHAPE.SPADE:
			return  "s0_" + m_st_CardInfo.m_nNum;
		case csFlagDef.en_CARD_SHAPE.NONE:
			return "back";
		default:
			return string.Empty;
		}
	}



	#endregion

	#region Open with AutoHidden

	public void Open_AutoHidden()
	{
		m_bSelected = true;
		m_bOpening = true;
		StartCoroutine(Co_OpenAutoHidden());
	}


	/// <summary>
	/// Shows the mirrored hidden-face sprite, then animates Cover in two phases. First, Cover's
	/// local x rises to 40 at 7.2/16 per second, pauses 0.1 s, continues at a fifth of that speed
	/// to 60, and returns to 0. Then it moves down past y -350, after which the normal sprite is
	/// restored.
	/// </summary>
	IEnumerator Co_OpenAutoHidden()
	{
		//Load Atlas
		if (m_AtlHide == null || m_AtlNormal == null)
		{
			AssetBundle bundle = csUpdateInfo.GetAssetBundle("card", PATCHINFO_KIND.INGAME);
			
			//문양이 없는 히든카드.
			m_AtlNormal = bundle.Load("ngui_atl_cards", typeof(UIAtlas)) as UIAtlas;
			m_AtlHide = bundle.Load("ngui_atl_cards_hide", typeof(UIAtlas)) as UIAtlas;
		}
		
		GetComponent<UISprite>().atlas = m_AtlHide;
		GetComponent<UISprite>().spriteName = GetCardSpriteName_Hide();
		
		transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
		transform.localEulerAngles = new Vector3(0, 180, 0);
		
		Transform ObjCover = transform.FindChild("Cover");
		if (ObjCover == null)
		{
			Debug.LogError("Error : ObjCover == null");	
		}
		
		ObjCover.gameObject.SetActive(true);

		#region 수평

		float fToPosX_1												= 40.0f;    //포지션 검사 X (1)
		float fToPosX_2												= 60.0f;	//포지션 검사 X (2)

		float fSpeedX_1												= 7.2f / 16.0f;	//가는 스피드 X (1)
		float fSpeedX_2												= 7.2f / 80.0f;	//가는 스피드 X (2)

		int nMoveStep												= 1;		//수평 이동 중인가 체크용
		int nMoveStep_Old											= nMoveStep;	//조건결과값의 시간조정.
		
		bool bMoveHor												= true;		//수평 이동이 아직 남았나 체크용
		
		float fSpeed = 0;
		
		while (true)
		{
			
			if (bMoveHor)
			{
				fSpeed =													(nMoveStep == 1) ? fSpeedX_1 : fSpeedX_2;

				//set position
				ObjCover.Translate(  Vector3.left * Time.deltaTime * fSpeed  );

				if (nMoveStep == 1)
				{
					// The step changes once x reaches 40, and the 0.1 s wait holds the cover still
					// at that point.
					nMoveStep =											((ObjCover.localPosition.x < fToPosX_1) ? 1 : 2);

					//시간을 조정해준다. 빨리 움직이나 이미지 뒤집어진 거 보여 줄려면
					if (nMoveStep != nMoveStep_Old)
					{
						nMoveStep_Old =									nMoveStep;
						yield return new WaitForSeconds(0.1f);
					}
				}
				else if (nMoveStep == 2)
				{
					bMoveHor =											((ObjCover.localPosition.x < fToPosX_2) ? true : false);

					if (!bMoveHor) //if false, bMove_X = false, last position setting
					{
						ObjCover.localPosition =						new Vector3(fToPosX_2, 0, 0);
					}
				}
			}
			else
			{
				fSpeed =													fSpeedX_1;

				//set position
				ObjCover.Translate(  Vector3.right * Time.deltaTime * fSpeed  );
				
				// The return leg ends when x reaches or passes 0, and x is then set to exactly 0.
				if (ObjCover.localPosition.x <= 0)
				{
					ObjCover.localPosition =								Vector3.zero;
					break;
				}
			}
			
			yield return null;
		}

		#endregion


		#region 수직

		float fToPosY_1 = -70.0f;
		float fToPosY_2 = -110.0f;
		float fToPosY_3 = -350.0f;
		
		float fSpeedY_1 = (7.2f * 1.0f / 16.0f);
		float fSpeedY_2 = (7.2f * 1.0f / 80.0f);
		float fSpeedY_3 = (7.2f * 10.0f / 40.0f);

		bool bSkip												= false;
		// Cards numbered above 10 skip the slow phases and move down at 7.2*10/40 = 1.8 per second
		// the whole way.
		if (CardNum > 10)
		{
			bSkip												= true;		//11이상일 때 스킵
		}

		bool bMoveVer = true;		//수평으로 이동 후, Y로 이동
		
		nMoveStep = 1;
		nMoveStep_Old = nMoveStep;
		
		while (true)
		{
			if (bMoveVer)
			{
				
				if (bSkip)
				{
					fSpeed = fSpeedY_3;
				}
				else
				{
					
					nMoveStep = ((ObjCover.localPosition.y > fToPosY_1) ? 1 : 2);
					
					//시간을 조정해준다. 빨리 움직이니까
					if (nMoveStep != nMoveStep_Old)
					{
						nMoveStep_Old = nMoveStep;
						yield return new WaitForSeconds(0.1f);
					}
					
					
					
					if (nMoveStep == 1)
					{
						fSpeed = fSpeedY_1;
					}
					else if (nMoveStep == 2)
					{
						// Below -70 the cover moves slowly until -110 and then at 1.8 per second
						// until it passes -350.
						fSpeed = ((ObjCover.localPosition.y > fToPosY_2) ? fSpeedY_2 : fSpeedY_3);
					}
				}
				//set position
				ObjCover.Translate(  Vector3.down * Time.deltaTime * fSpeed  );
				
				if (ObjCover.localPosition.y < fToPosY_3)
				{
					bMoveVer = false;
					break;
				}
				
			}
			
			yield return null;
		}

		#endregion
		
		// Cover is reset, and the normal atlas and face sprite are put back before m_bOpening
		// clears.
		ObjCover.gameObject.SetActive(false);
		ObjCover.localPosition = Vector3.zero;
		
		GetComponent<UISprite>().atlas = m_AtlNormal;
		GetComponent<UISprite>().spriteName = GetCardSpriteName();
		
		m_bOpening = false;
	}

	#endregion

	#region Open

	//카드 오픈
	public void Open()
	{
		m_bSelected = true;
		m_bOpening = true;
		
		StartCoroutine(Co_Rotate());
	}

	/// <summary>
	/// Turns 10 degrees about y per frame. At 90 degrees it sets the face sprite and mirrors x, so
	/// the face reads correctly when seen from behind. At 180 degrees it sets the angle to exactly
	/// 180. Starting from 0, the sprite changes after about 9 frames and the flip ends after about
	/// 18.
	/// </summary>
	private IEnumerator Co_Rotate()
	{
		bool bChangeSprite = false;

		while (true)
		{

			
			transform.Rotate(new Vector3(0.0f, 10, 0));
			yield return null;
			
			if (bChangeSprite == false)
			{
				//change sprite because showing to user
				if (transform.localEulerAngles.y >= 90.0f)
				{
					GetComponent<UISprite>().spriteName = GetCardSpriteName();
					transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
					bChangeSprite = true;
				}
			}
			else
			{
				//finish
				if (transform.localEulerAngles.y >= 180.0f)
				{
					transform.localEulerAngles =							new Vector3(0, 180, 0);
					m_bOpening = false;
					break;
				}
			}
		}
	}

	#endregion

	#region Move

	//이동
	public abstract void Move();

	/// <summary>
	/// Base move speed; the subclasses move at three times this, 3000 units per second.
	/// </summary>
	protected float																m_fMoveSpeed = 1000.0f;
	/// <summary>
	/// How fast the subclasses grow the parent's scale, per second.
	/// </summary>
	protected float																m_fScaleSpeed = 2.0f;
	protected Vector2															m_Vec2MovePos = Vector2.zero;

	private float																m_fSweepSpeed = 500.0f;
	/// <summary>
	/// Parent scale that a finished Move leaves.
	/// </summary>
	protected float																m_fMaxScale = 0.7f;

	#endregion

}
