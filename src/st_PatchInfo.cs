using UnityEngine;

using LitJson;

/// <summary>
/// Holds one patch entry: a version, a name, and a URL, extension and loaded AssetBundle for each
/// of three kinds (in-game, store, main menu). Because it is a struct, calling SetInfo or
/// SetAssetBundle on a copy changes only that copy.
/// </summary>
public struct st_PatchInfo
{
    public int          m_nVer;
    public string       m_StrName;
    public string       m_StrURL_InGame;
    public string       m_StrURL_Store;
    public string       m_StrURL_MainMenu;
    public string       m_StrExt_InGame;
    public string       m_StrExt_Store;
    public string       m_StrExt_MainMenu;

    public AssetBundle  m_Bundle_InGame;
    public AssetBundle  m_Bundle_Store;
    public AssetBundle  m_Bundle_MainMenu;

    /// <summary>
    /// Every call overwrites the version and name, so the last call wins. Only the URL and
    /// extension of the given kind are set. A kind with no case here changes only the version and
    /// name.
    /// </summary>
    public void SetInfo(string name, int ver, string url, string ext, PATCHINFO_KIND kind)
    {
        m_nVer = ver;
        m_StrName = name;

        switch (kind)
        {
            case PATCHINFO_KIND.INGAME:
                m_StrURL_InGame = url;
                m_StrExt_InGame = ext;
                break;
            case PATCHINFO_KIND.STORE:
                m_StrURL_Store = url;
                m_StrExt_Store = ext;
                break;
            case PATCHINFO_KIND.MAINMENU:
                m_StrURL_MainMenu = url;
                m_StrExt_MainMenu = ext;
                break;
        }
    }

    /// <summary>
    /// A kind with no case here changes nothing.
    /// </summary>
    public void SetAssetBundle(AssetBundle bundle, PATCHINFO_KIND kind)
    {
        switch (kind)
        {
            case PATCHINFO_KIND.INGAME:
                m_Bundle_InGame = bundle;
                break;
            case PATCHINFO_KIND.STORE:
                m_Bundle_Store = bundle;
                break;
            case PATCHINFO_KIND.MAINMENU:
                m_Bundle_MainMenu = bundle;
                break;
        }
    }
}
