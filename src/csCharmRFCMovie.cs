/*
 * Plays a looping movie by replacing the MediaPlayerCtrl on VideoManager with a new one set to
 * autoplay the given file. Before that, it gives Cam_Movie the same orthographic size as
 * Cam_Default.
 */
using UnityEngine;

public class csCharmRFCMovie : MonoBehaviour
{
    public void Video_Play(string filename)
    {
        GameObject ObjMainCam = GameObject.Find("Cam_Default");
        GameObject ObjCamMovie = GameObject.Find("Cam_Movie");
        ObjCamMovie.GetComponent<Camera>().orthographicSize = ObjMainCam.GetComponent<Camera>().orthographicSize;

        GameObject ObjVideoPlayer = GameObject.Find("VideoManager");
        if(ObjVideoPlayer != null)
        {
            MediaPlayerCtrl MPC = ObjVideoPlayer.GetComponent<MediaPlayerCtrl>();
            if(MPC != null)
            {
                // The old player is stopped and destroyed at once, so that only one
                // MediaPlayerCtrl is on the object when the new one is added.
                MPC.Stop();
                DestroyImmediate(MPC);
            }

            MPC = ObjVideoPlayer.AddComponent<MediaPlayerCtrl>();
            MPC.m_bAutoPlay = true;
            MPC.m_bLoop = true;
            MPC.m_TargetMaterial = ObjVideoPlayer;
            MPC.m_strFileName = filename;
        }
    }
}
