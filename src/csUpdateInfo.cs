/*
 * Holds a static table of patch bundle records keyed by lower-cased name, used to look up each
 * bundle's URL, version and loaded AssetBundle per PATCHINFO_KIND. Records enter through
 * SetAssetBundle_Info, are swapped by ReplaceAssetBundle_Info, and get loaded bundles attached
 * through SetAssetBundle. The sound managers read their bundles from here once the loader
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class csUpdateInfo : MonoBehaviour
{
    #region 업데이트 에셋번들
    // 업데이트 용 에셋번들
    public static readonly string URL_UPDATE_VERSION_XML = csFlagDef.ROOT_URL + "game_patch/casinobeautygirls/update_version.zip";

    // IOS 패치를 위한 글로벌 버전
    public static string VALUE_TOTAL_VERSION = "3.9.0.1";

    // -----------------------------------------------------------------------------------------------
    // %% PATCH 대상될 Asset Bundle 정보들
    // -----------------------------------------------------------------------------------------------
    private static System.Collections.Hashtable m_HtPatchRes = new System.Collections.Hashtable();

    // Hashtable
    public static System.Collections.Hashtable GetHashTablePatchRes()
    {
        return m_HtPatchRes;
    }

    // URL 얻기
    public static string GetAssetBundle_URL(string name, PATCHINFO_KIND kind)
    {
        // Every lookup lower-cases the name to match the keys SetAssetBundle_Info writes, so
        // "SND_BGM" and "snd_bgm" find the same record.
        string temp_name = name.ToLower();

        object objData = m_HtPatchRes[temp_name];
        if (objData == null)
            return null;

        switch (kind)
        {
            case PATCHINFO_KIND.INGAME: return ((st_PatchInfo)objData).m_StrURL_InGame;
            case PATCHINFO_KIND.STORE: return ((st_PatchInfo)objData).m_StrURL_Store;
            case PATCHINFO_KIND.MAINMENU: return ((st_PatchInfo)objData).m_StrURL_MainMenu;
        }

        // A kind outside the three handled cases falls through to null.
        return null;
    }

    // Bundle 버전 얻기
    public static int GetAssetBundle_Version(string name)
    {
        string temp_name = name.ToLower();

        object objData = m_HtPatchRes[temp_name];
        // An unknown name returns -1.
        if (objData == null)
            return -1;

        return ((st_PatchInfo)objData).m_nVer;
    }

    // AssetBundle 얻기
    public static AssetBundle GetAssetBundle(string name, PATCHINFO_KIND kind)
    {
        string temp_name = name.ToLower();

        object objData = m_HtPatchRes[temp_name];
        if (objData == null)
            return null;

        switch (kind)
        {
            case PATCHINFO_KIND.INGAME: return ((st_PatchInfo)objData).m_Bundle_InGame;
            case PATCHINFO_KIND.STORE: return ((st_PatchInfo)objData).m_Bundle_Store;
            case PATCHINFO_KIND.MAINMENU: return ((st_PatchInfo)objData).m_Bundle_MainMenu;
        }

        return null;
    }

    // AssetBundle 설정하기
    public static bool SetAssetBundle(string name, PATCHINFO_KIND kind, AssetBundle bundle)
    {
        string temp_name = name.ToLower();

        if (m_HtPatchRes.ContainsKey(temp_name) == false)
            return false;

        // The record is read, updated for the kind, and stored back under the same key; an unknown
        // name returns false with nothing changed.
        st_PatchInfo info = (st_PatchInfo)m_HtPatchRes[temp_name];
        info.SetAssetBundle(bundle, kind);

        m_HtPatchRes[temp_name] = info;
        return true;
    }

    // 정보 추가
    public static void SetAssetBundle_Info(st_PatchInfo info)
    {
        string temp_name = info.m_StrName.ToLower(); // 소문자
        // Hashtable.Add throws if a record with the same lower-cased name already exists; updates
        // go through ReplaceAssetBundle_Info.
        m_HtPatchRes.Add(temp_name, info);
    }

    // 정보 갱신
    public static void ReplaceAssetBundle_Info(st_PatchInfo info)
    {
        string temp_name = info.m_StrName.ToLower(); // 소문자

        // An unknown name is ignored, and no record is added.
        if (m_HtPatchRes.ContainsKey(temp_name) == true)
        {
            m_HtPatchRes[temp_name] = info;
        }
    }

    // 이미 할당된 정보가 있나 체크
    public static bool IsContainAssetBundle_Info(string name)
    {
        return m_HtPatchRes.ContainsKey(name.ToLower());
    }
    #endregion
}
