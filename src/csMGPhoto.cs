/*
 * Runs a photo-reveal mini-game panel. Reset loads the cover atlas from an asset bundle,
 * randomizes six item icons around a circle, points an arrow at the one holding the tie reward,
 * and stacks two mask sprites over the photo. Each Open call fades the top mask out over several
 * frames, then moves the next mask up, so the photo is uncovered stage by stage. On the fifth open
 * both masks are hidden and the reward icon replaces the arrow. Reset must run before Open,
 * because it looks up the child transforms and loads the atlas; IsOpening lets callers wait for
 * the current fade before opening again.
 */
using UnityEngine;
using System.Collections;

public class csMGPhoto : MonoBehaviour
{
	/// <summary>
	/// Number of opens that fully uncovers the photo; the open that reaches this count takes the
	/// reveal branch in Co_Open.
	/// </summary>
	private readonly int m_nMaxOpenCnt = 5;
	/// <summary>
	/// True from Open until Co_Open ends, including the reveal waits; read through IsOpening.
	/// </summary>
	private bool	m_bOpening;
	/// <summary>
	/// Opens done since the last Reset; it also picks the mask sprite suffix, Mask00 to Mask04.
	/// </summary>
	private int		m_nOpenCnt;
	private Transform	m_OriPhoto;
	private Transform	m_OriPhoto_Clear;
	private Transform	m_PhotoCover;
	private Transform	m_PhotoCover_Text;
	private Transform	m_PhotoCover_Next;


	/// <summary>
	/// Loaded in Reset and released in UnLoadAssetBundle; the cover atlas is loaded from this
	/// bundle.
	/// </summary>
	private AssetBundle 	m_ab_dealer;
	private UIAtlas			m_atl_cover;

	public bool IsOpening { get{ return m_bOpening; } }


	// AssetBundle UnLoad
	void OnDestroy()
	{
		UnLoadAssetBundle();
		Debug.Log( "UnLoadAssetBundle - csDealer" );
	}
	
	// AssetBundle UnLoad
	private void UnLoadAssetBundle()
	{
		System.GC.Collect();
		if( m_ab_dealer )
		{
			// Unload(true) also drops the objects already loaded from the bundle, so the atlas
			// reference is cleared along with it.
			m_ab_dealer.Unload( true );
			m_ab_dealer = null;
		}
		if( m_atl_cover )
		{
			m_atl_cover = null;
		}
	}

