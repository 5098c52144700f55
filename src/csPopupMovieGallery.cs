/*
 * Gallery popup that plays the selected dealer's movie in a loop. Init finds the movie camera and
 * hides it. ShowPopup opens the popup, sets the touch background alpha and starts playback.
 * Playback turns the camera on, copies the default camera's orthographic size, then swaps the
 * VideoManager's MediaPlayerCtrl for a new one pointed at a local file. The file name comes from
 * the dealer index and selection number held in csGalleryManager. Clicking a button whose name
 * contains bt_close hides the camera and closes the popup.
 */
using UnityEngine;

public class csPopupMovieGallery : csPopupBase 
{
	GameObject 	m_ObjCam_Movie = null;
	
	public override void Init()
	{
		base.Init();
		
		// The camera must be found while it is still active, since GameObject.Find does not return
		// inactive objects; the reference is kept so it can be switched on later.
		m_ObjCam_Movie = GameObject.Find("2_Cam_Movie");	
		
		m_ObjCam_Movie.SetActive(false);
	}
	
	public override void ShowPopup(GameObject objRcv)
	{
		base.ShowPopupEx(objRcv, false);
        
		GameObject.Find("touch_bg").GetComponent<UISprite>().alpha = 0.00039215686f;
		
		Video_Play();
	}
	

	public override void ClickButton(string btname)
	{
		// Any button name containing bt_close matches; other buttons are ignored.
		if(btname.Contains("bt_close"))
		{
			// The camera is hidden before closing so the movie is no longer drawn behind the
			// gallery.
			m_ObjCam_Movie.SetActive(false);
            
			ClosePopupEx(false);
		}
	}
	
	void Video_Play()
	{		
		m_ObjCam_Movie.SetActive(true);

        GameObject Cam_Default = GameObject.Find("Cam_Default");

        GameObject obj = GameObject.Find("2_Cam_Movie");
        // Matching the default camera's orthographic size makes the movie camera frame the same
        // area as the rest of the UI.
        obj.GetComponent<Camera>().orthographicSize = Cam_Default.GetComponent<Camera>().orthographicSize;
		GameObject VideoManager = GameObject.Find("VideoManager");
        
		if(VideoManager != null) 
		{	
			MediaPlayerCtrl	ComCtrl =	VideoManager.GetComponent<MediaPlayerCtrl>();
		
			if(ComCtrl != null) 
			{	
				// The old controller is removed at once so that AddComponent in the same frame
				// attaches a new one, which then starts from the settings below.
				GameObject.DestroyImmediate(ComCtrl);
								
				ComCtrl =	VideoManager.AddComponent<MediaPlayerCtrl>();
				ComCtrl.m_bAutoPlay = true;
			
				ComCtrl.m_bLoop = true;
				ComCtrl.m_TargetMaterial = VideoManager;
				ComCtrl.m_strFileName = "file://" + Application.persistentDataPath + "/" + GetString_MovieName();
			}
		}
	}
	
	/// <summary>
	/// Dealer index 1 to 4 picks the letter a to d, and selection 1 to 9 picks the outfit and clip
	/// number, in groups of three per outfit. For example dealer 2 and selection 5 give
	/// "ingame_mv_gal_b_racing_2.mp4".
	/// </summary>
	public static string GetString_MovieName()
	{
		int nDealerIDX = csGalleryManager.SELECT_DEALER_IDX;
		int nSelIDX = csGalleryManager.SELECT_DEALER_NUM;
		
		string strMovieName = string.Empty;
		
		// Any dealer or selection outside these ranges leaves the name empty, so the URL ends at
		// the folder.
		switch(nDealerIDX)
		{
		case 1:
			{
				switch(nSelIDX)
				{
				case 1:	strMovieName = "ingame_mv_gal_a_bikini_1.mp4";		break;
				case 2:	strMovieName = "ingame_mv_gal_a_bikini_2.mp4";	break;
				case 3:	strMovieName = "ingame_mv_gal_a_bikini_3.mp4";	break;
				case 4:	strMovieName = "ingame_mv_gal_a_racing_1.mp4";	break;
				case 5:	strMovieName = "ingame_mv_gal_a_racing_2.mp4";	break;
				case 6:	strMovieName = "ingame_mv_gal_a_racing_3.mp4";	break;
				case 7:	strMovieName = "ingame_mv_gal_a_training_1.mp4";	break;
				case 8:	strMovieName = "ingame_mv_gal_a_training_2.mp4";	break;
				case 9:	strMovieName = "ingame_mv_gal_a_training_3.mp4";	break;
				}
			}	
			break;
		case 2:
			{
				switch(nSelIDX)
				{
				case 1:	strMovieName = "ingame_mv_gal_b_bikini_1.mp4";		break;
				case 2:	strMovieName = "ingame_mv_gal_b_bikini_2.mp4";	break;
				case 3:	strMovieName = "ingame_mv_gal_b_bikini_3.mp4";	break;
				case 4:	strMovieName = "ingame_mv_gal_b_racing_1.mp4";	break;
				case 5:	strMovieName = "ingame_mv_gal_b_racing_2.mp4";	break;
				case 6:	strMovieName = "ingame_mv_gal_b_racing_3.mp4";	break;
				case 7:	strMovieName = "ingame_mv_gal_b_training_1.mp4";	break;
				case 8:	strMovieName = "ingame_mv_gal_b_training_2.mp4";	break;
				case 9:	strMovieName = "ingame_mv_gal_b_training_3.mp4";	break;
				}
			}				
			break;
		case 3:
			{
				switch(nSelIDX)
				{
				case 1:	strMovieName = "ingame_mv_gal_c_bikini_1.mp4";		break;
				case 2:	strMovieName = "ingame_mv_gal_c_bikini_2.mp4";	break;
				case 3:	strMovieName = "ingame_mv_gal_c_bikini_3.mp4";	break;
				case 4:	strMovieName = "ingame_mv_gal_c_racing_1.mp4";	break;
				case 5:	strMovieName = "ingame_mv_gal_c_racing_2.mp4";	break;
				case 6:	strMovieName = "ingame_mv_gal_c_racing_3.mp4";	break;
				case 7:	strMovieName = "ingame_mv_gal_c_training_1.mp4";	break;
				case 8:	strMovieName = "ingame_mv_gal_c_training_2.mp4";	break;
				case 9:	strMovieName = "ingame_mv_gal_c_training_3.mp4";	break;
				}
			}				
			break;
		case 4:
			{
				switch(nSelIDX)
				{
				case 1:	strMovieName = "ingame_mv_gal_d_bikini_1.mp4";		break;
				case 2:	strMovieName = "ingame_mv_gal_d_bikini_2.mp4";	break;
				case 3:	strMovieName = "ingame_mv_gal_d_bikini_3.mp4";	break;
				case 4:	strMovieName = "ingame_mv_gal_d_racing_1.mp4";	break;
				case 5:	strMovieName = "ingame_mv_gal_d_racing_2.mp4";	break;
				case 6:	strMovieName = "ingame_mv_gal_d_racing_3.mp4";	break;
				case 7:	strMovieName = "ingame_mv_gal_d_training_1.mp4";	break;
				case 8:	strMovieName = "ingame_mv_gal_d_training_2.mp4";	break;
				case 9:	strMovieName = "ingame_mv_gal_d_training_3.mp4";	break;
				}
			}				
			break;
		}
		
		return strMovieName;
	}
}
