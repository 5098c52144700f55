// Stand-in for MediaPlayerCtrl (the mobile movie-texture player): holds its settings and steps through the player states by frames, so a movie loads, plays and, unless looping, ends.
using UnityEngine;

/// <summary>
/// Load (or Start with m_strFileName set) makes the clip READY on the next Update, which also sets
/// m_bFirst; with m_bAutoPlay the following Update plays it. A clip plays for ClipFrames Updates,
/// then ends (END) or, with m_bLoop, goes on PLAYING. Nothing is decoded or drawn.
/// </summary>
public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED }

	const int ClipFrames = 30;

	public string m_strFileName = string.Empty;
	public GameObject m_TargetMaterial;
	public bool m_bAutoPlay = true;
	public bool m_bLoop;
	public bool m_bFirst;
	public MEDIAPLAYER_STATE CUR_STATE = MEDIAPLAYER_STATE.NOT_READY;
	bool mLoading;
	int mFrame;

	void Start()
	{
		if (!string.IsNullOrEmpty(m_strFileName) && CUR_STATE == MEDIAPLAYER_STATE.NOT_READY && !mLoading) Load(m_strFileName);
	}

	public void Load(string fileName)
	{
		PluginCalls.Add("MediaPlayerCtrl.Load(" + fileName + ")");
		m_strFileName = fileName;
		CUR_STATE = MEDIAPLAYER_STATE.NOT_READY;
		mLoading = true;
		mFrame = 0;
	}

	public void Play()
	{
		PluginCalls.Add("MediaPlayerCtrl.Play(" + m_strFileName + ")");
		if (mLoading || string.IsNullOrEmpty(m_strFileName)) return;
		if (CUR_STATE != MEDIAPLAYER_STATE.PAUSED) mFrame = 0;
		CUR_STATE = MEDIAPLAYER_STATE.PLAYING;
	}

	public void Pause()
	{
		PluginCalls.Add("MediaPlayerCtrl.Pause");
		if (CUR_STATE == MEDIAPLAYER_STATE.PLAYING) CUR_STATE = MEDIAPLAYER_STATE.PAUSED;
	}

	public void Stop()
	{
		PluginCalls.Add("MediaPlayerCtrl.Stop");
		if (CUR_STATE != MEDIAPLAYER_STATE.NOT_READY) CUR_STATE = MEDIAPLAYER_STATE.STOPPED;
		mFrame = 0;
	}

	void Update()
	{
		if (mLoading)
		{
			mLoading = false;
			CUR_STATE = MEDIAPLAYER_STATE.READY;
			m_bFirst = true;
			return;
		}
		if (CUR_STATE == MEDIAPLAYER_STATE.READY && m_bAutoPlay) Play();
		else if (CUR_STATE == MEDIAPLAYER_STATE.PLAYING && ++mFrame >= ClipFrames)
		{
			if (m_bLoop) mFrame = 0;
			else CUR_STATE = MEDIAPLAYER_STATE.END;
		}
	}
}