	public void	Reset()
	{
		// The child lookups run only once; later Resets reuse the cached transforms and redo only
		// the randomized setup.
		if( m_OriPhoto == null )
		{
			m_OriPhoto = transform.FindChild( "ori_photo" );
			m_OriPhoto_Clear = m_OriPhoto.FindChild( "clear" );
		}
		if( m_PhotoCover == null )
		{
			m_PhotoCover = transform.FindChild( "photo_cover" );
		}
		if( m_PhotoCover_Text == null )
		{
			m_PhotoCover_Text = m_PhotoCover.GetChild( 0 );
		}
		if( m_PhotoCover_Next == null )
		{
			m_PhotoCover_Next = transform.FindChild( "photo_cover_next" );
		}

		// 원본 사진 Atlas 파일 가져오기
		m_ab_dealer = csUpdateInfo.GetAssetBundle( csFlagDef.GetBundleName_SelDealerIDX(), PATCHINFO_KIND.INGAME );
		// Both masks take their sprites from this atlas, so it has to be loaded before they are
		// set further down.
		m_atl_cover = (UIAtlas)m_ab_dealer.Load( csFlagDef.GetSpName_Gallery_Cover_IDX(), typeof(UIAtlas) );

		m_OriPhoto_Clear.gameObject.SetActive( false );
		m_PhotoCover.GetComponent<UISprite>().enabled = true;
		m_PhotoCover_Text.GetComponent<UILabel>().enabled = true;
		m_PhotoCover_Next.GetComponent<UISprite>().enabled = true;

		// Clear 영역 Reset
		Transform	ChildItemsIco = m_OriPhoto.FindChild( "items_ico" );
		// Random.Range with ints excludes the upper bound, so this slot is 1 to 6 and each icon
		// index below is 1 to 8.
		int			idxItemPos = Random.Range( 1, 7 );	// 1 ~ 6
		for( int i = 1 ; i <= 6 ; i++ )
		{
			Transform	ChildIco = ChildItemsIco.FindChild( "ico_" + i );
			
			int			nClearItemIdx = Random.Range( 1, 9 );
			// The slot the arrow points at always shows the tie reward item; the other five show
			// random icons.
			if( idxItemPos == i )	nClearItemIdx = csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX;
			
			string		StrSprName = "mg_icon0" + nClearItemIdx;
			// Indices 6, 7 and 8 share the mg_icon06 base plus a room suffix and a 1 to 3 tail,
			// e.g. 7 in a MIDDLE room gives mg_icon06_midd2; any other room adds no suffix, and
			// indices 1 to 5 give mg_icon01 to mg_icon05.
			if( nClearItemIdx == 6 )
			{
				StrSprName = "mg_icon06";
				switch( csInGameManager.BACCARAT_ROOM )
				{
				case csFlagDef.en_BACCARATROOM.MINI		: StrSprName += "_mini";	break;
				case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSprName += "_midd";	break;
				case csFlagDef.en_BACCARATROOM.LARGE	: StrSprName += "_larg";	break;
				}
				StrSprName += "1";
			}
			else if( nClearItemIdx == 7 )
			{
				StrSprName = "mg_icon06";
				switch( csInGameManager.BACCARAT_ROOM )
				{
				case csFlagDef.en_BACCARATROOM.MINI		: StrSprName += "_mini";	break;
				case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSprName += "_midd";	break;
				case csFlagDef.en_BACCARATROOM.LARGE	: StrSprName += "_larg";	break;
				}
				StrSprName += "2";
			}
			else if( nClearItemIdx == 8 )
			{
				StrSprName = "mg_icon06";
				switch( csInGameManager.BACCARAT_ROOM )
				{
				case csFlagDef.en_BACCARATROOM.MINI		: StrSprName += "_mini";	break;
				case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSprName += "_midd";	break;
				case csFlagDef.en_BACCARATROOM.LARGE	: StrSprName += "_larg";	break;
				}
				StrSprName += "3";
			}
			
			ChildIco.GetComponent<UISprite>().spriteName = StrSprName;
			ChildIco.GetComponent<UISprite>().MakePixelPerfect();
		}
		
		Transform	ChildArrow = m_OriPhoto.FindChild( "circle_arrow" ).FindChild("arrow");
		ChildArrow.gameObject.SetActive( true );
			// Slots sit 60 degrees apart, from -150 for slot 1 to 150 for slot 6.
			switch( idxItemPos )
			{
			case 1	: ChildArrow.localEulerAngles = new Vector3( 0.0f, 0.0f, -150.0f );	break;
			case 2	: ChildArrow.localEulerAngles = new Vector3( 0.0f, 0.0f, -90.0f ); 	break;
			case 3	: ChildArrow.localEulerAngles = new Vector3( 0.0f, 0.0f, -30.0f ); 	break;
			case 4	: ChildArrow.localEulerAngles = new Vector3( 0.0f, 0.0f, 30.0f ); 	break;
			case 5	: ChildArrow.localEulerAngles = new Vector3( 0.0f, 0.0f, 90.0f ); 	break;
			case 6	: ChildArrow.eulerAngles = new Vector3( 0.0f, 0.0f, 150.0f ); 		break;
			}
		// The reward panel stays hidden until the last open in Co_Open.
		m_OriPhoto.FindChild("circle_arrow").FindChild("gain_info").gameObject.SetActive( false );

		// The cover starts on Mask00 with Mask01 under it; each open fades the cover to expose the
		// layer below.
		m_PhotoCover.GetComponent<UISprite>().atlas = m_atl_cover;
		m_PhotoCover.GetComponent<UISprite>().spriteName = csFlagDef.GetSpName_Ori_Photo() + "_Mask00";
		m_PhotoCover.GetComponent<UISprite>().alpha = 1.0f;

		m_PhotoCover_Next.GetComponent<UISprite>().atlas = m_atl_cover;
		m_PhotoCover_Next.GetComponent<UISprite>().spriteName = csFlagDef.GetSpName_Ori_Photo() + "_Mask01";
		m_PhotoCover_Next.GetComponent<UISprite>().alpha = 1.0f;

		m_PhotoCover_Text.GetComponent<UILabel>().alpha = 1.0f;

		m_bOpening = false;
		m_nOpenCnt = 0;
	}

	public void	Open()
	{
		// The count goes up before the coroutine starts, so Co_Open sees the number of this open.
		m_nOpenCnt++;
		m_bOpening = true;
		StartCoroutine( Co_Open() );
	}
	
