/*
 * Runs the VIP popup with six level tabs. ShowPopup first gives each tab's text its level number.
 * The tab buttons report clicks here to change the selected tab, and csTapVIP and csPopupVIPInfo
 * read SELTAP_VIP every frame to follow it. The ruby charge button sends the player to the store's
 * ruby tab.
 */
using UnityEngine;

public class csPopupVIP : csPopupBase
{
    /// <summary>
    /// Starts at 1 and is not reset when the popup is shown again.
    /// </summary>
    private int m_nSelTapVIP = 1;

    public int SELTAP_VIP
    {
        get { return m_nSelTapVIP; }
    }

    private void SetInitData()
    {
        Transform tapsRoot = m_Obj_bg.FindChild("taps");

        // Tabs bt_tap_vip1 to bt_tap_vip6 are optional; a missing one is skipped.
        for (int i = 1; i <= 6; ++i)
        {
            Transform tapVIP = tapsRoot.FindChild("bt_tap_vip" + i);

            if (tapVIP)
            {
                for (int j = 0; j < tapVIP.childCount; ++j)
                {
                    if (tapVIP.GetChild(j).name.Contains("T_"))
                    {
                        tapVIP.GetChild(j).GetComponent<csTextEx>().AddArgs(i.ToString());
                    }
                }
            }
        }
    }

    public override void ShowPopup(GameObject objRcv)
    {
        SetInitData();

        base.ShowPopup(objRcv);
    }

    public override void ClickButton(string btname)
    {
        if (btname.Contains("bt_close"))
        {
            ClosePopup();
        }
        else if (btname.Contains("bt_tap_vip"))
        {
            // The rest of the name must be digits, so bt_tap_vip4 gives 4; anything else makes
            // int.Parse throw.
            m_nSelTapVIP = int.Parse(btname.Replace("bt_tap_vip",string.Empty));
        }
        else if (btname.Contains("bt_ruby_charge"))
        {
            if (csStoreTap.PACKAGE_STATE)
            {
                csStoreManager.SELECTED_TAP = csFlagDef.en_STORE_TAP.RUBY;
            }
            else
            {
                csStoreManager.SELECTED_TAP = csFlagDef.en_STORE_TAP.RUBY;
            }

            // 상점으로 이동
            if (Application.loadedLevelName == "Scene_Lobby")
            {
                FindObjectOfType<csLobbyManager>().SceneChange("Scene_Store");
            }
            else if (Application.loadedLevelName == "Scene_Store")
            {
                FindObjectOfType<csStoreCamScrollPos>().SendMessage("ReposCam");
            }
            
            ClosePopup();
        }
    }
}
