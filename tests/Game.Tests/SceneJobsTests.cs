using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GalleryTests : ServerTest
{
	/// <summary>
	/// The logged-in server member, kept so assertions can read its keys and dealers; read it only
	/// under the Server.State lock, which the server also takes.
	/// </summary>
	GameServer.Member m_Member;

	/// <summary>
	/// Gives the server member and the client static the same key count so both sides agree. It
	/// loads the gallery scene with its popups and the two dealer tabs, and returns the unlock
	/// popup so the caller can press its OK button.
	/// </summary>
	GameObject OpenGallery(int keys)
	{
		ResetStatics();
		m_Member = LogIn();
		// Server state is shared with the server's thread, so every write and read of the member
		// goes through this lock.
		lock (Server.State)
			m_Member.Keys = keys;
		csMyInvenData.DEALERKEY_CNT = keys;
		Bundle(Server, PATCHINFO_KIND.MAINMENU, "gallery_mvlist", "gallery_dealers");
		Scenes.Load("Scene_Gallery");
		Popup<csPopupResourceLoading>("csPopupResourceLoading");
		Popup<csPopupNetError>("csPopupNetError");
		Popup<csPopupPurchase>("csPopupPurchase");
		Popup<csPopupNoHaveUnLockGallery>("csPopupNoHaveUnLockGallery");
		GameObject unlock = Popup<csPopupUnLockGallery>("csPopupUnLockGallery");
		At(unlock, "bg/bt_ok", typeof(csBtPopupOK_Unlock));
		Scenes.Make("Cam_Scroll");
		// Builds tabs bt_dealer_1 and bt_dealer_2, each with a "lock" child; the first test checks
		// that tab 2's lock is shown because the member does not own dealer 2.
		for (int d = 1; d <= 2; ++d)
			At(Scenes.Make("bt_dealer_" + d, typeof(UIButton), typeof(csBtGalleryDealerMenu)), "lock");
		return unlock;
	}

	/// <summary>
	/// Each item's state sprite is what State reads; its name ("btn_lock", "btn_gallery_play") is
	/// how the tests tell a locked clip from a playable one.
	/// </summary>
	static GameObject GalleryItem(int n)
	{
		GameObject item = Scenes.Make("Item_" + n, typeof(UIButton), typeof(csBtGalleryDealerItem));
		At(item, "ico", typeof(UISprite));
		At(item, "state", typeof(UISprite));
		return item;
	}

	static string State(GameObject item)
	{
		return At(item, "state").GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void GalleryClipUnlocksWithAKeyAndAsksWithout()
	{
		GameObject unlock = OpenGallery(1);
		GameObject item1 = GalleryItem(1), item2 = GalleryItem(2);
		csGalleryManager mng = UnityEngine.Object.FindObjectOfType<csGalleryManager>();
		// An empty state sprite means the item has not been filled yet, so the wait also needs it
		// set before the first assertion.
		Assert.True(RunUntil(() => mng.AB_LOADED && csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.NONE && !string.IsNullOrEmpty(State(item1))));
		Assert.Equal("btn_lock", State(item1));
		Assert.Equal("box_CardOpen", item1.GetComponent<UIButton>().normalSprite);
		// Kept to check later that switching dealers reloads the clip list instead of adding to
		// it.
		int nClips = mng.ARR_SRV_MVLIST.Count;

		// With one key, clicking a locked clip opens the UNLOCK popup; its OK spends the key,
		// leaving 0 on both sides and clip 1 in dealer 1's set on the server.
		item1.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_GALLERY_POPUP_KIND.UNLOCK, csPopupMng_Gallery.POPUP_KIND);
		At(unlock, "bg/bt_ok").SendMessage("OnClick");
		Assert.True(RunUntil(() => csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.NONE));
		// Two frames let the item redraw its sprites after the popup closes.
		Frames(2);
		Assert.Equal("btn_gallery_play", State(item1));
		Assert.Equal(0, csMyInvenData.DEALERKEY_CNT);
		lock (Server.State)
		{
			Assert.Equal(0, m_Member.Keys);
			Assert.Contains(1, m_Member.Dealers[1]);
		}

		// no key left: the second clip asks for one
		item2.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_GALLERY_POPUP_KIND.NOHAVE_UNLOCK, csPopupMng_Gallery.POPUP_KIND);
		// After the close, the locked item2 keeps "box_CardOpen" while the unlocked item1 has
		// changed to "box_CardOpen02".
		Click(UnityEngine.Object.FindObjectOfType<csPopupNoHaveUnLockGallery>().gameObject, "bg/bt_close");
		Frames(2);
		Assert.Equal("box_CardOpen", item2.GetComponent<UIButton>().normalSprite);
		Assert.Equal("box_CardOpen02", item1.GetComponent<UIButton>().normalSprite);

		// a dealer not bought: its tab shows the lock and its clips ask to buy it
		GameObject tab2 = GameObject.Find("bt_dealer_2");
		Assert.True(tab2.transform.FindChild("lock").gameObject.activeSelf);
		tab2.SendMessage("OnClick");
		// The selected dealer index changes at once on the click; the bundle reload is waited for
		// next.
		Assert.Equal(2, csGalleryManager.SELECT_DEALER_IDX);
		Assert.True(RunUntil(() => mng.AB_LOADED && csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.NONE));
		Frames(2);
		Assert.Equal("btn_Deller2_01", tab2.GetComponent<UIButton>().normalSprite);
		// the reload reads the server clip list again, not on top of the first
		Assert.Equal(nClips, mng.ARR_SRV_MVLIST.Count);
		// Item 1 now belongs to dealer 2, which the member has not bought, so the click asks for a
		// purchase rather than an unlock.
		item1.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_GALLERY_POPUP_KIND.PURCHASE, csPopupMng_Gallery.POPUP_KIND);
	}
	[Fact]
	public void GalleryMovieDownloadsToTheDataDirAndPlays()
	{
		// No keys are given; clip 1 is unlocked on both server and client before the items are
		// filled, so the wait can expect the play state.
		OpenGallery(0);
		lock (Server.State)
			m_Member.Dealers[1].Add(1);
		csMyInvenData.MYDEALER_INFO.UpdateClearDealer(1, 0);
		GameObject item1 = GalleryItem(1);
		GameObject req = Popup<csPopupMovieGalleryDownLoad_Request>("csPopupMovieGalleryDownLoad_Request");
		GameObject down = Popup<csPopupMovieGalleryDownLoad>("csPopupMovieGalleryDownLoad", "bg/txt_state_part");
		At(down, "bg/bg_progress/progress", typeof(UIProgressBar));
		Popup<csPopupMovieGallery>("csPopupMovieGallery");
		Scenes.Make("2_Cam_Movie", typeof(Camera));
		Scenes.Make("Cam_Default", typeof(Camera));
		Scenes.Make("VideoManager", typeof(MediaPlayerCtrl));
		GameObject play = Scenes.Make("bt_play", typeof(UIButton), typeof(csBtGalleryMovieCtl));
		GameObject pause = Scenes.Make("bt_pause", typeof(UIButton), typeof(csBtGalleryMovieCtl));
		csGalleryManager mng = UnityEngine.Object.FindObjectOfType<csGalleryManager>();
		Assert.True(RunUntil(() => mng.AB_LOADED && csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.NONE && State(item1) == "btn_gallery_play"));

		item1.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_GALLERY_POPUP_KIND.MOVIE_DOWNLOAD_REQUEST, csPopupMng_Gallery.POPUP_KIND);
		// OK on the download request starts the download; the popup kind turns to MOVIE only once
		// it has finished.
		Click(req, "bg/bt_ok");
		Assert.True(RunUntil(() => csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.MOVIE));
		// DataDir is the fresh per-test directory set as persistentDataPath, so the file can only
		// come from this download.
		string file = Path.Combine(DataDir, "ingame_mv_gal_a_bikini_1.mp4");
		Assert.True(File.Exists(file));
		Assert.Equal("DownLoading(100%)", Label(down, "bg/txt_state_part"));
		Assert.Contains("mv_gal_a_bikini_1_code_version:1", File.ReadAllText(Path.Combine(DataDir, "gallery_mvlist.txt")));

		MediaPlayerCtrl player = GameObject.Find("VideoManager").GetComponent<MediaPlayerCtrl>();
		Assert.True(RunUntil(() => player.CUR_STATE == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, 30));
		Assert.Contains(PluginCalls.Log, c => c == "MediaPlayerCtrl.Load(file://" + DataDir + "/ingame_mv_gal_a_bikini_1.mp4)");
		Frames(1);
		// While playing, play is off and pause on; after a pause, play is enabled again.
		Assert.False(play.GetComponent<UIButton>().isEnabled);
		Assert.True(pause.GetComponent<UIButton>().isEnabled);
		pause.SendMessage("OnClick");
		Frames(1);
		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, player.CUR_STATE);
		Assert.True(play.GetComponent<UIButton>().isEnabled);

		// the clip kept in the data dir plays again without a download
		Click(UnityEngine.Object.FindObjectOfType<csPopupMovieGallery>().gameObject, "bg/bt_close");
		Frames(2);
		// The file is already in the data dir, so this click skips the download request and goes
		// straight to MOVIE.
		item1.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_GALLERY_POPUP_KIND.MOVIE, csPopupMng_Gallery.POPUP_KIND);
	}
}

