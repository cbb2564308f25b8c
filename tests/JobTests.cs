/*
 * Walks the game through its title, lobby, panels and dialogs the way a player would, using
 * clicks, key presses and typed text sent through Player. The tests read back three things: the
 * text dump from Player.Show, objects found by Player.Find, and the save data held by GlobalApp.
 * The base class builds the scene and runs one second before every test, so each test begins on
 * the title with fresh English save data. Many checks sit between a click and a Player.Run call,
 * to tell what changes at the click from what lands only after later frames, such as fades,
 * delayed sounds and reward notices. Several tests end with LoadLocalData, to prove the change
 * reached PlayerPrefs and not only memory.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test per job the game does, driven through the host's scene like a person.</summary>
public class JobTests : GameTest
{
	static string Shown { get { return Player.Show(); } }
	/// <summary>
	/// A false On means Player.Find found nothing at that path; the tests use it for buttons and
	/// panels that should be hidden or gone.
	/// </summary>
	static bool On(string path) { return Player.Find(path) != null; }
	/// <summary>
	/// Reads the raw owned count from GlobalApp; the lobby labels show the same value with
	/// thousands separators, so 1000 here is "1,000" in the dump.
	/// </summary>
	static int Cnt(ITEM_ID id) { return App.GetOwnClassItemValue(id); }
	static LocalSaveData Lsd { get { return App.m_lsd; } }
	/// <summary>
	/// Escape acts as the back button: it answers an open dialog with No or OK, or closes the
	/// store.
	/// </summary>
	static void Esc() { Player.PressKey(KeyCode.Escape); }

	[Fact]
	public void Start()
	{
		string s = Shown;
		// Carriage returns are stripped so the newline after the first line matches on any line
		// ending; pnl_intro must be the only screen listed.
		Assert.StartsWith("screens: pnl_intro\n", s.Replace("\r", ""));
		Assert.Contains("pnl_intro/lbl_title: Lanternvale Knights", s);
		Assert.Contains("pnl_intro/btn_initgame/Label: Reset Data", s);
		Assert.Contains("gui    release-1.0.0-1", s);
		Assert.Contains("btn_leader_board (disabled)", s);
		Assert.Contains("btn_achievements (disabled)", s);
		Assert.True(On("btn_play") && On("btn_gplaysvc_login"));
		Assert.False(On("btn_gplaysvc_logout"));

		// The service signs in by itself: the title follows it.
		GooglePlayConnection.Connect();
		// A single Frame is enough for the title to swap login for logout and enable both service
		// buttons.
		Player.Frame();
		Assert.False(On("btn_gplaysvc_login"));
		Assert.True(On("btn_gplaysvc_logout"));
		Assert.DoesNotContain("(disabled)", Shown);
	}

	[Fact]
	public void Play()
	{
		UITexture loading = Gui.m_modal_black_screen.GetComponent<UITexture>();
		Player.Click("btn_play");
		// The input lock and the black screen's alpha are checked at the click itself, before any
		// frame runs, then again once the lobby has loaded.
		Assert.False(App.inputEnabled);
		Assert.True(loading.alpha > 0f);
		Player.Run(1f);
		string s = Shown;
		Assert.StartsWith("screens: pnl_lobby_home,", s);
		Assert.DoesNotContain("pnl_intro", s);
		Assert.Equal(0f, loading.alpha);
		Assert.True(App.inputEnabled);
		// Fresh save data starts with 10 diamonds, 3 bluestars, 1,000 gold and 3 potions in the
		// consume slot; later tests count from these numbers.
		Assert.Contains("lbl_user_diamond: 10\n", s.Replace("\r", ""));
		Assert.Contains("lbl_user_bluestar: 3\n", s.Replace("\r", ""));
		Assert.Contains("lbl_user_gold: 1,000", s);
		Assert.Contains("sprite pnl_common_center_bottom/grp_item_slot/btn_consume_item(Clone)_Consume_Potion: icon_item_consume_potion", s);
		Assert.Contains("btn_consume_item(Clone)_Consume_Potion/lbl_cnt: 3", s);
	}

	[Fact]
	public void PopupDialogs()
	{
		// Yes/No: the quit question on the title; back answers No.
		Esc();
		string s = Shown;
		Assert.Contains("pnl_popup/wdgt_container/lbl_msg: Do you want to quit the game?", s);
		Assert.True(On("pnl_popup/btn_yes") && On("pnl_popup/btn_no"));
		Assert.False(On("pnl_popup/btn_ok") || On("pnl_popup/btn_store"));
		// The second Escape answers No, so after the Run the popup is gone, the manager holds no
		// dialogs and the game has not quit.
		Esc();
		Player.Run(0.5f);
		Assert.False(Player.quit);
		Assert.False(On("pnl_popup"));
		Assert.Equal(0, SingleTon<PopupDlgMgr>.inst.GetCnt());

		// OK: back answers OK.
		GoLobby();
		PopupDlgMgr dlg = SingleTon<PopupDlgMgr>.inst;
		// n_ok counts calls of the OK action, so the value 1 proves that back ran it exactly once.
		int n_ok = 0;
		dlg.ShowOkDlg("ok?", () => n_ok++);
		Player.Frame();
		Assert.True(On("pnl_popup/btn_ok"));
		Assert.False(On("pnl_popup/btn_yes") || On("pnl_popup/btn_no"));
		Esc();
		Player.Run(0.5f);
		Assert.Equal(1, n_ok);
		Assert.False(On("pnl_popup"));

		// Store/No: back answers No; Store runs its action and opens the store's diamond tab.
		int n_store = 0;
		dlg.ShowStoreNoDlg("store?", () => n_store++);
		Player.Frame();
		Assert.True(On("pnl_popup/btn_store") && On("pnl_popup/btn_no"));
		Esc();
		Player.Run(0.5f);
		Assert.Equal(0, n_store);
		Assert.False(On("pnl_store"));
		// Shown again because the Escape above closed the first dialog; this time the store
		// button, not back, runs the action.
		dlg.ShowStoreNoDlg("store?", () => n_store++);
		Player.Click("pnl_popup/btn_store");
		Player.Run(0.5f);
		Assert.Equal(1, n_store);
		s = Shown;
		Assert.Contains("pnl_store/sitem_shop_item_0/lbl_name: Diamond Pouch", s);
		Assert.False(On("pnl_popup"));
		// The store ends on top of the panel stack, on its diamond tab.
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.Store, Gui.PeekPanel());
	}

	[Fact]
	public void StoryReplays()
	{
		Assert.False(On("btn_prologue") || On("btn_epilogue"));
		// Both replay buttons are hidden on fresh data; after the flags are set, the test opens
		// the coupon panel and backs out, so the title is shown again with them.
		App.seenPrologueFirstPlay = true;
		App.winLastBossStage = true;
		Player.Click("btn_coupon");
		Esc();
		Assert.Contains("btn_prologue/Label: Prologue", Shown);
		Assert.Contains("btn_epilogue/Label: Epilogue", Shown);

		Player.Click("btn_prologue");
		Assert.StartsWith("screens: pnl_story_begin", Shown);
		Player.Click("pnl_story_begin/btn_home");
		// Home from a story reaches the title only after the Run, with the game state back at
		// IntroState.
		Player.Run(1f);
		Assert.StartsWith("screens: pnl_intro", Shown);
		Assert.Equal(GAME_STATE_TYPE.IntroState, SingleTon<GameStateMgr>.inst.CurState);

		Player.Click("btn_epilogue");
		Assert.StartsWith("screens: pnl_story_end", Shown);
		Player.Click("pnl_story_end/btn_home");
		Player.Run(1f);
		Assert.StartsWith("screens: pnl_intro", Shown);
		Assert.True(App.inputEnabled);
	}

	[Fact]
	public void ResetGameData()
	{
		// Taking 400 from the starting 1,000 makes the reset visible: No keeps 600 and Yes brings
		// back 1,000.
		App.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, -400, true);
		Player.Click("btn_initgame");
		Assert.Contains("lbl_msg: Reset all game data? This cannot be undone.", Shown);
		Player.Click("pnl_popup/btn_no");
		Player.Run(0.5f);
		Assert.Equal(600, Cnt(ITEM_ID.Wealth_Gold));

		Player.Click("btn_initgame");
		Player.Click("pnl_popup/btn_yes");
		Player.Run(0.5f);
		Assert.Equal(1000, Cnt(ITEM_ID.Wealth_Gold));
		Assert.Contains("NoticeMgr/lbl_notice: Your game data has been reset.", Shown);
		// The reset writes the save key, and LoadLocalData then reads the same 1,000 gold back.
		Assert.True(PlayerPrefs.HasKey("LocalSaveData"));
		App.LoadLocalData();
		Assert.Equal(1000, Cnt(ITEM_ID.Wealth_Gold));
	}

	[Fact]
	public void GooglePlay()
	{
		Player.Click("btn_gplaysvc_login");
		// Login connects at the click, without a Frame; the service buttons then print their
		// target, which Printed captures.
		Assert.True(SingleTon<PlatformMgr>.inst.AosIsGPlaySvcConnected());
		Assert.False(On("btn_gplaysvc_login"));
		Assert.Contains("Google Play games services: leaderboards", Printed(() => Player.Click("btn_leader_board")));
		Assert.Contains("Google Play games services: achievements", Printed(() => Player.Click("btn_achievements")));

		Player.Click("btn_gplaysvc_logout");
		Assert.True(On("btn_gplaysvc_login"));
		Assert.False(On("btn_gplaysvc_logout"));
		// After logout both service buttons are disabled again, as on a fresh title.
		Assert.Contains("btn_leader_board (disabled)", Shown);
		Assert.Contains("btn_achievements (disabled)", Shown);
	}

	[Fact]
	public void FacebookLoginAndInvite()
	{
		Assert.Contains("Facebook: logged in", Printed(() => Player.Click("btn_facebook_login")));
		Assert.True(Facebook.Unity.FB.IsLoggedIn);
		Assert.Contains("Facebook: invite window: Come play Lanternvale Knights with me!", Printed(() => Player.Click("btn_facebook_invite")));
		Assert.Contains("Facebook: logged out", Printed(() => Player.Click("btn_facebook_logout")));
		Assert.False(Facebook.Unity.FB.IsLoggedIn);

		// Inviting while logged out logs in first.
		string s = Printed(() => Player.Click("btn_facebook_invite"));
		// The order in the captured output proves the login ran before the invite window opened.
		Assert.True(s.IndexOf("Facebook: logged in") < s.IndexOf("Facebook: invite window"));
		Assert.True(Facebook.Unity.FB.IsLoggedIn);
	}

	[Fact]
	public void SupportAndHelp()
	{
		// An English player has no support button, and help opens the English manual.
		Assert.False(On("btn_cs"));
		Assert.Contains("OpenURL: https://example.com/lanternvale/manual/en", Printed(() => Player.Click("btn_help")));

		// A Korean player sees the support button.
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		// In the stub, Application.systemLanguage follows CurrentCulture, so the scene is built
		// and run again after the culture changes.
		Scene.Build();
		Player.Run(1f);
		Assert.Contains("OpenURL: https://example.com/lanternvale/support/ko", Printed(() => Player.Click("btn_cs")));
		Assert.Contains("OpenURL: https://example.com/lanternvale/manual/ko", Printed(() => Player.Click("btn_help")));
	}

	[Fact]
	public void Coupon()
	{
		int n_gem = Cnt(ITEM_ID.GEM_SMALL);
		Player.Click("btn_coupon");
		Assert.StartsWith("screens: pnl_coupon", Shown);
		// The code is typed with spaces and capitals, yet it is stored as "welcome" in the handled
		// list, and OK empties the input box.
		Player.Type("pnl_coupon/inp_coupon", " Welcome ");
		Player.Click("pnl_coupon/btn_ok");
		Assert.StartsWith("screens: pnl_intro", Shown);
		Assert.Contains("lbl_notice: Coupon accepted!", Shown);
		Assert.Equal("", Gui.m_pnl_coupon.GetComponent<CouponPanel>().m_inp_coupon.value);
		// The acceptance notice shows at the click, while the 3 diamonds and their notice come
		// only after the Run.
		Player.Run(1f);
		Assert.Equal(n_gem + 3, Cnt(ITEM_ID.GEM_SMALL));
		Assert.Contains("lbl_notice: You got 3 diamonds!", Shown);
		Assert.Contains("welcome", Lsd.l_handled_coupons);
	}

	[Fact]
	public void Crafting()
	{
		GoLobby();
		Player.Click("pnl_common_left_middle/btn_craft");
		Player.Run(0.5f);
		string[] slots = { "btn_ingredient1", "btn_ingredient2", "btn_ingredient3" };
		// Clicking the same first list entry yields sword, then shield, then helmet, so an item
		// placed in a slot leaves the list.
		foreach (string slot in slots)
		{
			Player.Click(slot);
			Player.Click("grd_object_item/sitem_craft_object_item(Clone)_0");
		}
		Assert.Equal(new[] { ITEM_ID.Object_Sword, ITEM_ID.Object_Shield, ITEM_ID.Object_Helmet }, Lsd.l_craft_item_slots.Select(x => x.item_id));
		string s = Shown;
		Assert.Contains("btn_ingredient1/Sprite: icon_item_object_sword", s);
		Assert.Contains("btn_ingredient3/Sprite: icon_item_object_helmet", s);
		Assert.False(On("grp_object_item_dlg"));

		// Crafting takes one bluestar at once, from 3 to 2, and locks input until the result has
		// been shown.
		Player.Click("pnl_craft/btn_craft");
		Assert.Equal(2, Cnt(ITEM_ID.Wealth_Bluestar));
		Assert.Contains("lbl_user_bluestar: 2", Shown);
		Assert.False(App.inputEnabled);
		// After 3.5 seconds the result card shows a level 3 Armor; 2 more seconds close it and
		// give input back.
		Player.Run(3.5f);
		s = Shown;
		Assert.Contains("lbl_item_name: Armor", s);
		Assert.Contains("lbl_item_lv: Lv.3", s);
		Assert.Contains("spr_item_icon: icon_item_object_armor", s);
		Player.Run(2f);
		Assert.True(App.inputEnabled);
		Assert.False(On("grp_get_item"));
		Assert.True(On("btn_ingredient1"));

		// Owned objects were sword, shield, helmet and boots; crafting spends three and adds the
		// armor, so 4 - 3 + 1 = 2 remain after the reload.
		App.LoadLocalData();
		Assert.Empty(Lsd.l_craft_item_slots);
		Assert.Equal(2, Cnt(ITEM_ID.Wealth_Bluestar));
		Assert.Equal(new[] { "Object_Boots:1", "Object_Armor:3" }, Lsd.l_own_object_items.Select(x => x.item_id + ":" + (int)x.n_lv));

		// Reset gives a slot item back.
		Player.Click("btn_ingredient1");
		Player.Click("grd_object_item/sitem_craft_object_item(Clone)_0");
		Assert.Single(Lsd.l_craft_item_slots);
		// Reset returns the slot's item to owned, so the count stays at 2.
		Player.Click("pnl_craft/btn_reset");
		Assert.Empty(Lsd.l_craft_item_slots);
		Assert.Equal(2, Lsd.l_own_object_items.Count);
		Assert.DoesNotContain("btn_ingredient1/Sprite", Shown);
	}

	[Fact]
	public void ItemScreen()
	{
		GoLobby();
		Player.Click("pnl_common_left_middle/btn_item");
		string s = Shown;
		// Fresh data wears the potion (sitem_item_0 carries the wear mark) and not the elixir.
		Assert.Contains("pnl_item/grd_item/sitem_item_1: icon_item_consume_elixir", s);
		Assert.Contains("sitem_item_0/spr_wear: icon_wear", s);
		Assert.DoesNotContain("sitem_item_1/spr_wear", s);

		// A consume click toggles: the elixir is added after the potion, then a potion click
		// removes the potion, and the lobby buttons follow each change.
		Player.Click("grd_item/sitem_item_1");
		Assert.Equal(new[] { ITEM_ID.Consume_Potion, ITEM_ID.Consume_Elixir }, Lsd.l_consume_item_slots);
		Assert.Contains("sitem_item_1/spr_wear: icon_wear", Shown);
		Assert.True(On("btn_consume_item(Clone)_Consume_Elixir"));
		Player.Click("grd_item/sitem_item_0");
		Assert.Equal(new[] { ITEM_ID.Consume_Elixir }, Lsd.l_consume_item_slots);
		Assert.DoesNotContain("sitem_item_0/spr_wear", Shown);
		Assert.False(On("btn_consume_item(Clone)_Consume_Potion"));

		Player.Click("pnl_item/btn_tabequip");
		// The equip grid shows the four owned objects, with boots at index 3. Equipping the sword
		// removes it from the grid, so index 3 disappears; unequipping puts the sword back at the
		// end.
		Assert.Contains("pnl_item/grd_item/sitem_item_3: icon_item_object_boots", Shown);
		Assert.False(On("btn_consume_item(Clone)_Consume_Elixir"));
		Player.Click("grd_item/sitem_item_0");
		Assert.Equal(ITEM_ID.Object_Sword, Lsd.l_equip_item_slots.Single().item_id);
		s = Shown;
		Assert.Contains("btn_equip_item(Clone)_Object_Sword/lbl_item_lv: Lv.1", s);
		Assert.DoesNotContain("sitem_item_3", s);
		Player.Click("btn_equip_item(Clone)_Object_Sword");
		Assert.Empty(Lsd.l_equip_item_slots);
		Assert.False(On("btn_equip_item(Clone)_Object_Sword"));
		Assert.Contains("pnl_item/grd_item/sitem_item_3: icon_item_object_sword", Shown);

		// After the reload the consume and equip changes remain, and all 4 objects are still
		// owned.
		App.LoadLocalData();
		Assert.Equal(new[] { ITEM_ID.Consume_Elixir }, Lsd.l_consume_item_slots);
		Assert.Empty(Lsd.l_equip_item_slots);
		Assert.Equal(4, Lsd.l_own_object_items.Count);
	}

	[Fact]
	public void Album()
	{
		GoLobby();
		Assert.False(On("btn_albumn"));
		// The album button is hidden in the lobby, so the panel's handler is called directly.
		Gui.m_pnl_common_left_middle.GetComponent<CommonLeftMiddlePanel>().OnBtnAlbumn();
		Player.Frame();
		Assert.StartsWith("screens: pnl_lobby_common_left_top, pnl_albumn", Shown);
		Assert.True(On("map_albumn") && On("cam_albumn"));
		Assert.False(On("map_field") || On("cam_hero"));
		Transform grd = Player.Find("grd_albumn").transform;
		Assert.Equal(new[] { "cha_knight", "cha_archer", "cha_wizard", "cha_priest" }, Enumerable.Range(0, grd.childCount).Select(i => grd.GetChild(i).name));

		// The centered character grows to scale 1.5 and plays attack. Centering another sends the
		// first back to scale 1 and idle.
		Player.Center("grd_albumn/cha_archer");
		Player.Run(0.3f);
		GameObject archer = Player.Find("grd_albumn/cha_archer");
		Assert.Contains("pnl_albumn/lbl_char_name: cha_archer", Shown);
		Assert.Equal(1.5f, archer.transform.localScale.x, 3);
		Assert.True(archer.GetComponentInChildren<Animation>().IsPlaying("attack"));

		Player.Center("grd_albumn/cha_wizard");
		Player.Run(0.3f);
		Assert.Contains("lbl_char_name: cha_wizard", Shown);
		Assert.Equal(1f, archer.transform.localScale.x, 3);
		Assert.True(archer.GetComponentInChildren<Animation>().IsPlaying("idle"));
		Assert.True(Player.Find("grd_albumn/cha_wizard").GetComponentInChildren<Animation>().IsPlaying("attack"));

		// Home empties the grid and swaps the album map and camera back for the hero ones.
		Player.Click("pnl_albumn/btn_home");
		Assert.StartsWith("screens: pnl_lobby_home", Shown);
		Assert.True(On("map_hero") && On("cam_hero"));
		Assert.False(On("map_albumn") || On("cam_albumn"));
		Assert.Equal(0, grd.childCount);
	}

	[Fact]
	public void VideoAdReward()
	{
		GoLobby();
		Player.Click("btn_video_ad");
		VideoAdPanel pnl = Gui.m_pnl_video_ad.GetComponent<VideoAdPanel>();
		ITEM_ID id = pnl.m_item_id;
		int n = pnl.m_item_value, n_before = Cnt(id);
		// Substring(7) drops the seven characters of "Wealth_", so Wealth_Gold gives "gold", the
		// name the icons and labels use.
		string name = id.ToString().Substring(7).ToLowerInvariant();
		Player.Run(0.5f);
		string s = Shown;
		Assert.StartsWith("screens: pnl_video_ad", s);
		Assert.Contains("lbl_msg: Great chance! Watch a video for a reward.", s);
		Assert.Contains("spr_item_icon: icon_item_wealth_" + name, s);
		// Item and amount are read from the panel, so the checks hold for whichever reward it
		// shows.
		Assert.Contains("pnl_video_ad/lbl_item_value: " + n.ToString("#,##0"), s);
		Assert.True(n > 0);

		Assert.Contains("Unity Ads: rewardedVideo watched to the end", Printed(() => Player.Click("pnl_video_ad/btn_playvideo")));
		Assert.StartsWith("screens: pnl_lobby_home", Shown);
		// The count is unchanged right after the ad; the reward lands after the Run. The notice
		// says "gold" for gold and a plural for others, such as "5 bluestars".
		Assert.Equal(n_before, Cnt(id));
		Player.Run(1f);
		Assert.Equal(n_before + n, Cnt(id));
		s = Shown;
		Assert.Contains("lbl_user_" + name + ": " + string.Format("{0:n0}", n_before + n), s);
		string what = id == ITEM_ID.Wealth_Gold ? "gold" : name + "s";
		Assert.Contains("lbl_notice: You got " + n + " " + what + "!", s);

		// Cancel: no ad, no reward.
		Player.Click("btn_video_ad");
		Assert.DoesNotContain("Unity Ads", Printed(() => Player.Click("pnl_video_ad/btn_cancel")));
		Player.Run(1.5f);
		Assert.StartsWith("screens: pnl_lobby_home", Shown);
		// A canceled ad adds nothing: the count stays at the rewarded total.
		Assert.Equal(n_before + n, Cnt(id));
	}

	[Fact]
	public void ActionReward()
	{
		GoLobby();
		Player.Click("btn_rate");
		string s = Shown;
		Assert.StartsWith("screens: pnl_action_reward", s);
		Assert.Contains("lbl_msg: Do you enjoy the game? Please rate it!", s);
		Assert.DoesNotContain("lbl_item_value", s);
		Assert.Contains("OpenURL: https://example.com/lanternvale/rate", Printed(() => Player.Click("pnl_action_reward/btn_rate")));
		// Rating sets rewardedFirstRate but leaves bluestars at the starting 3, and its panel
		// shows no amount.
		Assert.True(App.rewardedFirstRate);
		Player.Run(1.5f);
		Assert.StartsWith("screens: pnl_lobby_home", Shown);
		Assert.Equal(3, Cnt(ITEM_ID.Wealth_Bluestar));

		// Each row holds the lobby button, the expected message and the last part of the page URL.
		string[,] acts = { { "btn_facebook_like", "Like us on Facebook and get bluestars!", "like" }, { "btn_twitter_follow", "Follow us on Twitter and get bluestars!", "follow" } };
		for (int i = 0; i < 2; i++)
		{
			Player.Click("pnl_lobby_home/" + acts[i, 0]);
			s = Shown;
			Assert.Contains("lbl_msg: " + acts[i, 1], s);
			Assert.Contains("lbl_item_value: 5", s);
			Assert.Contains("spr_item_icon: icon_item_wealth_bluestar", s);
			Assert.Contains("OpenURL: https://example.com/lanternvale/" + acts[i, 2], Printed(() => Player.Click("pnl_action_reward/btn_rate")));
			Player.Run(1f);
			// Each action adds 5, so the count goes from 3 to 8 after the like and from 8 to 13
			// after the follow.
			Assert.Equal(8 + 5 * i, Cnt(ITEM_ID.Wealth_Bluestar));
			Assert.Contains("lbl_notice: You got 5 bluestars!", Shown);
		}
		Assert.True(App.rewardedFacebookLike && App.rewardedTwitterFollow);

		// Cancel: no page, no reward.
		Player.Click("pnl_lobby_home/btn_facebook_like");
		Assert.DoesNotContain("OpenURL", Printed(() => Player.Click("pnl_action_reward/btn_cancel")));
		Player.Run(1.5f);
		Assert.StartsWith("screens: pnl_lobby_home", Shown);
		// A cancel after both rewards opens no page and keeps 13 bluestars.
		Assert.Equal(13, Cnt(ITEM_ID.Wealth_Bluestar));

		// The three reward flags survive a reload.
		App.LoadLocalData();
		Assert.True(App.rewardedFirstRate && App.rewardedFacebookLike && App.rewardedTwitterFollow);
	}

	[Fact]
	public void HeroScreen()
	{
		GoLobby();
		Player.Click("btn_hero");
		Player.Run(1f);
		Assert.StartsWith("screens: pnl_lobby_common_left_top, pnl_hero", Shown);
		// The sound is picked out by its clip name from all of the sound manager's sources.
		AudioSource snd = SingleTon<SoundMgr>.inst.gameObject.GetComponentsInChildren<AudioSource>().Single(x => x.clip != null && x.clip.name == "snd_efx_widget_appear");
		Player.Click("pnl_hero/btn_levelup");
		// Silent at the click but playing 0.3 seconds later, so level-up plays this sound with a
		// delay of at most that long.
		Assert.False(snd.isPlaying);
		Player.Run(0.3f);
		Assert.True(snd.isPlaying);

		Player.Click("pnl_hero/btn_home");
		Assert.StartsWith("screens: pnl_lobby_home", Shown);
		// Home from the hero screen brings back the field map, with neither the hero nor the album
		// map present.
		Assert.True(On("map_field"));
		Assert.False(On("map_hero") || On("map_albumn"));
	}

	[Fact]
	public void Stage()
	{
		GoLobby();
		Player.Click("pnl_common_right_middle/btn_adventure");
		Assert.Contains("pnl_stage_battle", Shown);
		Assert.Equal(GAME_STATE_TYPE.StageState, SingleTon<GameStateMgr>.inst.CurState);
		// Inactive objects are included, and both animations must run in battle; pause disables
		// them and resume enables them again.
		var fsm = SingleTon<FieldCharacterMgr>.inst.gameObject.GetComponentsInChildren<Animation>(true);
		Assert.Equal(2, fsm.Count);
		Assert.All(fsm, x => Assert.True(x.enabled));

		Player.Click("pnl_stage_battle/btn_pause");
		Assert.StartsWith("screens: pnl_pause_game", Shown);
		Assert.All(fsm, x => Assert.False(x.enabled));
		Player.Click("pnl_pause_game/btn_resume");
		Assert.Contains("pnl_stage_battle", Shown);
		Assert.All(fsm, x => Assert.True(x.enabled));

		// The store over the stage, and back to the battle.
		SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg("store?");
		Player.Click("pnl_popup/btn_store");
		Player.Run(0.5f);
		Assert.Contains("pnl_store", Shown);
		Assert.Contains("sitem_shop_item_0/lbl_name: Diamond Pouch", Shown);
		// Escape closes the store and returns to the running battle, still in StageState.
		Esc();
		string s = Shown;
		Assert.Contains("pnl_stage_battle", s);
		Assert.DoesNotContain("pnl_store", s);
		Assert.Equal(GAME_STATE_TYPE.StageState, SingleTon<GameStateMgr>.inst.CurState);
		Assert.All(fsm, x => Assert.True(x.enabled));
	}

	[Fact]
	public void StoreScreen()
	{
		GoLobby();
		Player.Click("pnl_common_left_middle/btn_store");
		string s = Shown;
		Assert.Contains("pnl_store", s);
		Assert.Contains("sitem_shop_item_0/lbl_name: Diamond Pouch", s);
		Assert.Contains("sitem_shop_item_1/lbl_cost: 5,000 Cash", s);
		// The diamond tab lists two items; each shows its cost with its currency and the diamonds
		// owned, 10 on fresh data.
		Assert.Contains("sitem_shop_item_1/lbl_own_value: 10", s);
		Assert.DoesNotContain("sitem_shop_item_2", s);

		Player.Click("pnl_store/btn_tabgold");
		s = Shown;
		Assert.Contains("sitem_shop_item_0/lbl_name: Gold Pouch", s);
		Assert.Contains("sitem_shop_item_1/lbl_item_value: 10,000", s);
		Assert.Contains("sitem_shop_item_1/lbl_cost: 25 Diamond", s);
		// On the gold tab the owned value is the starting 1,000 gold, and no diamond item remains.
		Assert.Contains("sitem_shop_item_0/lbl_own_value: 1,000", s);
		Assert.DoesNotContain("Diamond Pouch", s);
		Assert.DoesNotContain("sitem_shop_item_2", s);
	}

	[Fact]
	public void CountersAndRewards()
	{
		GoLobby();
		Player.Click("btn_hero");
		GameObject rarity = Player.Find("pnl_hero/grp_rarity");
		Gui.UpdateRarityStars(rarity, 3);
		Player.Frame();
		// Three stars leave three children of grp_rarity active, the last being spr_rarity_2,
		// while spr_rarity_3 is not found.
		Assert.Equal(3, rarity.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Assert.Contains("grp_rarity/spr_rarity_2: icon_star_silver", Shown);
		Assert.False(On("spr_rarity_3"));

		Gui.UpdateAndNoticeReward(ITEM_ID.Wealth_Gold, 500);
		Player.Frame();
		// One frame later the label still reads 1,000; the count, the label and the notice show
		// the 500 only after the Run.
		Assert.Contains("lbl_user_gold: 1,000", Shown);
		Player.Run(1f);
		Assert.Equal(1500, Cnt(ITEM_ID.Wealth_Gold));
		Assert.Contains("lbl_user_gold: 1,500", Shown);
		Assert.Contains("lbl_notice: You got 500 gold!", Shown);

		Player.Click("pnl_hero/btn_home");
		Player.Click("pnl_common_right_middle/btn_adventure");
		Gui.SetRewardGold(12345);
		Gui.SetStageNum(7);
		Player.Frame();
		// Both values are shown as given, with the reward using thousands separators.
		Assert.Contains("grp_reward_coin/lbl_reward_gold: 12,345", Shown);
		Assert.Contains("pnl_stage_battle/lbl_stage_num: 7", Shown);
	}

	[Fact]
	public void AssetPool()
	{
		ResourcesAssetMgr res = SingleTon<ResourcesAssetMgr>.inst;
		const string path = "Sound/snd_gui_tap";
		// Get looks up ExportedAssets/ plus the path and keeps what it found. A newly registered
		// asset is seen only after Del drops that entry or ClearAll empties them all: first,
		// first, second, second, then third.
		Object first = res.Get(path);
		Assert.IsType<AudioClip>(first);
		AudioClip second = new AudioClip(), third = new AudioClip();
		Resources.Register("ExportedAssets/" + path, second);
		Assert.Same(first, res.Get(path));
		res.Del(path);
		Assert.Same(second, res.Get(path));
		Resources.Register("ExportedAssets/" + path, third);
		Assert.Same(second, res.Get(path));
		res.ClearAll();
		Assert.Same(third, res.Get(path));
		// An unknown path gives null.
		Assert.Null(res.Get("Sound/none"));
	}

	[Fact]
	public void Quit()
	{
		App.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, 234);
		// Adding the 234 gold has not written the save key yet.
		Assert.False(PlayerPrefs.HasKey("LocalSaveData"));
		Esc();
		Player.Click("pnl_popup/btn_yes");
		Assert.False(Player.quit);
		Player.Run(0.5f);
		// Yes quits only after the Run, and by then the save holds 1,000 + 234 = 1,234 gold.
		Assert.True(Player.quit);
		App.LoadLocalData();
		Assert.Equal(1234, Cnt(ITEM_ID.Wealth_Gold));
	}
}
