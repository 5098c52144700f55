/*
 * Loads the effect and dealer voice sound packs and spawns sound objects from a prefab. Awake
 * loads the prefab and starts an effect-only load; the voice pack arrives later through
 * LoadAssetBundle with MENT or ALL. Each PlaySound overload checks the option and the packs,
 * spawns the prefab, and passes it the clip and settings. The csSoundEffect on the spawned object
 * then plays the sound and removes itself.
 */
using UnityEngine;
using System.Collections;

public class csSoundEffectMng : MonoBehaviour
{
    AssetBundle m_ab_snd_effect;
    AssetBundle m_ab_snd_ment;
    /// <summary>
    /// Shared by every load request, so a second LoadAssetBundle call resets it to false until that
    /// load ends.
    /// </summary>
    bool m_bAB_Loaded = false;

    /// <summary>
    /// Loaded from Resources; PlaySound reads csSoundEffect from each clone without a null check,
    /// so the prefab must carry it.
    /// </summary>
    Object m_pfSNDEff = null;

    public enum SOUND_LOAD_KIND
    {
        ALL,
        EFFECT,
        MENT,
    }


    #region PROPERTY
    public bool IS_AB_LOADED
    {
        get { return m_bAB_Loaded; }
    }
    #endregion

    
    #region UNITY_FUNCTION
    
    void Awake()
    {
        m_pfSNDEff = Resources.Load("Sounds/Prefabs/pf_SE");
        
        LoadAssetBundle(SOUND_LOAD_KIND.EFFECT);

        // 파괴되면 안됨
        DontDestroyOnLoad(gameObject);
    }
    #endregion

    IEnumerator Co_LoadAssetBundle(SOUND_LOAD_KIND kind)
    {
        m_bAB_Loaded = false;

        switch (kind)
        {
            case SOUND_LOAD_KIND.ALL:
                {
                    csABLoadManager.Instance().Add("snd_effect", PATCHINFO_KIND.INGAME);
                    // The voice pack name comes from the current DEALER_MENT option, so changing
                    // the option between load and unload makes the unload target a different name.
                    csABLoadManager.Instance().Add(csFlagDef.GetName_SND_MENT((int)csOption.DEALER_MENT), PATCHINFO_KIND.INGAME);
                }
                break;
            case SOUND_LOAD_KIND.EFFECT:
                {
                    csABLoadManager.Instance().Add("snd_effect", PATCHINFO_KIND.INGAME);
                }
                break;
            case SOUND_LOAD_KIND.MENT:
                {
                    csABLoadManager.Instance().Add(csFlagDef.GetName_SND_MENT((int)csOption.DEALER_MENT), PATCHINFO_KIND.INGAME);
                }
                break;
        }
        
        // Loads whatever was queued with Add; this coroutine then polls IsLoaded once per frame.
        csABLoadManager.Instance().Load();

        while (true)
        {
            if (csABLoadManager.Instance().IsLoaded == true)
                break;

            yield return null;
        }

        // Only the packs named by kind are fetched, so a MENT load leaves m_ab_snd_effect
        // unchanged.
        switch (kind)
        {
            case SOUND_LOAD_KIND.ALL:
                {
                    m_ab_snd_effect = csUpdateInfo.GetAssetBundle("snd_effect", PATCHINFO_KIND.INGAME);
                    m_ab_snd_ment = csUpdateInfo.GetAssetBundle(csFlagDef.GetName_SND_MENT((int)csOption.DEALER_MENT), PATCHINFO_KIND.INGAME);
                }
                break;
            case SOUND_LOAD_KIND.EFFECT:
                {
                    m_ab_snd_effect = csUpdateInfo.GetAssetBundle("snd_effect", PATCHINFO_KIND.INGAME);                    
                }
                break;
            case SOUND_LOAD_KIND.MENT:
                {
                    m_ab_snd_ment = csUpdateInfo.GetAssetBundle(csFlagDef.GetName_SND_MENT((int)csOption.DEALER_MENT), PATCHINFO_KIND.INGAME);                    
                }
                break;
        }

        m_bAB_Loaded = true;
    }

    public void LoadAssetBundle(SOUND_LOAD_KIND kind)
    {
        StartCoroutine(Co_LoadAssetBundle(kind));
    }

