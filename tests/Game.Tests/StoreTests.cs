using System;
using UnityEngine;
using Xunit;

public class StoreTests : ServerTest
{
	/// <summary>
	/// The logged-in member, read under the Server.State lock.
	/// </summary>
	GameServer.Member m_Member;

	/// <summary>
	/// The same ruby count goes to the server member and to RubyNowCnt before the scene loads, so
	/// the buttons' enabled state matches what the server will allow.
	/// </summary>
	void OpenStore(int rubies)
	{
		ResetStatics();
		m_Member = LogIn();
		lock (Server.State)
			m_Member.Rubies = rubies;
		csMyInvenData.RubyNowCnt = rubies;
		Scenes.Load("Scene_Store");
	}

	// A store item "Item_n" with its buy button (the button's lb_cnt holds the ruby price).
	static GameObject StoreItem(Type button, int idx, int price)
	{
		// Returns the button, not the item, so tests reach the item's txt_state through
		// bt.transform.parent.
		GameObject item = Scenes.Make("Item_" + idx);
		At(item, "inner_bg/txt_state", typeof(UILabel));
		GameObject bt = At(item, "bt_buy", typeof(UIButton), button);
		// The price as label text is what the button's enabled state is judged on: 100 of 100
		// rubies leaves it on, 150 of 50 turns it off.
		At(bt, "lb_cnt", typeof(UILabel)).GetComponent<UILabel>().text = price.ToString();
		return bt;
	}

	[Fact]
	public void BuyingADealerWithRubiesOwnsAndSelectsIt()
	{
		// Exactly enough rubies: after buying, both sides hold 0.
		OpenStore(100);
		GameObject bt = StoreItem(typeof(csBtPurDealer), 2, 100);
		GameObject req = Popup<csPopupReqItem_Dealer>("csPopupReqItem_Dealer", "bg/inner_bg/ico", "bg/inner_bg/ico/txt_name", "bg/inner_bg/txt");
		GameObject gain = Popup<csPopupGainItem_Dealer>("csPopupGainItem_Dealer", "bg/inner_bg/ico", "bg/inner_bg/ico/txt_name", "bg/inner_bg/txt");
		Popup<csPopupNetError>("csPopupNetError");
		Frames(2);
		Assert.True(bt.GetComponent<UIButton>().isEnabled);

		// The click opens only the request popup, showing dealer 2's name text; nothing is sent
		// until its OK.
		bt.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_DEALER, csPopupMng_Store.POPUP_KIND);
		Assert.Equal(csLanguageMng.GetText("T_2002"), Label(req, "bg/inner_bg/ico/txt_name"));