public class DealerChangeTests : ServerTest
{
	/// <summary>
	/// Builds Item_n with its bg and icon; the returned bt_sel carries the state label and check.
	/// Clicking the item previews the dealer, while clicking bt_sel selects or buys her.
	/// </summary>
	static GameObject DealerItem(int n)
	{
		GameObject item = Scenes.Make("Item_" + n, typeof(csBtDealer_MPlay));
		At(item, "bg", typeof(UISprite));
		At(item, "ico", typeof(UISprite));
		GameObject bt = At(item, "bt_sel", typeof(UIButton), typeof(UISprite), typeof(csDealerState));
		At(bt, "lb_state", typeof(UILabel));
		At(bt, "check", typeof(UISprite));
		return bt;
	}

	[Fact]
	public void DealerChangeSelectsAnOwnedDealerAndPreviewsAnother()
	{
		// Dealer 2 is owned on both sides (an empty clip set on the server, PurchaseDealer on the
		// client); dealer 3 stays unowned.
		ResetStatics();
		PluginCalls.Log.Clear();
		GameServer.Member m = LogIn();
		lock (Server.State)
			m.Dealers[2] = new System.Collections.Generic.SortedSet<int>();
		csMyInvenData.MYDEALER_INFO.PurchaseDealer(2);
		Scenes.Load("Scene_DealerChange");
		Popup<csPopupPurchase>("csPopupPurchase");
		Popup<csPopupNetError>("csPopupNetError");
		Scenes.Make("VideoManager", typeof(MediaPlayerCtrl));
		Scenes.Make("Cam_Default", typeof(Camera));
		Scenes.Make("Cam_Movie", typeof(Camera));
		Scenes.Make("DealerPhoto", typeof(csSelectDealerPhoto));
		GameObject bt2 = DealerItem(2), bt3 = DealerItem(3);
		Frames(2);
		string dir = "file://" + DataDir + "/";
		// On load the current dealer's idle movie is loaded from the data dir.
		Assert.Contains("MediaPlayerCtrl.Load(" + dir + "ingame_mv_a_seliddle.mp4)", PluginCalls.Log);
		// Owned-but-unselected and unowned dealers show two different texts.
		Assert.Equal(csLanguageMng.GetText("T_130"), Label(bt2, "lb_state"));
		Assert.Equal(csLanguageMng.GetText("T_308"), Label(bt3, "lb_state"));

		// Selecting dealer 2 must reach the server and, a frame later, show the selected text,
		// disable the button and switch the item's bg to "box_CardOpen".
		bt2.SendMessage("OnClick");
		Assert.True(RunUntil(() => csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX == 2));
		Frames(1);
		lock (Server.State)
			Assert.Equal(2, m.SelectedDealer);
		Assert.Equal(csLanguageMng.GetText("T_129"), Label(bt2, "lb_state"));
		Assert.False(bt2.GetComponent<UIButton>().isEnabled);
		Assert.Equal("box_CardOpen", At(bt2.transform.parent.gameObject, "bg").GetComponent<UISprite>().spriteName);
		// the new dealer's select movie plays once, then her idle movie loops
		Assert.True(RunUntil(() => PluginCalls.Log.Contains("MediaPlayerCtrl.Load(" + dir + "ingame_mv_b_seliddle.mp4)"), 200));
		Assert.Contains("MediaPlayerCtrl.Play(" + dir + "ingame_mv_b_sel.mp4)", PluginCalls.Log);

		// a dealer not owned: her photo previews her movie, her button asks to buy
		Frames(10);
		bt3.transform.parent.SendMessage("OnClick");
		Assert.True(RunUntil(() => PluginCalls.Log.Contains("MediaPlayerCtrl.Load(" + dir + "ingame_mv_c_sel.mp4)"), 60));
		// The buy button of an unowned dealer only opens the purchase popup; the selection stays
		// on dealer 2.
		bt3.SendMessage("OnClick");
		Assert.Equal(csFlagDef.en_DEALERCHANGE_POPUP_KIND.PURCHASE, csPopupMng_DealerChange.POPUP_KIND);
		Assert.Equal(2, csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX);
	}
}
