using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The few scene objects the store, gallery and other scenes' code looks up by name.
static class SceneUi
{
	// An object at a '/'-separated path under root (made where missing); the last part gets the components.
	public static GameObject At(GameObject root, string path, params Type[] components)
	{
		Transform t = root.transform;
		string[] parts = path.Split('/');
		for (int i = 0; i < parts.Length; ++i)
		{
			Transform c = t.FindChild(parts[i]);
			if (c == null)
			{
				GameObject o = new GameObject(parts[i]);
				o.transform.parent = t;
				c = o.transform;
			}
			t = c;
		}
		foreach (Type ty in components)
			if (t.gameObject.GetComponent(ty) == null)
				t.gameObject.AddComponent(ty);
		return t.gameObject;
	}

	// A popup with its "bg" and the named children it reads (labels and sprites).
	public static GameObject Popup(Type popup, params string[] widgets)
	{
		GameObject obj = Scenes.Make(popup.Name, popup);
		At(obj, "bg");
		foreach (string w in widgets)
			At(obj, w, typeof(UILabel), typeof(UISprite));
		return obj;
	}

	public static string Label(GameObject root, string path)
	{
		return At(root, path).GetComponent<UILabel>().text;
	}

	public static void Click(GameObject root, string path)
	{
		At(root, path, typeof(csBtPopup)).SendMessage("OnClick");
	}

	// Static game state a test starts from.
	public static void ResetStatics()
	{
		typeof(csMyInvenData).GetField("m_MyDealerInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new csMyInvenData.csMyDealerInfo());
		csLanguageMng.LoadFile();
	}
}

public class StoreTests : ServerTest
{
	GameServer.Member m_Member;

	void OpenStore(int rubies)
	{
		SceneUi.ResetStatics();
		m_Member = LogIn();
		lock (Server.State)
			m_Member.Rubies = rubies;
		csMyInvenData.RubyNowCnt = rubies;
		Scenes.Load("Scene_Store");
	}

	// A store item "Item_n" with its buy button (the button's lb_cnt holds the ruby price).
	static GameObject StoreItem(Type button, int idx, int price)
	{
		GameObject item = Scenes.Make("Item_" + idx);
		SceneUi.At(item, "inner_bg/txt_state", typeof(UILabel));
		GameObject bt = SceneUi.At(item, "bt_buy", typeof(UIButton), button);
		SceneUi.At(bt, "lb_cnt", typeof(UILabel)).GetComponent<UILabel>().text = price.ToString();
		return bt;
	}

	[Fact]
	public void BuyingADealerWithRubiesOwnsAndSelectsIt()
	{
		OpenStore(100);
		GameObject bt = StoreItem(typeof(csBtPurDealer), 2, 100);
		GameObject req = SceneUi.Popup(typeof(csPopupReqItem_Dealer), "bg/inner_bg/ico", "bg/inner_bg/ico/txt_name", "bg/inner_bg/txt");
		GameObject gain = SceneUi.Popup(typeof(csPopupGainItem_Dealer), "bg/inner_bg/ico", "bg/inner_bg/ico/txt_name", "bg/inner_bg/txt");
		SceneUi.Popup(typeof(csPopupNetError));
		Frames(2);
		Assert.True(bt.GetComponent<UIButton>().isEnabled);

		bt.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_DEALER, csPopupMng_Store.POPUP_KIND);
		Assert.Equal(csLanguageMng.GetText("T_2002"), SceneUi.Label(req, "bg/inner_bg/ico/txt_name"));