	private IEnumerator Co_Open()
	{
		// Fades in steps of 3 out of 255, one step per frame, so a normal open takes 85 frames; at
		// the maximum count it starts at 3 and reaches zero in one step. Both start values are
		// whole multiples of 3, so the exact zero test below is met.
		float			fAlpha_Val = (m_nOpenCnt < m_nMaxOpenCnt) ? 255.0f : 3.0f;
		
		while( true )
		{
			fAlpha_Val -= 3.0f;
			m_PhotoCover.GetComponent<UISprite>().alpha = fAlpha_Val / 255.0f;
			if( fAlpha_Val == 0.0f )
			{
				break;
			}
			yield return null;
		}
		
		// Last open: hide both masks, restore their alpha for the next Reset, and after a 1.5
		// second pause swap the arrow for the reward panel.
		if( m_nOpenCnt == m_nMaxOpenCnt )
		{
			m_PhotoCover.GetComponent<UISprite>().enabled = false;
			m_PhotoCover_Next.GetComponent<UISprite>().enabled = false;
			m_PhotoCover.GetComponent<UISprite>().alpha = 1.0f;
			m_PhotoCover_Next.GetComponent<UISprite>().alpha = 1.0f;
			m_PhotoCover_Text.GetComponent<UILabel>().alpha = 0.0f;

			yield return new WaitForSeconds( 1.5f );
			Transform		ChildCircleArrow = m_OriPhoto.FindChild( "circle_arrow" );
			ChildCircleArrow.FindChild( "arrow" ).gameObject.SetActive( false );
			ChildCircleArrow.FindChild( "gain_info" ).gameObject.SetActive( true );
			
			UISprite		mComSp = ChildCircleArrow.FindChild( "gain_info" ).FindChild( "ico_gain" ).GetComponent<UISprite>();
			// Same naming rule as the icons built in Reset, applied here to the tie reward item.
			string			StrSpName = "mg_icon0" + csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX;
			if( csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX == 6 )
			{
				StrSpName = "mg_icon06";
				switch( csInGameManager.BACCARAT_ROOM )
				{
				case csFlagDef.en_BACCARATROOM.MINI		: StrSpName += "_mini";	break;
				case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSpName += "_midd";	break;
				case csFlagDef.en_BACCARATROOM.LARGE	: StrSpName += "_larg";	break;
				}
				StrSpName += "1";
			}
			else if( csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX == 7 )
			{
				StrSpName = "mg_icon06";
				switch( csInGameManager.BACCARAT_ROOM )
				{
				case csFlagDef.en_BACCARATROOM.MINI		: StrSpName += "_mini";	break;
				case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSpName += "_midd";	break;
				case csFlagDef.en_BACCARATROOM.LARGE	: StrSpName += "_larg";	break;
				}
				StrSpName += "2";
			}
			else if( csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX == 8 )
			{
				StrSpName = "mg_icon06";
				switch( csInGameManager.BACCARAT_ROOM )
				{
				case csFlagDef.en_BACCARATROOM.MINI		: StrSpName += "_mini";	break;
				case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSpName += "_midd";	break;
				case csFlagDef.en_BACCARATROOM.LARGE	: StrSpName += "_larg";	break;
				}
				StrSpName += "3";
			}
			mComSp.spriteName = StrSpName;
			mComSp.MakePixelPerfect();

			yield return new WaitForSeconds( 0.2f );
		}
		else
		{
			// The cover takes the sprite that was just revealed underneath. For example, after
			// open 2 the cover shows Mask02 and the next layer moves to Mask03; after open 4 the
			// cover is hidden instead.
			m_PhotoCover.GetComponent<UISprite>().spriteName = csFlagDef.GetSpName_Ori_Photo() + "_Mask0" + m_nOpenCnt;
			if( m_nOpenCnt == 4 )
			{
				m_PhotoCover.GetComponent<UISprite>().enabled = false;
			}
			else
			{
				int		nOpenCnt_Next = m_nOpenCnt + 1;
				m_PhotoCover_Next.GetComponent<UISprite>().spriteName = csFlagDef.GetSpName_Ori_Photo() + "_Mask0" + nOpenCnt_Next;
			}
			m_PhotoCover.GetComponent<UISprite>().alpha = 1.0f;
			m_PhotoCover_Next.GetComponent<UISprite>().alpha = 1.0f;
			m_PhotoCover_Text.GetComponent<UILabel>().alpha = 0.0f;
		}

		// Cleared only after the whole sequence, so IsOpening covers the reveal pauses too.
		m_bOpening = false;
		yield return null;
	}
	
	public void ShowClearText()
	{
		StartCoroutine( Co_ShowClearText() );
	}
	
	private IEnumerator Co_ShowClearText()
	{
		// Shrinks the clear badge from 2.5 to 1 by 0.1 per step with 0.01 second waits, about 15
		// steps, then clamps it to exactly 1.
		m_OriPhoto_Clear.gameObject.SetActive( true );
		m_OriPhoto_Clear.localScale = new Vector3( 2.5f, 2.5f, 2.5f );

		while( true )
		{
			m_OriPhoto_Clear.localScale += new Vector3( -0.1f, -0.1f, -0.1f );
			if( m_OriPhoto_Clear.localScale.x <= 1.0f )
			{
				m_OriPhoto_Clear.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
				break;
			}
				
			yield return new WaitForSeconds( 0.01f );
		}
	}
}
