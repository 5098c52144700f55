/*
 * Drives the dealer-select background movie through the VideoManager's MediaPlayerCtrl. Start
 * loads the current dealer's looping idle clip. Update then compares the selected dealer and the
 * change manager's movie index with cached copies. On a mismatch it restarts Co_MoviePlay, which
 * plays the dealer's select clip once and then returns to the looping idle clip. m_enStep records
 * which phase is running, and while the select clip plays a change is held back until that phase
 * ends.
 */
using UnityEngine;
using System.Collections;

public class csSelectDealerPhoto : MonoBehaviour 
{
	/// <summary>
	/// NONE before the first select clip, SELECT while it plays, IDLE once the idle loop has been
	/// started again.
	/// </summary>
	enum en_SEL_DEALER_MOVIE_STEP
	{
		NONE = 0,
		SELECT,
		IDLE,
	}
	
	en_SEL_DEALER_MOVIE_STEP	m_enStep = en_SEL_DEALER_MOVIE_STEP.NONE;
	
	csDealerChangeManager		m_ComDealerChangeMng = null;
	csSoundEffectMng			m_ComSEM = null;
	
	GameObject m_VideoMng = null;
	
	/// <summary>
	/// Cached copies compared against csMyInvenData and csDealerChangeManager each frame to detect
	/// a new selection.
	/// </summary>
	int							m_nSelDealerIDX = 0;
	int							m_nSelNowIDX = 0;
	
	MediaPlayerCtrl m_ComCtrl = null;
	
	bool	m_bInit = false;
	
	GameObject m_ObjSND_React = null;
	
	void Start ()
	{
		m_VideoMng = GameObject.Find("VideoManager");
		
		GameObject Cam_Default = GameObject.Find("Cam_Default");
           
        Transform obj = GameObject.Find("Cam_Movie").transform;
        obj.GetComponent<Camera>().orthographicSize = Cam_Default.GetComponent<Camera>().orthographicSize;
		
		m_ComDealerChangeMng = FindObjectOfType<csDealerChangeManager>();
		
		
		m_ComCtrl =	m_VideoMng.GetComponent<MediaPlayerCtrl>();

		if( FindObjectOfType<csSoundEffectMng>() != null )
		{
			m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();
		}
		
		m_nSelDealerIDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
		// The movie index starts from the dealer index and afterwards follows the change manager's
		// MOVIE_SEL_IDX.
		m_nSelNowIDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
		
		Video_Play(true, false);


		
		// Update does nothing until this is set, so it never runs against references Start has not
		// yet filled.
		this.m_bInit = true;
	}

