/*
 * Keeps a list of asset bundle names with their patch kind, loads from .unity3d files in the
 * persistent data folder any bundle that csUpdateInfo does not yet hold, and unloads bundles all
 * at once or in groups. Callers register entries with Add, then call Load and poll IsLoaded, which
 * turns true once the coroutine has gone over the whole list. The list is the shared state, while
 * csUpdateInfo holds the bundles themselves, keyed by name and kind. Each unload path that removes
 * a list entry also clears that entry's slot in csUpdateInfo.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Describes one bundle: its name, patch kind and file extension; entries made by Add always carry
/// ".unity3d".
/// </summary>
public struct st_ABInfo
{
    string m_StrName;
    PATCHINFO_KIND m_en_Kind;
    string m_StrExt;

    public st_ABInfo(string name, string ext, PATCHINFO_KIND kind)
	{
        m_StrName = name;
        m_StrExt = ext;
        m_en_Kind = kind;
    }

    public string NAME
    {
        get { return m_StrName; }
    }

    public PATCHINFO_KIND KIND
    {
        get { return m_en_Kind;}
    }

    public string EXT
    {
        get { return m_StrExt; }
    }
}

public class csABLoadManager : MonoBehaviour
{
    bool m_bLoaded;
    static csABLoadManager g_Instance = null;
    ArrayList m_ArrList = new ArrayList();

    /// <summary>
    /// Returns the cached instance, else the first csABLoadManager found in the scene, else one
    /// added to a new GameObject, so the result is never null.
    /// </summary>
    public static csABLoadManager Instance()
    {
        if (g_Instance == null)
        {
            g_Instance = FindObjectOfType(typeof(csABLoadManager)) as csABLoadManager;
        }

        if (g_Instance == null)
        {
            GameObject go = new GameObject("csABLoadManager");
            g_Instance = go.AddComponent(typeof(csABLoadManager)) as csABLoadManager;
        }
        return g_Instance;
    }

    /// <summary>
    /// False from the moment Load is called until Co_Start has walked every entry; failed reads
    /// still end with true.
    /// </summary>
    public bool IsLoaded
    {
        get
        {
            return m_bLoaded;
        }
    }

    /// <summary>
    /// Skips the entry when one with the same kind and the same name, ignoring case, is already
    /// listed; e.g. "Card" after "card" with the same kind is ignored, but with another kind it is
    /// added.
    /// </summary>
    public void Add(string name, PATCHINFO_KIND kind)
    {
        bool overlap = false;
        for (int i = 0; i < m_ArrList.Count; i++)
        {
            st_ABInfo data = (st_ABInfo)m_ArrList[i];
            if (data.NAME.ToLower().CompareTo(name.ToLower()) == 0 && data.KIND == kind)
            {
                overlap = true;
                break;
            }
        }

        if (overlap == false)
        {
            st_ABInfo info = new st_ABInfo(name, ".unity3d", kind);
            m_ArrList.Add(info);
        }
    }

    public void Load()
    {
        m_bLoaded = false;
        StartCoroutine(Co_Start());
    }

    /// <summary>
    /// Walks the list by index and rereads Count on each pass, so entries added while loading are
    /// handled too; bundles csUpdateInfo already holds are skipped.
    /// </summary>
    IEnumerator Co_Start()
    {
        int i = 0;
        while (i < m_ArrList.Count)
        {
            st_ABInfo info = (st_ABInfo)m_ArrList[i];
            AssetBundle bundle = csUpdateInfo.GetAssetBundle(info.NAME, info.KIND);
            if (bundle == null)
            {
                string str_kind = string.Empty;
                switch (info.KIND)
                {
                    case PATCHINFO_KIND.INGAME: str_kind = "ingame"; break;
                    case PATCHINFO_KIND.MAINMENU: str_kind = "mainmenu"; break;
                    case PATCHINFO_KIND.STORE: str_kind = "store"; break;
                }

                string strdir = string.Empty;
                strdir = "file:///" + Application.persistentDataPath + "/" + str_kind + "_" + info.NAME + info.EXT;

                using (WWW www = new WWW(strdir))
                {
                    yield return www;

                    // A failed read is only logged; the loop goes on and that slot in csUpdateInfo
                    // stays empty.
                    if (www.error != null)
                    {
                        Debug.Log("error: " + www.error);
                    }
                    else
                    {
                        csUpdateInfo.SetAssetBundle(info.NAME, info.KIND, www.assetBundle);
                    }
                }
            }
            i++;
        }
        m_bLoaded = true;
    }

    /// <summary>
    /// Unload(true) also destroys objects already loaded from each bundle; the list is emptied
    /// afterwards, so Load does nothing until Add is called again.
    /// </summary>
    public void UnLoadAll()
    {
        System.GC.Collect();
        
        for (int i = 0; i < m_ArrList.Count; i++)
        {
            st_ABInfo info = (st_ABInfo)m_ArrList[i];
            AssetBundle bundle = csUpdateInfo.GetAssetBundle(info.NAME, info.KIND);

            if (bundle)
            {
                bundle.Unload(true);
                bundle = null;
            }
            csUpdateInfo.SetAssetBundle(info.NAME, info.KIND, null);
        }
        m_ArrList.Clear();
    }

    public void UnLoad(string StrName, PATCHINFO_KIND kind)
    {
        System.GC.Collect();

        for (int i = 0; i < m_ArrList.Count; i++)
        {
            st_ABInfo info = (st_ABInfo)m_ArrList[i];
            // Names are compared exactly here, unlike the case-insensitive test in Add. The entry
            // is removed only when csUpdateInfo holds a bundle for it, and break follows RemoveAt,
            // so the index shift does no harm.
            if ( (info.NAME == StrName) && (info.KIND == kind) )
            {
                AssetBundle bundle = csUpdateInfo.GetAssetBundle(info.NAME, info.KIND);

                if (bundle)
                {
                    bundle.Unload(true);
                    bundle = null;
                    csUpdateInfo.SetAssetBundle(info.NAME, info.KIND, null);
                    m_ArrList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    public void UnLoadAll_IMG()
    {
        System.GC.Collect();
        
        // Entries are gathered and removed after the loop, because removing inside it would shift
        // the indexes and skip the following entry.
        ArrayList TempArr = new ArrayList();
        for(int i = 0; i < m_ArrList.Count; i++)
        {
            st_ABInfo info = (st_ABInfo)m_ArrList[i];
            // Every entry whose name contains "snd_" in any case stays loaded; all others are
            // unloaded.
            if(info.NAME.ToLower().Contains("snd_"))
            {
                continue;
            }

            TempArr.Add(info);
            AssetBundle bundle = csUpdateInfo.GetAssetBundle(info.NAME, info.KIND);
            if(bundle)
            {
                bundle.Unload(true);
                bundle = null;
            }
            csUpdateInfo.SetAssetBundle(info.NAME, info.KIND, null);
        }

        for (int i = 0; i < TempArr.Count; i++)
        {
            m_ArrList.Remove(TempArr[i]);
        }
        TempArr.Clear();
    }

    /// <summary>
    /// Unloads only entries whose lowercased name contains both "snd_" and strkind; strkind itself
    /// is not lowercased, so any uppercase letter in it prevents a match.
    /// </summary>
    public void UnLoadAll_SND(string strkind)
    {
        System.GC.Collect();

        ArrayList TempArr = new ArrayList();
        for (int i = 0; i < m_ArrList.Count; i++)
        {
            st_ABInfo info = (st_ABInfo)m_ArrList[i];
            if (!info.NAME.ToLower().Contains("snd_"))
            {
                continue;
            }
            if (!info.NAME.ToLower().Contains(strkind))
            {
                continue;
            }
            TempArr.Add(info);
            AssetBundle bundle = csUpdateInfo.GetAssetBundle(info.NAME, info.KIND);
            if (bundle)
            {
                bundle.Unload(true);
                bundle = null;
            }
            csUpdateInfo.SetAssetBundle(info.NAME, info.KIND, null);
        }

        for (int i = 0; i < TempArr.Count; i++)
        {
            // ArrayList.Remove compares these structs by value, removing the first entry with
            // equal name, extension and kind.
            m_ArrList.Remove(TempArr[i]);
        }
        TempArr.Clear();
    }
}
