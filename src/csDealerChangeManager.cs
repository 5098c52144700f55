using UnityEngine;
using System.Collections;

/// <summary>
/// cs dealer change manager.
/// </summary>
public class csDealerChangeManager : MonoBehaviour
{
    private int m_nMovieSelIDX;

    public int MOVIE_SEL_IDX
    {
        set{ m_nMovieSelIDX = value;}
        get{ return m_nMovieSelIDX;}
    }

    // Use this for initialization
    void Start ()
    {
        // The preview selection starts on the dealer currently in use.
        MOVIE_SEL_IDX = csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
    }
	
    /// <summary>
    /// Scenes the change.
    /// </summary>
    /// <param name="StrSceneName">Str scene name.</param>
    public void SceneChange(string StrSceneName)
    {
        StartCoroutine(Co_SceneChange(StrSceneName));
    }

    /// <summary>
    /// 씬 체인ㅈ 코루틴
    /// </summary>
    /// <returns>The scene change.</returns>
    /// <param name="StrSceneName">Str scene name.</param>
    IEnumerator Co_SceneChange(string StrSceneName)
    {
        // The sound bundle is unloaded before the level change; the 0.1 s wait gives it a frame or
        // more before Application.LoadLevel.
        FindObjectOfType<csSoundEffectMng>().UnLoadAssetBundle(csSoundEffectMng.SOUND_LOAD_KIND.MENT);
        yield return new WaitForSeconds(0.1f);

        Application.LoadLevel(StrSceneName);
    }
}