	void PlaySound()
	{
		// The previous reaction sound is removed first so at most one plays; this happens even
		// when effect sound is switched off.
		if(m_ObjSND_React != null)	GameObject.DestroyImmediate(m_ObjSND_React);
		
		
		
		if(csOption.EFFECT_SOUND == false)
			return;
		
		if(m_ComSEM == null && FindObjectOfType<csSoundEffectMng>() != null)
		{
			m_ComSEM	= FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();
		}
		
		if(m_ComSEM != null)
		{
			string strSNDName = GetSNDNameReact();
			m_ObjSND_React = m_ComSEM.PlaySound(strSNDName, csFlagDef.en_SOUND_KIND.EFFECT);
		}
	}
	/// <summary>
	/// Indices 1 to 6 map to the letters a to f; any other index returns an empty name.
	/// </summary>
	public string	GetSNDNameReact()
	{
		string strVoice = string.Empty;
	
		switch(m_nSelNowIDX)
		{
		case 1:	strVoice = "EFF_dealer_sel_a";	break;
		case 2:	strVoice = "EFF_dealer_sel_b";	break;
		case 3:	strVoice = "EFF_dealer_sel_c";	break;
		case 4:	strVoice = "EFF_dealer_sel_d";	break;
		case 5:	strVoice = "EFF_dealer_sel_e";	break;
		case 6:	strVoice = "EFF_dealer_sel_f";	break;
		}
	
		return strVoice;
	}
	/// <summary>
	/// Runs the select clip once without looping, then restarts the idle clip looping, and only
	/// then marks the step IDLE.
	/// </summary>
	IEnumerator Co_MoviePlay()
	{	
		m_enStep = en_SEL_DEALER_MOVIE_STEP.SELECT;
		
		Video_Play(false, true);
		
        while(m_ComCtrl.m_bFirst == false)   yield return null;
		while(m_ComCtrl.CUR_STATE == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)	yield return null;
		
		// The wait for PLAYING is capped at three 0.1 second waits, about 0.3 seconds, so a clip
		// that never reports PLAYING cannot stall the coroutine.
		int nTryCnt = 0;
		
		while(m_ComCtrl.CUR_STATE != MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
		{
			yield return new WaitForSeconds(0.1f);
			nTryCnt++;
			if(nTryCnt == 3)
			{
				break;
			}
		}
	
		// Waiting out PLAYING lets the non-looping select clip finish before the idle clip is
		// loaded.
		while(m_ComCtrl.CUR_STATE == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
		{
			yield return null;
		}
	
		
		
		Video_Play(true, false);
		
		while(m_ComCtrl.CUR_STATE == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)	yield return null;
		
		nTryCnt = 0;
		
		while(m_ComCtrl.CUR_STATE != MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
		{
			yield return new WaitForSeconds(0.1f);
			nTryCnt++;
			if(nTryCnt == 3)
			{
				break;
			}
		}

		
		m_enStep = en_SEL_DEALER_MOVIE_STEP.IDLE;
	}
	
	
	/// <summary>
	/// A playing clip is stopped before Load; bLoop chooses looping and bSel chooses the select
	/// clip over the idle clip.
	/// </summary>
	void Video_Play(bool bLoop, bool bSel)
	{
		if(m_ComCtrl.CUR_STATE == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
		{
			m_ComCtrl.Stop();
		}
		
		m_ComCtrl.m_bAutoPlay = true;
	
		m_ComCtrl.m_bLoop = bLoop;
		m_ComCtrl.m_TargetMaterial = m_VideoMng;

        m_ComCtrl.Load("file://" + Application.persistentDataPath + "/" + GetString_MovieName(bSel));
				
		// Cleared after every load so Co_MoviePlay can wait until the controller sets m_bFirst
		// again for the new clip.
		m_ComCtrl.m_bFirst = false;
	}

	/// <summary>
	/// With index 4, true gives "ingame_mv_d_sel.mp4" and false gives "ingame_mv_d_seliddle.mp4";
	/// an index outside 1 to 6 gives an empty name.
	/// </summary>
	string	GetString_MovieName(bool bSelect)
	{
		string strMovieName = string.Empty;
		
		if(bSelect)
		{
			switch(m_nSelNowIDX)
			{
			case 1:	strMovieName = "ingame_mv_a_sel.mp4";		break;
			case 2:	strMovieName = "ingame_mv_b_sel.mp4";		break;
			case 3:	strMovieName = "ingame_mv_c_sel.mp4";		break;
			case 4:	strMovieName = "ingame_mv_d_sel.mp4";		break;
			case 5:	strMovieName = "ingame_mv_e_sel.mp4";		break;
			case 6:	strMovieName = "ingame_mv_f_sel.mp4";		break;
			}
		}
		else
		{
			switch(m_nSelNowIDX)
			{
			case 1:	strMovieName = "ingame_mv_a_seliddle.mp4";	break;
			case 2:	strMovieName = "ingame_mv_b_seliddle.mp4";	break;
			case 3:	strMovieName = "ingame_mv_c_seliddle.mp4";	break;
			case 4:	strMovieName = "ingame_mv_d_seliddle.mp4";	break;
			case 5:	strMovieName = "ingame_mv_e_seliddle.mp4";	break;
			case 6:	strMovieName = "ingame_mv_f_seliddle.mp4";	break;
			}
		}
		return strMovieName;
	}
	
	void Update ()
	{
		if(!this.m_bInit)	return;
			
		// A change in either the dealer index or the movie index counts as a new selection.
		if(csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX != this.m_nSelDealerIDX || m_ComDealerChangeMng.MOVIE_SEL_IDX != m_nSelNowIDX)
		{			
			if(m_ComCtrl.CUR_STATE == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
			{
				// During SELECT nothing is updated, so the cached values still differ and the
				// change is picked up on a later frame once the select clip stops playing.
				if(m_enStep == en_SEL_DEALER_MOVIE_STEP.SELECT)
				{
					//----------------------//
					//	CHANGE SELECT DEALER SELECT
					//----------------------//
					//	NOTHING
				}
				else if(m_enStep == en_SEL_DEALER_MOVIE_STEP.IDLE)
				{
					//----------------------//
					//	CHANGE SELECT DEALER IDLE
					//----------------------//	
					
					m_nSelDealerIDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
					m_nSelNowIDX = m_ComDealerChangeMng.MOVIE_SEL_IDX;
					
					// Stopping first keeps a single Co_MoviePlay running, so two coroutines never
					// load clips into the same controller.
					StopAllCoroutines();
					StartCoroutine(Co_MoviePlay());
				}
				else if(m_enStep == en_SEL_DEALER_MOVIE_STEP.NONE)
				{
					//----------------------//
					//	CHANGE SELECT DEALER NONE
					//----------------------//	
					
					m_nSelDealerIDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
					m_nSelNowIDX = m_ComDealerChangeMng.MOVIE_SEL_IDX;
					
					StopAllCoroutines();
					StartCoroutine(Co_MoviePlay());
				}
			}
			else
			{
				//----------------------//
				//	CHNAGE SELECT DEALER OTHER
				//----------------------//
				
				m_nSelDealerIDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
				m_nSelNowIDX = m_ComDealerChangeMng.MOVIE_SEL_IDX;
	
				StopAllCoroutines();
				StartCoroutine(Co_MoviePlay());
			}
		}
	}
}