		SceneUi.Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_DEALER));
		Assert.Equal("btn_Deller2_01", SceneUi.At(gain, "bg/inner_bg/ico").GetComponent<UISprite>().spriteName);
		lock (Server.State)
		{
			Assert.True(m_Member.Dealers.ContainsKey(2));
			Assert.Equal(0, m_Member.Rubies);
			Assert.Equal(2, m_Member.SelectedDealer);
		}
		Assert.Equal(0, csMyInvenData.RubyNowCnt);
		Assert.Equal(2, csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX);

		// closing the gain popup leaves the bought dealer's button off, marked purchased
		SceneUi.Click(gain, "bg/bt_close");
		Frames(3);
		Assert.False(bt.GetComponent<UIButton>().isEnabled);
		Assert.Equal(csLanguageMng.GetText("T_331"), SceneUi.Label(bt.transform.parent.gameObject, "inner_bg/txt_state"));
	}

	[Fact]
	public void DealerTooDearForTheRubiesIsRefused()
	{
		OpenStore(50);
		GameObject bt = StoreItem(typeof(csBtPurDealer), 3, 150);
		SceneUi.Popup(typeof(csPopupGainItem_Dealer), "bg/inner_bg/ico", "bg/inner_bg/ico/txt_name", "bg/inner_bg/txt");
		Frames(2);
		Assert.False(bt.GetComponent<UIButton>().isEnabled);

		// asked anyway, the server refuses: the purchase stops there (no further request, no gain popup), nothing owned or spent
		UnityEngine.Object.FindObjectOfType<csStoreManager>().PurchaseDealer(3);
		Assert.True(RunUntil(() => csWWWiki.RECV));
		Frames(2);
		Assert.True(csWWWiki.RECV);
		Assert.Equal("Buying_Result=fail", csWWWiki.RECV_VAL);
		Assert.Equal(csFlagDef.en_STORE_POPUP_KIND.NONE, csPopupMng_Store.POPUP_KIND);
		lock (Server.State)
		{
			Assert.False(m_Member.Dealers.ContainsKey(3));
			Assert.Equal(50, m_Member.Rubies);
		}
		Assert.False(csMyInvenData.MYDEALER_INFO.GetDealerData(3).bPurchased);
	}
	[Fact]
	public void CharmCardAndLiquidBuffBoughtWithRubies()
	{
		OpenStore(100);
		GameObject card = StoreItem(typeof(csBtPurCharmCard), 1, 10);
		GameObject liquid = StoreItem(typeof(csBtPurLiquid), 2, 5);
		GameObject req = SceneUi.Popup(typeof(csPopupReqItem_Functional), "bg/inner_bg/ico", "bg/inner_bg/txt");
		GameObject gain = SceneUi.Popup(typeof(csPopupGainItem_Functional), "bg/inner_bg/ico", "bg/inner_bg/txt");
		SceneUi.Popup(typeof(csPopupNetError));
		Frames(2);

		card.SendMessage("OnClick");
		Assert.Equal(csLanguageMng.GetText("T_281"), SceneUi.Label(req, "bg/inner_bg/txt"));
		SceneUi.Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_FUNCTIONAL));
		Assert.Equal(csLanguageMng.GetText("T_276"), SceneUi.Label(gain, "bg/inner_bg/txt"));
		Assert.Equal(2, csMyInvenData.CharmCardCnt);
		SceneUi.Click(gain, "bg/bt_close");
		Frames(2);

		// liquid Item_2 is the one-hour buff, buy code 7
		liquid.SendMessage("OnClick");
		Assert.Equal("shoplist_potion", SceneUi.At(req, "bg/inner_bg/ico").GetComponent<UISprite>().spriteName);
		SceneUi.Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_FUNCTIONAL));
		Assert.Equal(string.Format(csLanguageMng.GetText("T_277"), 1), SceneUi.Label(gain, "bg/inner_bg/txt"));
		lock (Server.State)
		{
			Assert.Equal(2, m_Member.CharmCards);
			Assert.Equal(85, m_Member.Rubies);
			Assert.True(m_Member.BuffEnd.Value > DateTime.Now.AddMinutes(59));
		}
		Assert.Equal(85, csMyInvenData.RubyNowCnt);
	}

	[Fact]
	public void RubiesForMoneyEndUnpaidUnlessThePurchaseIsPaid()
	{
		OpenStore(100);
		System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
		Host.Log = log.Add;
		Scenes.Make("AndroidManager", typeof(AndroidManager));
		GameObject bt = SceneUi.At(Scenes.Make("Item_2"), "bt_buy", typeof(csBtPurRuby));
		GameObject req = SceneUi.Popup(typeof(csPopupReqItem_Ruby), "bg/inner_bg/ico", "bg/inner_bg/txt");
		GameObject gain = SceneUi.Popup(typeof(csPopupGainItem_Ruby), "bg/inner_bg/ico", "bg/inner_bg/txt");
		SceneUi.Popup(typeof(csPopupNetError));
		Frames(2);

		bt.SendMessage("OnClick");
		Assert.Equal(string.Format(csLanguageMng.GetText("T_284"), 50), SceneUi.Label(req, "bg/inner_bg/txt"));
		SceneUi.Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NONE));
		Assert.Contains(Device.Calls, c => c.Contains("InAppBuyItem_U(ruby_2)"));
		Assert.Contains("InAppBuyItem Cancel", log);
		lock (Server.State)
			Assert.Equal(100, m_Member.Rubies);

		// paid: the receipt goes to Inapp/Game002_inapp.php and the rubies arrive
		Device.SetPurchaseResult(null, "sig");
		bt.SendMessage("OnClick");
		SceneUi.Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_RUBY));
		Assert.Equal(string.Format(csLanguageMng.GetText("T_279"), 50), SceneUi.Label(gain, "bg/inner_bg/txt"));
		lock (Server.State)
		{
			Assert.Equal(150, m_Member.Rubies);
			Assert.Equal(50, m_Member.RubiesCharged);
		}
	}

	[Fact]
	public void StoreTabsFollowThePressedTab()
	{
		csStoreTap.PACKAGE_STATE = true;
		csStoreManager.SELECTED_TAP = csFlagDef.en_STORE_TAP.FUNCTIONAL;
		Scenes.Load("Scene_Store");
		GameObject[] taps = new GameObject[4];
		string[] names = { "tap_dealer", "tap_functional", "tap_ruby", "tap_package" };
		for (int i = 0; i < 4; ++i)
			taps[i] = Scenes.Make(names[i], typeof(csStoreTap), typeof(UISprite), typeof(BoxCollider));
		GameObject ribbon = Scenes.Make("ribbon", typeof(csStoreTapEventRibon), typeof(UISprite));
		GameObject cam = Scenes.Make("StoreCam", typeof(csStoreCamScrollPos));
		cam.transform.localPosition = new Vector3(-300, 5, 0);
		Frames(2);
		Assert.Equal("tab_on", taps[1].GetComponent<UISprite>().spriteName);
		Assert.False(taps[1].GetComponent<BoxCollider>().enabled);
		Assert.Equal("tab_off", taps[3].GetComponent<UISprite>().spriteName);
		Assert.Equal("EventNew02", ribbon.GetComponent<UISprite>().spriteName);

		taps[3].SendMessage("OnPress", true);
		Assert.True(RunUntil(() => cam.transform.localPosition.x == 10, 60));
		Assert.Equal(5, cam.transform.localPosition.y);
		Assert.Equal("tab_on", taps[3].GetComponent<UISprite>().spriteName);
		Assert.Equal("tab_off", taps[1].GetComponent<UISprite>().spriteName);
		Assert.True(taps[1].GetComponent<BoxCollider>().enabled);
		Assert.Equal("EventNew01", ribbon.GetComponent<UISprite>().spriteName);

		// the store never opens on the dealer tab
		csStoreManager.SELECTED_TAP = csFlagDef.en_STORE_TAP.DEALER;
		Scenes.Make("StoreMng2", typeof(csStoreManager));
		Frames(1);
		Assert.Equal(csFlagDef.en_STORE_TAP.PACKAGE, csStoreManager.SELECTED_TAP);
	}
}
