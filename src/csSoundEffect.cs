/*
 * Plays one sound on its own object and removes the object when a non-looping sound ends. The
 * spawner sets the clip, name, kind and loop flag before Start runs. Start adds an AudioSource if
 * one is missing, and destroys the object at once if the name is empty or no clip was given.
 * Co_Play retries playback each frame until the source reports playing; for a one-shot sound it
 * then waits for playback to stop.
 */
using UnityEngine;
using System.Collections;

public class csSoundEffect : MonoBehaviour
{
    csFlagDef.en_SOUND_KIND m_enKind;
    string m_SND_Name = string.Empty;
    bool m_bLoop = false;
    AudioClip m_AC;
    int m_nDealerSelIDX = -1;
    string m_SND_Full_Path = string.Empty;

    #region PROPERTY
    public string SND_NAME
    {
        set { m_SND_Name = value; }
    }

    public csFlagDef.en_SOUND_KIND SND_KIND
    {
        get { return m_enKind; }
        set { m_enKind = value; }
    }

    public bool LOOP
    {
        get { return m_bLoop; }
        set { m_bLoop = value; }
    }

    public AudioClip AUDIO_CLIP
    {
        set { m_AC = value; }
    }

    public int SEL_IDX_DEALER
    {
        get { return m_nDealerSelIDX; }
        set { m_nDealerSelIDX = value; }
    }
    #endregion

    protected void Start()
    {
        // 파괴되면 안됨
        DontDestroyOnLoad(gameObject);

        // 기본 오디오 컴포넌트 추가
        if (GetComponent<AudioSource>() == null)
            gameObject.AddComponent<AudioSource>();

        // GetSoundFullPath returns the name unchanged, so the length test below only checks that a
        // name was set.
        m_SND_Full_Path = GetSoundFullPath(m_SND_Name);

        // An empty name, or a name the pack does not have, removes the object at once without
        // playing.
        if (m_SND_Full_Path.Length > 0 && GetAudioClip(m_SND_Full_Path) != null)
        {
            audio.clip = GetAudioClip(m_SND_Full_Path);
            audio.clip.name = m_SND_Name;
            audio.loop = m_bLoop;

            StartCoroutine(Co_Play());
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    IEnumerator Co_Play()
    {
        if (Application.isLoadingLevel == true)
        {
            yield return null;
        }

        bool bPlay = false;

        // Retries Play once a frame until the source reports playing, waiting on decoding after
        // each attempt.
        while (true)
        {
            if (bPlay == false)
            {
                if (audio.isPlaying == true)
                {
                    audio.Stop();
                }
                audio.Play();

                while (true)
                {
                    if (audio.clip.isReadyToPlay == true)
                        break;

                    yield return null;
                }
                bPlay = true;
            }
            else
            {
                if (audio.isPlaying == false)
                {
                    audio.Play();

                    while (true)
                    {
                        if (audio.clip.isReadyToPlay == true)
                            break;

                        yield return null;
                    }
                }
            }

            if (audio.isPlaying == true)
                break;

            // 재생이 안 되면 다음 프레임에 다시 시도
            yield return null;
        }

        // A looping sound never reaches the destroy below, and its object, kept across scene
        // loads, stays until the caller removes it.
        if (m_bLoop == false)
        {
            while (true)
            {
                // The yield comes before the check, so the object is destroyed on the first frame
                // the source is found stopped.
                yield return null;

                if (audio.isPlaying == false)
                {
                    break;
                }
            }

            DestroyImmediate(gameObject);
        }
    }


    #region GET_SOUND
    string GetSoundFullPath( string name )
    {
        return name;
    }

    AudioClip GetAudioClip(string name)
    {
        // Ignores the name and returns whatever clip AUDIO_CLIP set; that clip is null when the
        // pack lacked the requested name.
        return m_AC; // 일단 AudioClip 가져옴
    }
    #endregion
}