    /// <summary>
    /// Only the shared loader is told to unload; m_ab_snd_effect and m_ab_snd_ment keep their
    /// references.
    /// </summary>
    public void UnLoadAssetBundle(SOUND_LOAD_KIND kind)
    {
        switch (kind)
        {
            case SOUND_LOAD_KIND.ALL: 
                {
                    csABLoadManager.Instance().UnLoadAll_SND("snd_effect");
                    csABLoadManager.Instance().UnLoadAll_SND(csFlagDef.GetName_SND_MENT((int)csOption.DEALER_MENT));
                }
                break;
            case SOUND_LOAD_KIND.EFFECT:
                {
                    csABLoadManager.Instance().UnLoadAll_SND("snd_effect");                    
                }
                break;
            case SOUND_LOAD_KIND.MENT:
                {
                    csABLoadManager.Instance().UnLoadAll_SND(csFlagDef.GetName_SND_MENT((int)csOption.DEALER_MENT));
                }
                break;
        }
    }

    #region SOUND_PLAY


    /// <summary>
    /// Returns null when effect sound is off or a needed pack is absent. A kind other than EFFECT
    /// reads from the voice pack, so it needs both packs set.
    /// </summary>
    public GameObject PlaySound(string name, csFlagDef.en_SOUND_KIND kind)
    {
        if (csOption.EFFECT_SOUND == false)
            return null;

        // Nothing is spawned before its pack has loaded; a voice sound also needs the voice pack.
        if (m_ab_snd_effect == null || (kind != csFlagDef.en_SOUND_KIND.EFFECT && m_ab_snd_ment == null))
            return null;

        GameObject go = (GameObject)Instantiate(m_pfSNDEff, Vector3.zero, Quaternion.identity);
        // Load gives null for a name the pack lacks, and csSoundEffect then destroys the object in
        // its Start, so the returned object may be gone a frame later.
        go.GetComponent<csSoundEffect>().AUDIO_CLIP = (kind == csFlagDef.en_SOUND_KIND.EFFECT) ? m_ab_snd_effect.Load(name) as AudioClip : m_ab_snd_ment.Load(name) as AudioClip;
        go.GetComponent<csSoundEffect>().SND_NAME = name;
        go.GetComponent<csSoundEffect>().SND_KIND = kind;
        go.name = name;

        return go;
    }

    /// <summary>
    /// Same as the first overload, but also records the dealer index on the spawned object.
    /// </summary>
    public GameObject PlaySound(string name, csFlagDef.en_SOUND_KIND kind, int nDealerSelIDX )
    {
        if (csOption.EFFECT_SOUND == false)
            return null;

        if (m_ab_snd_effect == null || (kind != csFlagDef.en_SOUND_KIND.EFFECT && m_ab_snd_ment == null))
            return null;

        GameObject go  = (GameObject)Instantiate(m_pfSNDEff, Vector3.zero, Quaternion.identity);
        go.GetComponent<csSoundEffect>().AUDIO_CLIP = (kind == csFlagDef.en_SOUND_KIND.EFFECT) ? m_ab_snd_effect.Load(name) as AudioClip : m_ab_snd_ment.Load(name) as AudioClip;
        go.GetComponent<csSoundEffect>().SND_NAME = name;
        go.GetComponent<csSoundEffect>().SND_KIND = kind;
        go.GetComponent<csSoundEffect>().SEL_IDX_DEALER = nDealerSelIDX;
        go.name = name;

        return go;
    }

    /// <summary>
    /// LOOP is set before Start runs, so true keeps the sound looping and the object alive until
    /// the caller destroys it. This overload leaves the clone's default name.
    /// </summary>
    public GameObject PlaySound(string name, csFlagDef.en_SOUND_KIND kind, bool bLoop)
    {
        if (csOption.EFFECT_SOUND == false)
            return null;

        if (m_ab_snd_effect == null || (kind != csFlagDef.en_SOUND_KIND.EFFECT && m_ab_snd_ment == null))
            return null;

        GameObject go = (GameObject)Instantiate(m_pfSNDEff, Vector3.zero, Quaternion.identity);
        go.GetComponent<csSoundEffect>().AUDIO_CLIP = (kind == csFlagDef.en_SOUND_KIND.EFFECT) ? m_ab_snd_effect.Load(name) as AudioClip : m_ab_snd_ment.Load(name) as AudioClip;
        go.GetComponent<csSoundEffect>().SND_NAME = name;
        go.GetComponent<csSoundEffect>().SND_KIND = kind;
        go.GetComponent<csSoundEffect>().LOOP = bLoop;

        return go;
    }
    #endregion
}