		// OK sends the purchase. The gain popup shows dealer 2's icon, and the server member then
		// owns dealer 2, has spent all 100 rubies and has her selected, as does the client.
		Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_DEALER));
		Assert.Equal("btn_Deller2_01", At(gain, "bg/inner_bg/ico").GetComponent<UISprite>().spriteName);
		lock (Server.State)
		{
			Assert.True(m_Member.Dealers.ContainsKey(2));
			Assert.Equal(0, m_Member.Rubies);
			Assert.Equal(2, m_Member.SelectedDealer);
		}
		Assert.Equal(0, csMyInvenData.RubyNowCnt);
		Assert.Equal(2, csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX);

		// closing the gain popup leaves the bought dealer's button off, marked purchased
		Click(gain, "bg/bt_close");
		// Three frames let the store refresh the button and the state label after the gain popup
		// closes.
		Frames(3);
		Assert.False(bt.GetComponent<UIButton>().isEnabled);
		Assert.Equal(csLanguageMng.GetText("T_331"), Label(bt.transform.parent.gameObject, "inner_bg/txt_state"));
	}

	[Fact]
	public void DealerTooDearForTheRubiesIsRefused()
	{
		OpenStore(50);
		GameObject bt = StoreItem(typeof(csBtPurDealer), 3, 150);
		Popup<csPopupGainItem_Dealer>("csPopupGainItem_Dealer", "bg/inner_bg/ico", "bg/inner_bg/ico/txt_name", "bg/inner_bg/txt");
		Frames(2);
		// 50 rubies against a price of 150 turns the button off.
		Assert.False(bt.GetComponent<UIButton>().isEnabled);

		// asked anyway, the server refuses: the purchase stops there (no further request, no gain popup), nothing owned or spent
		UnityEngine.Object.FindObjectOfType<csStoreManager>().PurchaseDealer(3);
		Assert.True(RunUntil(() => csWWWiki.RECV));
		// Two more frames, then RECV must still be set and the popup kind NONE, showing nothing
		// followed the failed reply.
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
		// Card at 10 and liquid at 5 from 100 leave 85 on both sides once both are bought.
		OpenStore(100);
		GameObject card = StoreItem(typeof(csBtPurCharmCard), 1, 10);
		GameObject liquid = StoreItem(typeof(csBtPurLiquid), 2, 5);
		GameObject req = Popup<csPopupReqItem_Functional>("csPopupReqItem_Functional", "bg/inner_bg/ico", "bg/inner_bg/txt");
		GameObject gain = Popup<csPopupGainItem_Functional>("csPopupGainItem_Functional", "bg/inner_bg/ico", "bg/inner_bg/txt");
		Popup<csPopupNetError>("csPopupNetError");
		Frames(2);

		card.SendMessage("OnClick");
		Assert.Equal(csLanguageMng.GetText("T_281"), Label(req, "bg/inner_bg/txt"));
		Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_FUNCTIONAL));
		Assert.Equal(csLanguageMng.GetText("T_276"), Label(gain, "bg/inner_bg/txt"));
		// One card purchase leaves a count of 2 on the client and on the server member.
		Assert.Equal(2, csMyInvenData.CharmCardCnt);
		Click(gain, "bg/bt_close");
		Frames(2);

		// liquid Item_2 is the one-hour buff, buy code 7
		liquid.SendMessage("OnClick");
		Assert.Equal("shoplist_potion", At(req, "bg/inner_bg/ico").GetComponent<UISprite>().spriteName);
		Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_FUNCTIONAL));
		// The gain text is T_277 formatted with 1, and the server's buff end is more than 59
		// minutes ahead.
		Assert.Equal(string.Format(csLanguageMng.GetText("T_277"), 1), Label(gain, "bg/inner_bg/txt"));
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
		// Host.Log is captured so the cancel message from the in-app flow can be asserted.
		Host.Log = log.Add;
		Scenes.Make("AndroidManager", typeof(AndroidManager));
		// This ruby button has no lb_cnt price; the request text shows 50 rubies for Item_2.
		GameObject bt = At(Scenes.Make("Item_2"), "bt_buy", typeof(csBtPurRuby));
		GameObject req = Popup<csPopupReqItem_Ruby>("csPopupReqItem_Ruby", "bg/inner_bg/ico", "bg/inner_bg/txt");
		GameObject gain = Popup<csPopupGainItem_Ruby>("csPopupGainItem_Ruby", "bg/inner_bg/ico", "bg/inner_bg/txt");
		Popup<csPopupNetError>("csPopupNetError");
		Frames(2);

		bt.SendMessage("OnClick");
		Assert.Equal(string.Format(csLanguageMng.GetText("T_284"), 50), Label(req, "bg/inner_bg/txt"));
		Click(req, "bg/bt_ok");
		// With no purchase result set, the device call is logged and the flow ends in a cancel:
		// the popup closes and the server keeps 100 rubies.
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NONE));
		Assert.Contains(Device.Calls, c => c.Contains("InAppBuyItem_U(ruby_2)"));
		Assert.Contains("InAppBuyItem Cancel", log);
		lock (Server.State)
			Assert.Equal(100, m_Member.Rubies);

		// paid: the receipt goes to Inapp/Game002_inapp.php and the rubies arrive
		Device.SetPurchaseResult(null, "sig");
		bt.SendMessage("OnClick");
		Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_RUBY));
		Assert.Equal(string.Format(csLanguageMng.GetText("T_279"), 50), Label(gain, "bg/inner_bg/txt"));
		lock (Server.State)
		{
			Assert.Equal(150, m_Member.Rubies);
			Assert.Equal(50, m_Member.RubiesCharged);
		}
	}

	[Fact]
	public void StoreTabsFollowThePressedTab()
	{
		// Both statics are set before the scene loads, so the store opens on the functional tab
		// with packages shown.
		csStoreTap.PACKAGE_STATE = true;
		csStoreManager.SELECTED_TAP = csFlagDef.en_STORE_TAP.FUNCTIONAL;
		Scenes.Load("Scene_Store");
		// Tab order is dealer, functional, ruby, package; taps[1] is functional and taps[3] is
		// package.
		GameObject[] taps = new GameObject[4];
		string[] names = { "tap_dealer", "tap_functional", "tap_ruby", "tap_package" };
		for (int i = 0; i < 4; ++i)
			taps[i] = Scenes.Make(names[i], typeof(csStoreTap), typeof(UISprite), typeof(BoxCollider));
		GameObject ribbon = Scenes.Make("ribbon", typeof(csStoreTapEventRibon), typeof(UISprite));
		GameObject cam = Scenes.Make("StoreCam", typeof(csStoreCamScrollPos));
		cam.transform.localPosition = new Vector3(-300, 5, 0);
		Frames(2);
		Assert.Equal("tab_on", taps[1].GetComponent<UISprite>().spriteName);
		// The open tab's collider is off so it cannot be pressed again; pressing another tab turns
		// it back on.
		Assert.False(taps[1].GetComponent<BoxCollider>().enabled);
		Assert.Equal("tab_off", taps[3].GetComponent<UISprite>().spriteName);
		Assert.Equal("EventNew02", ribbon.GetComponent<UISprite>().spriteName);

		taps[3].SendMessage("OnPress", true);
		// Pressing the package tab scrolls the camera from x = -300 to 10 (waiting up to 60) while
		// y stays 5, and switches the ribbon sprite.
		Assert.True(RunUntil(() => cam.transform.localPosition.x == 10, 60));
		Assert.Equal(5, cam.transform.localPosition.y);
		Assert.Equal("tab_on", taps[3].GetComponent<UISprite>().spriteName);
		Assert.Equal("tab_off", taps[1].GetComponent<UISprite>().spriteName);
		Assert.True(taps[1].GetComponent<BoxCollider>().enabled);
		Assert.Equal("EventNew01", ribbon.GetComponent<UISprite>().spriteName);

		// the store never opens on the dealer tab
		csStoreManager.SELECTED_TAP = csFlagDef.en_STORE_TAP.DEALER;
		// A new manager built with DEALER selected switches to PACKAGE on its first frame.
		Scenes.Make("StoreMng2", typeof(csStoreManager));
		Frames(1);
		Assert.Equal(csFlagDef.en_STORE_TAP.PACKAGE, csStoreManager.SELECTED_TAP);

		// with packages off the package tab is hidden and the store opens on the dealer tab
		csStoreTap.PACKAGE_STATE = false;
		Scenes.Make("StoreMng3", typeof(csStoreManager));
		Frames(1);
		// Restored after the frame; the assertions below read what the manager already set while
		// packages were off.
		csStoreTap.PACKAGE_STATE = true;
		Assert.False(taps[3].activeSelf);
		Assert.Equal(csFlagDef.en_STORE_TAP.DEALER, csStoreManager.SELECTED_TAP);
	}
}
