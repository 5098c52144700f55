/*
 * Keeps a static, name-keyed table of patch resource entries. Each entry holds a version plus URLs
 * and loaded AssetBundles for three kinds: in-game, store and main menu. Entries must first be
 * registered with SetAssetBundle_Info. After that, the getters read them and SetAssetBundle or
 * ReplaceAssetBundle_Info update them.
 */
using LitJson;
using System.Collections;
using UnityEngine;

public class csGalleryMVListInfo : MonoBehaviour
{
    /// <summary>
    /// Keys are lowercased resource names and values are st_PatchInfo entries; the table is shared
    /// across the whole program.
    /// </summary>
    private static Hashtable m_HtPatchRes = new Hashtable();

    public static Hashtable GetHashTablePatchRes()
    {
        return m_HtPatchRes;
    }

    public static string GetAssetBundle_URL( string name ,  PATCHINFO_KIND kind )
    {
        // Every method lowercases the name, so "Hero" and "hero" reach the same entry; a null name
        // throws here.
        name = name.ToLower(); 

        object obj = m_HtPatchRes[name];
        if (obj == null)
        {
            return null;
        }

        switch (kind)
        {
            case PATCHINFO_KIND.INGAME:
                return ((st_PatchInfo)obj).m_StrURL_InGame;
            case PATCHINFO_KIND.STORE:
                return ((st_PatchInfo)obj).m_StrURL_Store;
            case PATCHINFO_KIND.MAINMENU:
                return ((st_PatchInfo)obj).m_StrURL_MainMenu;
            default:
                // A kind outside the three cases gives null, the same as an unregistered name.
                return null;
        }
    }


    public static int GetAssetBundle_Version( string name )
    {
        name = name.ToLower(); 

        object obj = m_HtPatchRes[name];
        if (obj == null)
        {
            // -1 marks a name that was never registered.
            return -1;
        }

        return ((st_PatchInfo)obj).m_nVer;
    }

    public static AssetBundle GetAssetBundle( string name ,  PATCHINFO_KIND kind )
    {
        name = name.ToLower(); 

        object obj = m_HtPatchRes[name];
        if (obj == null)
        {
            return null;
        }

        switch (kind)
        {
            case PATCHINFO_KIND.INGAME:
                return ((st_PatchInfo)obj).m_Bundle_InGame;
            case PATCHINFO_KIND.STORE:
                return ((st_PatchInfo)obj).m_Bundle_Store;
            case PATCHINFO_KIND.MAINMENU:
                return ((st_PatchInfo)obj).m_Bundle_MainMenu;
            default:
                return null;
        }
    }

    public static bool SetAssetBundle(  string name ,  PATCHINFO_KIND kind ,  AssetBundle bundle )
    {
        name = name.ToLower();

        // A bundle can only be attached to a name already registered; otherwise nothing changes
        // and false is returned.
        if ( m_HtPatchRes.ContainsKey(name) == false )
        {
            return false;
        }

        st_PatchInfo info =  (st_PatchInfo)m_HtPatchRes[name];
        info.SetAssetBundle(bundle, kind);

        // Writing the entry back keeps the table holding the updated value, even if the cast
        // produced a copy.
        m_HtPatchRes[name] = info;
        return true;
    }

    public static void SetAssetBundle_Info( st_PatchInfo info )
    {
        string strName = info.m_StrName.ToLower();

        // Hashtable.Add throws if the lowercased name is already present; ReplaceAssetBundle_Info
        // overwrites instead.
        m_HtPatchRes.Add(strName, info);
    }

    public static void ReplaceAssetBundle_Info( st_PatchInfo info )
    {
        string strName = info.m_StrName.ToLower();

        // An unregistered name is silently ignored rather than added.
        if ( m_HtPatchRes.ContainsKey(strName) )
        {
            m_HtPatchRes[strName] = info;
        }
    }
}
