/*
 * Static store of game options, shared by every scene object for the life of the process. The
 * csConfig_* handlers write to it, and the checkboxes and markers poll it each frame. Most values
 * have plain get/set properties. The two card-open types are read-only properties, set through
 * methods instead.
 */
using UnityEngine;

public class csOption
{
	/// <summary>
	/// Defaults: both sounds and the charm movie on; line tip, beginner guide and vibrate off;
	/// dealer comment TYPE1; own cards AUTO; other players' cards SLIDE.
	/// </summary>
	static bool	m_bBG_SoundOn 				= true;
	static bool	m_bEffect_SoundOn 			= true;
	static bool	m_bEffect_CharmMovieOn 		= true;
	static bool	m_bLineTip 					= false;
	static bool	m_bBeginGuide 				= false;
	static bool m_bVibrate					= false;
	static csFlagDef.en_OPT_DEALER_MENT		m_enDealerMent = csFlagDef.en_OPT_DEALER_MENT.TYPE1;
	static csFlagDef.en_OPT_CARD_OPEN		m_enCardOpenType_ME = csFlagDef.en_OPT_CARD_OPEN.AUTO;
	static csFlagDef.en_OPT_CARD_OPEN		m_enCardOpenType_OTHER = csFlagDef.en_OPT_CARD_OPEN.SLIDE;

	// BG Sound
	public static bool BG_SOUND
	{
		get{ return m_bBG_SoundOn;}
		set{ 
			m_bBG_SoundOn = value;			
		}
	}
	// Effect Sound
	public static bool EFFECT_SOUND
	{
		get{ return m_bEffect_SoundOn;}
		set{ 
			m_bEffect_SoundOn = value;			
		}
	}
	// Effect Charm_Movie On/Off
	public static bool EFFECT_CHARM_MOVIE
	{
		get{ return m_bEffect_CharmMovieOn;}
		set{ 
			m_bEffect_CharmMovieOn = value;			
		}
	}	

	// LineTip On/Off
	public static bool LINE_TIP
	{
		get{ return m_bLineTip;}
		set{ 
			m_bLineTip = value;			
		}
	}

	// Beginner On/Off
	public static bool BEGIN_GUIDE
	{
		get{ return m_bBeginGuide;}
		set{ 
			m_bBeginGuide = value;			
		}
	}

	// Vibrate
	public static bool VIBRATE
	{
		get{ return m_bVibrate;}
		set{ 
			m_bVibrate = value;			
		}
	}

	// DealerMent
	public static csFlagDef.en_OPT_DEALER_MENT DEALER_MENT
	{
		get{ return m_enDealerMent; }
		set {m_enDealerMent = value; }
	}
	
	// Open Card kind
	public static csFlagDef.en_OPT_CARD_OPEN CARD_OPEN_TYPE_ME
	{
		// Has no setter, so a change must go through SetCardOpenType_Me.
		get { return m_enCardOpenType_ME; }
	}
	public static csFlagDef.en_OPT_CARD_OPEN CARD_OPEN_TYPE_OTHER
	{
		get { return m_enCardOpenType_OTHER; }
	}

	/// <summary>
	/// Accepts any type, ANI_3D included.
	/// </summary>
	public static void SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN type)
	{
		m_enCardOpenType_ME = type;		
	}
	/// <summary>
	/// ANI_3D is stored as SLIDE, so CARD_OPEN_TYPE_OTHER only ever holds SLIDE or any other value
	/// passed in.
	/// </summary>
	public static void SetCardOpenType_Other(csFlagDef.en_OPT_CARD_OPEN type)
	{
		// 3D안함
		if(type == csFlagDef.en_OPT_CARD_OPEN.ANI_3D)
			m_enCardOpenType_OTHER = csFlagDef.en_OPT_CARD_OPEN.SLIDE;
		else
			m_enCardOpenType_OTHER = type;		
	}

	// LANGUAGE
	static csFlagDef.en_LANG_KIND m_enLangKind;
	public static csFlagDef.en_LANG_KIND LANGUAGE
	{
		get { return m_enLangKind; }
	}
}
