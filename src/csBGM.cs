/*
 * Plays looping background music picked from the loaded scene and the game state, using clips from
 * a sound pack it loads at start. Start fills the kind-to-file table, starts the pack load, and
 * then starts Co_BGMStart. Co_BGMStart waits for the pack and then, on each pass, picks a kind and
 * calls SoundPlay. SoundPlay swaps the clip when the kind changes and starts playback on a later
 * pass with the same kind, so a new track begins one pass after it is set. While music plays,
 * Update holds the volume at 0 or 1 to follow the option.
 */
using UnityEngine;
using System.Collections;

public class csBGM : MonoBehaviour
{
    /// <summary>
    /// Starts at the enum's zero value; SoundPlay loads a clip only when a requested kind differs
    /// from this field.
    /// </summary>
    csFlagDef.BGM_KIND m_enBGMKind;
    /// <summary>
    /// Set to false when a load begins and to true once the bundle reference is taken; Co_BGMStart
    /// picks no track while it is false.
    /// </summary>
    bool m_bAB_Loaded = false;
    AssetBundle m_ab_snd_bgm;
    /// <summary>
    /// Maps each BGM_KIND to its st_BGM_Info; LoadSoundInfo fills it and SoundPlay reads it by
    /// kind.
    /// </summary>
    Hashtable m_HtBGMInfo = new Hashtable();


    #region BGM_INFO
    /// <summary>
    /// Pairs a file name inside the music pack with the kind it plays for.
    /// </summary>
    public struct st_BGM_Info
    {
        public string m_FileName;
        public csFlagDef.BGM_KIND m_enKind;

        public st_BGM_Info(string filename, csFlagDef.BGM_KIND kind)
        {
            m_FileName = filename;
            m_enKind = kind;
        }
    }

    #endregion


    #region PROPERTY


    public bool IS_AB_LOADED
    {
        get { return m_bAB_Loaded; }
    }


    #endregion


    #region UNITY_FUNCTION

    void Start()
    {
        LoadSoundInfo();

        StartCoroutine(Co_BGMStart());

        // 파괴되면 안됨
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // IOS 에서 처음 진입시 볼륨 인식 못하는 문제 해결
        if (audio.isPlaying == true)
        {
            // Only an exact 0 is raised to 1 when music is on, so a volume such as 0.5 is left
            // alone; when music is off, any nonzero volume drops to 0.
            if (csOption.BG_SOUND == true)
            {
                if (audio.volume == 0)
                {
                    audio.volume = 1;
                }
            }
            else
            {
                if (audio.volume != 0)
                {
                    audio.volume = 0;
                }
            }
        }
    }
    #endregion

    IEnumerator Co_LoadAssetBundle()
    {
        // Cleared first so that Co_BGMStart stops picking tracks while a reload is in flight.
        m_bAB_Loaded = false;
        csABLoadManager.Instance().Add("snd_bgm", PATCHINFO_KIND.INGAME);
        csABLoadManager.Instance().Load();

        // Polls the shared loader once per frame with no timeout, so if IsLoaded never turns true,
        // the flag stays false and no music plays.
        while (true)
        {
            if (csABLoadManager.Instance().IsLoaded == true)
                break;

            yield return null;
        }

        // The bundle is looked up by name in csUpdateInfo; if it comes back null, GetAudioClip
        // returns null for every track.
        m_ab_snd_bgm = csUpdateInfo.GetAssetBundle("snd_bgm", PATCHINFO_KIND.INGAME);
        m_bAB_Loaded = true;
    }

    void UnLoadAssetBundle()
    {
        csABLoadManager.Instance().UnLoadAll_SND("snd_bgm");
    }

