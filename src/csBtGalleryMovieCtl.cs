/*
 * Attached to gallery movie buttons, the GameObject's name (bt_play, bt_pause or bt_stop) decides
 * what the script does. Update keeps the play and pause buttons in opposite enabled states that
 * track whether the scene's MediaPlayerCtrl is playing. OnClick sends the matching command to that
 * player.
 */
using UnityEngine;

public class csBtGalleryMovieCtl : csButtonBase 
{
	MediaPlayerCtrl m_ComCtrl = null;
	
	void Start()
	{
		base.Start();
	
		m_ComCtrl = FindObjectOfType<MediaPlayerCtrl>();
	}
	
	void Update()
	{
		// The player may not exist yet, so the lookup is retried every frame and the frame is
		// skipped until it is found.
		if(m_ComCtrl == null)
		{
			m_ComCtrl = FindObjectOfType<MediaPlayerCtrl>();
		
			if(m_ComCtrl == null)	return;
		}
		
		
		// While playing, play is disabled and pause enabled; in any other state it is the reverse.
		// Buttons with other names are left untouched.
		if(m_ComCtrl.CUR_STATE == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
		{
			//Play And Pause
			if(this.gameObject.name == "bt_play")
			{
				if( (this.GetComponent<UIButton>().isEnabled) )
				{
 					this.GetComponent<UIButton>().isEnabled = false;
				}
			}
			else if(this.gameObject.name == "bt_pause")
			{
				if( (this.GetComponent<UIButton>().isEnabled) == false )
				{
					this.GetComponent<UIButton>().isEnabled = true; 
				}
			}
		}
		else
		{
			if(this.gameObject.name == "bt_play")
			{
				if( (this.GetComponent<UIButton>().isEnabled) == false )
				{
					this.GetComponent<UIButton>().isEnabled = true; 
				}
			}
			else if(this.gameObject.name == "bt_pause")
			{
				if( (this.GetComponent<UIButton>().isEnabled) )
				{
 					this.GetComponent<UIButton>().isEnabled = false;
				}
			}
		}
		
		
	}
	
	void OnClick()
	{
		base.OnClick();
		
		// Clicks can arrive before Update has found the player, so the lookup is repeated here.
		if(m_ComCtrl == null)
		{
			m_ComCtrl = FindObjectOfType<MediaPlayerCtrl>();
		}
		
		switch(this.gameObject.name)
		{
		case "bt_play":
			m_ComCtrl.Play();
			break;		
		case "bt_pause":
			m_ComCtrl.Pause();
			break;		
		case "bt_stop":
			{
				m_ComCtrl.Stop();					
				m_ComCtrl.Play();
				m_ComCtrl.Stop();
			}
			break;
		}
	}
}
