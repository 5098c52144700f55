/*
 * Connects the game to an in-app purchase layer on the Android activity. It keeps one persistent
 * instance, gets the current Unity activity in Awake, starts billing setup in Start, and forwards
 * purchase requests by calling named _U methods on that activity. Results arrive as strings in the
 * _J methods, and only a consume result of 0 leads to further work. That work parses the JSON and
 * starts a coroutine that sends the receipt and signature to the game server, then shows a
 * gain-item or network-error popup. Each request is followed by waiting for csWWWiki.RECV before
 * RECV_CODE and RECV_VAL are read.
 */
using UnityEngine;
using System.Collections;
using System;

using LitJson;

public class AndroidManager : MonoBehaviour
{
    /// <summary>
    /// Set either by the Instance getter or by Awake, and Awake uses it to decide whether this
    /// object is the surviving copy.
    /// </summary>
    private static AndroidManager _instance;
    public static AndroidManager Instance
    {
        get
        {
            // First look for an existing component in the scene, and only if there is none create
            // a new GameObject. AddComponent runs Awake on the new component before the assignment
            // returns, so Awake still sees null and makes that object persistent.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AndroidManager)) as AndroidManager;

                if (_instance == null)
                {
                    _instance = new GameObject("AndroidManager").AddComponent<AndroidManager>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Null until Awake runs. Buy checks it before calling, but Start does not.
    /// </summary>
    public AndroidJavaObject activity;

    void Awake()
    {
        // The first instance claims the singleton and survives scene loads. Any later copy
        // destroys its own GameObject at once and returns before touching Java.
        if (_instance == null)
        {
            _instance = gameObject.GetComponent<AndroidManager>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }

        // UnityPlayer exposes the running activity as the static field currentActivity, and the _U
        // methods called later are looked up on that object by name.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Start()
    {
        string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        // Passes the key and a false flag to the Java side. InAppInitResult_J, the matching
        // callback name, ignores its argument.
        activity.Call("InAppInit_U", key, false);
    }

    void InAppInitResult_J(string strResult)
    {
    }

    /// <summary>
    /// Does nothing when the activity was never obtained.
    /// </summary>
    public void Buy(string ItemID)
    {
        if (activity != null)
        {
            activity.Call("InAppBuyItem_U", ItemID);
        }
    }

    /// <summary>
    /// Handles only non-success codes. -1005 is logged as a cancel and every other value as a
    /// failure, and a non-numeric string makes Convert.ToInt32 throw.
    /// </summary>
    void InAppBuyItemResult_J(string strResult)
    {
        int nResult = Convert.ToInt32(strResult);

        switch (nResult)
        {
            case -1005:
                Debug.Log("InAppBuyItem Cancel");
                break;
            default:
                Debug.Log("InAppBuyItem Failed");
                break;
        }
    }

    void InAppConsumeResult_J(string strResult)
    {
        /**
        * 구글에 구매된 정보를 전달했을 경우 실행됩니다.
        * 반환되는 Json 정보는
        * 구매 결과[Result] 성공이면 0
        * 구글에서 발급하는 주문번호[OrderId], 구매된 sku[Sku], 구매된 영수증 정보[purchaseData], signature [verify 값]
        */
        JsonData Data = JsonMapper.ToObject(strResult);

        // Result is read as an integer. Only 0 is handled, and any other value falls out of the
        // switch without effect.
        int nResult = Convert.ToInt32(Data["Result"].ToString());

        switch (nResult)
        {
            case 0:
                {
                    //< 상품 품목에 대한 정보 - JSON.
                    //< 상점에서 내려받은 값에 대한 JSON 형태의 데이터
                    string strOrderId = Data["OrderId"].ToString();             //< 구글에서 발급하는 orderid        
                    string strSku = Data["Sku"].ToString();                     //< 구매에 대한 sku        
                    string strPurchaseData = Data["purchaseData"].ToString();   //< 구매에 대한 json data        
                    string strSignature = Data["signature"].ToString();         //< 구매에 대한 sign        
                    Debug.Log("InAppConsume Success.");
                    Debug.Log("OrderId : " + strOrderId);
                    Debug.Log("Sku : " + strSku);
                    Debug.Log("purchaseData : " + strPurchaseData);
                    Debug.Log("signature : " + strSignature);

                    // Routing is by substring and ruby_ is tested first, so a sku containing both
                    // prefixes takes the ruby path. A sku matching neither is logged but never
                    // sent to the server.
                    if(strSku.Contains("ruby_"))
                    {
                        StartCoroutine(Co_RubyPurchasesState(strOrderId, strSku, strPurchaseData, strSignature));
                    }
                    else if(strSku.Contains("package_"))
                    {
                        StartCoroutine(Co_PackagePurchasesState(strOrderId, strSku, strPurchaseData, strSignature));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Submits the purchase data and signature up to three times and stops at the first S_OK. Each
    /// attempt yields one frame at a time until csWWWiki.RECV is true, then reads RECV_CODE.
    /// </summary>
    IEnumerator Co_RubyPurchasesState(string strOrderId, string strSku, string strPurchaseData, string strSignature)
    {
        bool bSuccess = false;

        for (int i = 0; i < 3; i++)
        {
            csLoginManager.ReqServ_PurchaseRuby(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, strPurchaseData, strSignature);

            while (!csWWWiki.RECV)
            {
                yield return null;
            }

            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
            {
                bSuccess = true;
                break;
            }
        }

        // After three failed attempts, shows the network-error popup and waits until POPUP_KIND
        // leaves NET_ERROR. If another popup was already open, ShowPopup drops the request and the
        // wait ends at once.
        if (!bSuccess)
        {
            FindObjectOfType<csPopupMng_Store>().ShowPopup(csFlagDef.en_STORE_POPUP_KIND.NET_ERROR, null);
            while (csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR)
            {
                yield return null;
            }
        }
        else
        {
            // Success also needs the reply text to contain "true", ignoring case. The index is the
            // sku with ruby_ removed, so ruby_3 gives 3. int.Parse throws if what remains is not a
            // number.
            if(csWWWiki.RECV_VAL.ToLower().Contains("true") && strSku.Contains("ruby_"))
            {
                int nIDX = int.Parse(strSku.Replace("ruby_", string.Empty));
                csPopupGainItem_Ruby.PURCHASED_IDX = nIDX;
                FindObjectOfType<csPopupMng_Store>().ShowPopup(csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_RUBY, null);
            }
        }
    }

    /// <summary>
    /// Runs in two stages. The receipt is first submitted as for rubies, with up to three tries. If
    /// that reply contains "true", a second request carrying the sku is sent, also with up to three
    /// tries, before the package gain popup is shown.
    /// </summary>
    IEnumerator Co_PackagePurchasesState(string strOrderId, string strSku, string strPurchaseData, string strSignature)
    {
        bool bSuccess = false;

        for (int i = 0; i < 3; i++)
        {
            csLoginManager.ReqServ_PurchaseRuby(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, strPurchaseData, strSignature);

            while (!csWWWiki.RECV)
            {
                yield return null;
            }

            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
            {
                bSuccess = true;
                break;
            }
        }

        if (!bSuccess)
        {
            FindObjectOfType<csPopupMng_Store>().ShowPopup(csFlagDef.en_STORE_POPUP_KIND.NET_ERROR, null);
            while (csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR)
            {
                yield return null;
            }
        }
        else
        {
            if (csWWWiki.RECV_VAL.ToLower().Contains("true"))
            {
                // Reused for the second stage, so it is reset here so that the first stage's
                // success is not counted.
                bSuccess = false;

                for (int i = 0; i < 3; i++)
                {
                    csLoginManager.ReqServ_PurchaseRuby_ReConform(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, strSku);

                    while (!csWWWiki.RECV)
                    {
                        yield return null;
                    }

                    if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
                    {
                        bSuccess = true;
                        break;
                    }
                }

                if (!bSuccess)
                {
                    FindObjectOfType<csPopupMng_Store>().ShowPopup(csFlagDef.en_STORE_POPUP_KIND.NET_ERROR, null);
                    while (csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR)
                    {
                        yield return null;
                    }
                }
                else
                {
                    if (csWWWiki.RECV_VAL.ToLower().Contains("true") && strSku.Contains("package_"))
                    {
                        // For example, package_2 gives index 2, which is read by
                        // csPopupGainItem_Package.
                        int nIDX = int.Parse(strSku.Replace("package_", string.Empty));
                        csPopupGainItem_Package.PURCHASED_IDX = nIDX;
                        FindObjectOfType<csPopupMng_Store>().ShowPopup(csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_PACKAGE, null);
                    }
                }
            }
        }
    }
}