    void LoadSoundInfo()
    {
        // Hashtable.Add throws on a duplicate key, so the table is cleared first to let a second
        // call succeed.
        m_HtBGMInfo.Clear();

        // Co_BGMStart is started only after this method returns, so the table is full before any
        // lookup happens.
        StartCoroutine(Co_LoadAssetBundle());

        m_HtBGMInfo.Add(csFlagDef.BGM_KIND.LOBBY_LOADING, new st_BGM_Info("BGM_lobby", csFlagDef.BGM_KIND.LOBBY_LOADING));
        m_HtBGMInfo.Add(csFlagDef.BGM_KIND.INGAME, new st_BGM_Info("BGM_play", csFlagDef.BGM_KIND.INGAME));
        m_HtBGMInfo.Add(csFlagDef.BGM_KIND.CHARM_MOVIE, new st_BGM_Info("BGM_bonusclip", csFlagDef.BGM_KIND.CHARM_MOVIE));
        m_HtBGMInfo.Add(csFlagDef.BGM_KIND.FEVER_STAGE, new st_BGM_Info("BGM_fever", csFlagDef.BGM_KIND.FEVER_STAGE));
        m_HtBGMInfo.Add(csFlagDef.BGM_KIND.MINIGAME, new st_BGM_Info("BGM_minigame", csFlagDef.BGM_KIND.MINIGAME));
    }

    #region SOUND_PLAY
    IEnumerator Co_BGMStart()
    {
        while (true)
        {
            // Waits for the pack, so SoundPlay never records a kind with a null clip; the level
            // load wait below only pauses one frame and then falls through.
            while (m_bAB_Loaded == false)
            {
                yield return null;
            }

            if (Application.isLoadingLevel == true)
            {
                yield return null;
            }

            // The login and lobby scenes share one track; any other scene name matches no branch
            // and leaves the current music unchanged.
            if (Application.loadedLevelName == "Scene_Login" || Application.loadedLevelName == "Scene_Lobby")
            {
                SoundPlay(csFlagDef.BGM_KIND.LOBBY_LOADING);
                if (audio.clip != null)
                {
                    while (true)
                    {
                        if (audio.clip.isReadyToPlay == true)
                            break;

                        yield return null;
                    }
                }
            }
            else if (Application.loadedLevelName == "Scene_InGame")
            {
                // Fever takes priority. The minigame track needs both IS_PLAY_MINIGAME and
                // IS_BGM_MG; otherwise the normal game track is requested.
                if (csFeverGauge.FEVER_APPLY == true)
                {
                    SoundPlay(csFlagDef.BGM_KIND.FEVER_STAGE);
                }
                else
                {
                    if (csInGameManager.IS_PLAY_MINIGAME == true)
                    {
						if (csTieMiniGame.IS_BGM_MG == true)
						{	SoundPlay(csFlagDef.BGM_KIND.MINIGAME);		}
						else
						{	SoundPlay(csFlagDef.BGM_KIND.INGAME);		}	
					}
                    else
                    {
                        SoundPlay(csFlagDef.BGM_KIND.INGAME);
                    }
                }


                if (audio.clip != null)
                {
                    while (true)
                    {
                        if (audio.clip.isReadyToPlay == true)
                            break;

                        yield return null;
                    }
                }
            }

            // Ensures at least one yield per pass, since a scene matching no branch would
            // otherwise loop forever within one frame.
            yield return null;
        }
    }


	/// <summary>
	/// A new kind stops playback and assigns the clip without playing it; a repeat of the same kind
	/// plays the clip if it is stopped. For example, when FEVER_STAGE follows INGAME, the first
	/// pass loads the fever clip silently and the next FEVER_STAGE pass plays it.
	/// </summary>
	void SoundPlay( csFlagDef.BGM_KIND kind )
	{
		if( m_enBGMKind != kind )
		{
			if ( audio.isPlaying == true )
			{	audio.Stop();   }

			m_enBGMKind = kind;
			// A kind missing from the table yields null, and the unboxing cast then throws.
			audio.clip = GetAudioClip(((st_BGM_Info)m_HtBGMInfo[m_enBGMKind]).m_FileName);
			audio.loop = true;
		}
		else
		{
			if (audio.isPlaying == false)
			{
				audio.loop = true;
				audio.Play();
			}
		}
	}

    #endregion

    #region GET_SOUND

    /// <summary>
    /// Returns null before the pack is set; otherwise the as cast gives null for a missing asset or
    /// one that is not audio.
    /// </summary>
    AudioClip GetAudioClip(string name)
    {
        if (m_ab_snd_bgm == null)
            return null;

        return m_ab_snd_bgm.Load(name) as AudioClip;

    }

    #endregion

}
