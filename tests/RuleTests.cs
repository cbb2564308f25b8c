using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: navigation and back key, popups, coupons, crafting, the bottom
/// bar, the state stack, the save data, the data tables, the album and the reward notice.
/// </summary>
public class RuleTests : GameTest
{
	static GameStateMgr States { get { return SingleTon<GameStateMgr>.inst; } }
	static PopupDlgMgr Popup { get { return SingleTon<PopupDlgMgr>.inst; } }
	static CommonCenterBottomPanel Bar { get { return Gui.m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>(); } }

	static bool Shown(string path) { return Player.Find(path) != null; }

	/// <summary>The back key, then time for a popup to close.</summary>
	static void Back()
	{
		Player.PressKey(KeyCode.Escape);
		Player.Run(0.5f);
	}

	/// <summary>The message of the popup in view, null when none is.</summary>
	static string PopupMsg()
	{
		return Shown("pnl_popup") ? Popup.m_lbl_msg.text : null;
	}

	static void AssertScreen(GAME_STATE_TYPE state, GuiMgr.GAME_PANEL_TYPE panel, string pnl)
	{
		Assert.Equal(state, States.CurState);
		Assert.Equal(panel, Gui.PeekPanel());
		Assert.True(Shown(pnl), pnl + " not shown");
	}

	[Fact]
	public void NavigationAndBackKey()
	{
		// Title: back asks to quit; No keeps the game running on the title.
		Back();
		Assert.Equal("Do you want to quit the game?", PopupMsg());
		Back();
		Assert.Null(PopupMsg());
		Assert.False(Player.quit);
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Intro, "pnl_intro");

		// Coupon over the title: back returns to the title without asking to quit.
		Player.Click("btn_coupon");
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Coupon, "pnl_coupon");
		Back();
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Intro, "pnl_intro");
		Assert.False(Shown("pnl_coupon"));
		Assert.Null(PopupMsg());

		// Story begin and end: back returns to the title.
		App.seenPrologueFirstPlay = true;
		App.winLastBossStage = true;
		Player.Click("btn_coupon");
		Back();
		Player.Click("btn_prologue");
		AssertScreen(GAME_STATE_TYPE.StoryBeginState, GuiMgr.GAME_PANEL_TYPE.StoryBegin, "pnl_story_begin");
		Back();
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Intro, "pnl_intro");
		Player.Click("btn_epilogue");
		AssertScreen(GAME_STATE_TYPE.StoryEndState, GuiMgr.GAME_PANEL_TYPE.StoryEnd, "pnl_story_end");
		Back();
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Intro, "pnl_intro");
		Assert.Null(PopupMsg());

		// Lobby: back from the store pops to home.
		GoLobby();
		AssertScreen(GAME_STATE_TYPE.LobbyState, GuiMgr.GAME_PANEL_TYPE.LobbyHome, "pnl_lobby_home");
		Player.Click("pnl_common_left_middle/btn_store");
		AssertScreen(GAME_STATE_TYPE.LobbyState, GuiMgr.GAME_PANEL_TYPE.Store, "pnl_store");
		Back();
		AssertScreen(GAME_STATE_TYPE.LobbyState, GuiMgr.GAME_PANEL_TYPE.LobbyHome, "pnl_lobby_home");
		Assert.False(Shown("pnl_store"));

		// Three screens deep: PeekPrevPanel is the one just under the top, and back unwinds in order.
		Player.Click("btn_hero");
		Gui.PushPanel(GuiMgr.GAME_PANEL_TYPE.Store);
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.Hero, Gui.PeekPrevPanel());
		Back();
		AssertScreen(GAME_STATE_TYPE.LobbyState, GuiMgr.GAME_PANEL_TYPE.Hero, "pnl_hero");
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.LobbyHome, Gui.PeekPrevPanel());
		Back();
		AssertScreen(GAME_STATE_TYPE.LobbyState, GuiMgr.GAME_PANEL_TYPE.LobbyHome, "pnl_lobby_home");
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.None, Gui.PeekPrevPanel());

		// Back on home leaves the lobby for the title.
		Back();
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Intro, "pnl_intro");
		Assert.False(Shown("pnl_lobby_home"));

		// Stage: back on the battle pauses, on pause resumes, on Store or Item pops to the battle.
		GoLobby();
		Player.Click("pnl_common_right_middle/btn_adventure");
		AssertScreen(GAME_STATE_TYPE.StageState, GuiMgr.GAME_PANEL_TYPE.StageBattle, "pnl_stage_battle");
		Back();
		AssertScreen(GAME_STATE_TYPE.StageState, GuiMgr.GAME_PANEL_TYPE.PauseGame, "pnl_pause_game");
		Back();
		AssertScreen(GAME_STATE_TYPE.StageState, GuiMgr.GAME_PANEL_TYPE.StageBattle, "pnl_stage_battle");
		foreach (GuiMgr.GAME_PANEL_TYPE over in new[] { GuiMgr.GAME_PANEL_TYPE.Store, GuiMgr.GAME_PANEL_TYPE.Item })
		{
			Gui.PushPanel(over);
			Assert.Equal(over, Gui.PeekPanel());
			Back();
			AssertScreen(GAME_STATE_TYPE.StageState, GuiMgr.GAME_PANEL_TYPE.StageBattle, "pnl_stage_battle");
		}
		Assert.Null(PopupMsg());
	}

	[Fact]
	public void PopupStack_BackAnswersAndStore()
	{
		GoLobby();
		int ok = 0, yes = 0, no = 0, store_yes = 0;

		// Back with a popup open answers the popup, not the screen (home would leave the lobby).
		Popup.ShowOkDlg("ok?", () => ok++);
		Back();
		Assert.Equal(1, ok);
		Assert.Equal(0, Popup.GetCnt());
		AssertScreen(GAME_STATE_TYPE.LobbyState, GuiMgr.GAME_PANEL_TYPE.LobbyHome, "pnl_lobby_home");

		// Yes/No: back is No, never Yes.
		Popup.ShowYesNoDlg("yes or no?", () => yes++, () => no++);
		Assert.True(Shown("pnl_popup/btn_yes") && Shown("pnl_popup/btn_no") && !Shown("pnl_popup/btn_ok"));
		Back();
		Assert.Equal((0, 1), (yes, no));
		Assert.Equal(0, Popup.GetCnt());
		AssertScreen(GAME_STATE_TYPE.LobbyState, GuiMgr.GAME_PANEL_TYPE.LobbyHome, "pnl_lobby_home");

		// Store/No: back is No, the store action does not run and no store opens.
		Popup.ShowStoreNoDlg("store?", () => store_yes++);
		Assert.True(Shown("pnl_popup/btn_store") && Shown("pnl_popup/btn_no") && !Shown("pnl_popup/btn_yes"));
		Back();
		Assert.Equal(0, store_yes);
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.LobbyHome, Gui.PeekPanel());

		// Store: act_yes runs, then the store opens over home on its diamond tab.
		Gui.SetStorePanelFirstTab(STORE_PANEL_TAB.gold);
		Popup.ShowStoreNoDlg("store?", () => store_yes++);
		Player.Click("pnl_popup/btn_store");
		Assert.Equal(1, store_yes);
		Player.Run(0.5f);
		Assert.Equal(0, Popup.GetCnt());
		AssertScreen(GAME_STATE_TYPE.LobbyState, GuiMgr.GAME_PANEL_TYPE.Store, "pnl_store");
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.LobbyHome, Gui.PeekPrevPanel());
		string screen = Player.Show();
		Assert.Contains("lbl_item_value: 60", screen);
		Assert.DoesNotContain("lbl_item_value: 30", screen);
		Assert.Contains("lbl_own_value: 10", screen);
	}

	[Fact]
	public void Coupon_States()
	{
		Player.Click("btn_coupon");
		string[] msgs = {
			"nosuchcode", "This coupon code is invalid.",
			"oldgift", "This coupon code is not valid now.",
			"futuregift", "This coupon code is not valid now.",
		};
		for (int i = 0; i < msgs.Length; i += 2)
		{
			Player.Type("pnl_coupon/inp_coupon", msgs[i]);
			Player.Click("pnl_coupon/btn_ok");
			Assert.Equal(msgs[i + 1], PopupMsg());
			Assert.Equal("", Player.Find("inp_coupon").GetComponent<UIInput>().value);
			Player.Click("pnl_popup/btn_ok");
			Player.Run(0.5f);
			Assert.Equal(GuiMgr.GAME_PANEL_TYPE.Coupon, Gui.PeekPanel());
		}
		Assert.Empty(App.m_lsd.l_handled_coupons);

		// Trimmed and lower-cased: accepted, no dialog, kept as handled and saved at once.
		Player.Type("pnl_coupon/inp_coupon", " WELCOME ");
		Player.Click("pnl_coupon/btn_ok");
		Assert.Null(PopupMsg());
		Assert.Equal(new[] { "welcome" }, App.m_lsd.l_handled_coupons);
		App.LoadLocalData();
		Assert.Equal(new[] { "welcome" }, App.m_lsd.l_handled_coupons);

		// The second time it is handled.
		Player.Run(1.5f);
		Player.Click("btn_coupon");
		Player.Type("pnl_coupon/inp_coupon", "welcome");
		Player.Click("pnl_coupon/btn_ok");
		Assert.Equal("This coupon code has already been used.", PopupMsg());
		Assert.Single(App.m_lsd.l_handled_coupons);
	}

	[Fact]
	public void Craft_Rules()
	{
		GoLobby();
		Player.Click("pnl_common_left_middle/btn_craft");
		Player.Run(0.5f);
		List<OwnItemObscured> own = App.m_lsd.l_own_object_items;
		List<OwnItemObscured> slots = App.m_lsd.l_craft_item_slots;
		OwnItemObscured sword = own[0], shield = own[1], helmet = own[2], boots = own[3];

		// A filled slot swaps its item back to the owned items.
		App.PutCraftSlot(0, sword.uid);
		App.PutCraftSlot(0, shield.uid);
		Assert.Equal(new[] { shield.uid }, slots.Select(x => x.uid));
		Assert.Contains(sword, own);
		Assert.DoesNotContain(shield, own);
		Assert.Equal(3, own.Count);

		// Fewer than three slots: an OK dialog, nothing spent.
		App.PutCraftSlot(1, sword.uid);
		Player.Click("pnl_craft/btn_craft");
		Assert.Equal("Put an item in all three slots.", PopupMsg());
		Assert.True(Shown("pnl_popup/btn_ok") && !Shown("pnl_popup/btn_store"));
		Back();
		Assert.Equal(3, App.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		Assert.Equal(2, slots.Count);

		// A recipe matches in any order; its level is the highest slot level plus one.
		App.PutCraftSlot(2, helmet.uid);
		Assert.Equal(ITEM_ID.Object_Armor, SingleTon<DbMgr>.inst.GetCraftedItem());
		Assert.Equal(3, SingleTon<DbMgr>.inst.GetCraftedItemLevel());

		// No bluestars: a Store/No dialog, no bluestar spent, the slots kept, nothing crafted.
		Assert.Equal(0, App.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, -99));
		Player.Click("pnl_craft/btn_craft");
		Assert.Equal("Not enough bluestars. Visit the store?", PopupMsg());
		Assert.True(Shown("pnl_popup/btn_store") && Shown("pnl_popup/btn_no"));
		Back();
		Player.Run(4f);
		Assert.Equal(0, App.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		Assert.Equal(3, slots.Count);
		Assert.Single(own);
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.Craft, Gui.PeekPanel());

		// Reset gives the slot items back, the same ones.
		Player.Click("pnl_craft/btn_reset");
		Assert.Empty(slots);
		Assert.Equal(new[] { sword.uid, shield.uid, helmet.uid, boots.uid }.OrderBy(x => x), own.Select(x => x.uid).OrderBy(x => x));

		// No recipe: the first slot's item comes out.
		App.PutCraftSlot(0, boots.uid);
		App.PutCraftSlot(1, sword.uid);
		App.PutCraftSlot(2, shield.uid);
		Assert.Equal(ITEM_ID.Object_Boots, SingleTon<DbMgr>.inst.GetCraftedItem());
		Assert.Equal(2, SingleTon<DbMgr>.inst.GetCraftedItemLevel());
	}

	static int BarButtons()
	{
		int n = 0;
		foreach (Transform child in Bar.m_grp_item_slot.transform)
			if (child.gameObject.activeSelf && child.name.StartsWith("btn_")) n++;
		return n;
	}

	[Fact]
	public void BottomBar_FourSlotLimits()
	{
		GoLobby();
		List<ITEM_ID> consume = App.m_lsd.l_consume_item_slots;
		ITEM_ID[] ids = { ITEM_ID.Consume_Potion, ITEM_ID.Consume_Elixir, ITEM_ID.Consume_Bomb, ITEM_ID.GEM_SMALL };

		// Duplicates are ignored; a fifth consume item is refused.
		Bar.OnBtnConsumeItemWearOn(ITEM_ID.Consume_Potion);
		Assert.Equal(new[] { ITEM_ID.Consume_Potion }, consume);
		foreach (ITEM_ID id in ids) Bar.OnBtnConsumeItemWearOn(id);
		Bar.OnBtnConsumeItemWearOn(ITEM_ID.GEM_MEDIUM);
		Assert.Equal(ids, consume);
		Assert.Equal(4, BarButtons());

		// Off, then off again from an empty bar: nothing happens.
		foreach (ITEM_ID id in ids) Bar.OnBtnConsumeItemWearOff(id);
		Bar.OnBtnConsumeItemWearOff(ITEM_ID.Consume_Potion);
		Assert.Empty(consume);
		Assert.Equal(0, BarButtons());

		// Equip: four worn, the same one twice ignored, a fifth refused and kept owned.
		List<OwnItemObscured> own = App.m_lsd.l_own_object_items;
		List<OwnItemObscured> equip = App.m_lsd.l_equip_item_slots;
		string[] uids = own.Select(x => x.uid).ToArray();
		Bar.OnBtnEquipItemWearOn(uids[0]);
		Bar.OnBtnEquipItemWearOn(uids[0]);
		Assert.Single(equip);
		foreach (string uid in uids.Skip(1)) Bar.OnBtnEquipItemWearOn(uid);
		App.AddOwnObjectItem(ITEM_ID.Object_Ring, 1);
		string ring = own.Single().uid;
		Bar.OnBtnEquipItemWearOn(ring);
		Assert.Equal(uids, equip.Select(x => x.uid));
		Assert.Equal(ring, own.Single().uid);
		Assert.Equal(4, BarButtons());

		// Off from an empty equip bar: nothing happens.
		foreach (string uid in uids) Bar.OnBtnEquipItemWearOff(uid);
		Assert.Equal(5, own.Count);
		Bar.OnBtnEquipItemWearOff(ring);
		Bar.OnBtnEquipItemWearOff(uids[0]);
		Assert.Empty(equip);
		Assert.Equal(5, own.Count);
		Assert.Equal(0, BarButtons());
	}

	[Fact]
	public void StateStack_WithAndWithoutLoading()
	{
		float Alpha() { return Gui.m_modal_black_screen.GetComponent<UITexture>().alpha; }

		// One state: back does nothing, with or without the loading screen.
		States.BackwardState(true);
		States.BackwardState();
		Assert.True(App.inputEnabled);
		Player.Run(1f);
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Intro, "pnl_intro");
		Assert.Equal(0f, Alpha());

		// Without loading, the change is at once.
		States.ForwardState(GAME_STATE_TYPE.StoryBeginState, false);
		AssertScreen(GAME_STATE_TYPE.StoryBeginState, GuiMgr.GAME_PANEL_TYPE.StoryBegin, "pnl_story_begin");

		// With loading: input off, the change after the fade-in, input on after the fade-out.
		States.BackwardState(true);
		Assert.False(App.inputEnabled);
		Assert.Equal(GAME_STATE_TYPE.StoryBeginState, States.CurState);
		Player.Run(0.2f);
		Assert.Equal(GAME_STATE_TYPE.StoryBeginState, States.CurState);
		Assert.True(Shown("pnl_story_begin"));
		Assert.True(Alpha() > 0.3f);
		Player.PressKey(KeyCode.Escape);
		Assert.Equal(GAME_STATE_TYPE.StoryBeginState, States.CurState);
		Player.Run(0.2f);
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Intro, "pnl_intro");
		Assert.False(App.inputEnabled);
		Player.Run(0.3f);
		Assert.True(App.inputEnabled);
		Assert.Equal(0f, Alpha());
		Assert.Null(PopupMsg());
		AssertScreen(GAME_STATE_TYPE.IntroState, GuiMgr.GAME_PANEL_TYPE.Intro, "pnl_intro");
	}

	[Fact]
	public void LocalData_SaveLoadReset()
	{
		// Saved values survive a new scene.
		App.AddOwnObjectItem(ITEM_ID.Object_Ring, 5);
		App.AddConsumeItemOnSlot(ITEM_ID.Consume_Elixir);
		App.winLastBossStage = true;
		App.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, 234);
		App.AddOwnClassItemValue(ITEM_ID.Consume_Elixir, 4);
		App.SaveLocalData();
		string ring = App.m_lsd.l_own_object_items.Last().uid;
		Scene.Build();
		Player.Run(1f);
		Assert.Equal(1234, App.GetOwnClassItemValue(ITEM_ID.Wealth_Gold));
		Assert.Equal(5, App.GetOwnClassItemValue(ITEM_ID.Consume_Elixir));
		OwnItemObscured oio = App.m_lsd.l_own_object_items.Last();
		Assert.Equal((ITEM_ID.Object_Ring, ring, 5), (oio.item_id, oio.uid, (int)oio.n_lv));
		Assert.Equal(new[] { ITEM_ID.Consume_Potion, ITEM_ID.Consume_Elixir }, App.m_lsd.l_consume_item_slots);
		Assert.True(App.winLastBossStage);
		Assert.True(Shown("btn_epilogue"));
		GoLobby();
		Assert.Contains("lbl_user_gold: 1,234", Player.Show());

		// Counts changed without saving are lost on reload; saved ones are kept.
		Assert.Equal(15, App.AddOwnClassItemValue(ITEM_ID.Wealth_Diamond, 5));
		App.LoadLocalData();
		Assert.Equal(10, App.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));
		App.AddOwnClassItemValue(ITEM_ID.Wealth_Diamond, 5, true);
		App.LoadLocalData();
		Assert.Equal(15, App.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));

		// Quitting saves.
		App.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, 7);
		Application.Quit();
		Assert.True(Player.quit);
		Scene.Build();
		Player.Run(1f);
		Assert.Equal(10, App.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		Assert.Equal(15, App.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));

		// Init + Load: the new game's data, here and in the next scene.
		App.InitLocalData();
		App.LoadLocalData();
		for (int i = 0; i < 2; i++)
		{
			LocalSaveData lsd = App.m_lsd;
			Assert.Equal(new[] { 10, 3, 1000, 3, 1, 2 }, new[] { ITEM_ID.Wealth_Diamond, ITEM_ID.Wealth_Bluestar, ITEM_ID.Wealth_Gold,
				ITEM_ID.Consume_Potion, ITEM_ID.Consume_Elixir, ITEM_ID.Consume_Bomb }.Select(App.GetOwnClassItemValue));
			Assert.Equal(new[] { ITEM_ID.Object_Sword, ITEM_ID.Object_Shield, ITEM_ID.Object_Helmet, ITEM_ID.Object_Boots },
				lsd.l_own_object_items.Select(x => x.item_id));
			Assert.Equal(new[] { ITEM_ID.Consume_Potion }, lsd.l_consume_item_slots);
			Assert.Empty(lsd.l_handled_coupons);
			Assert.False(App.winLastBossStage);
			Scene.Build();
			Player.Run(1f);
		}
	}

	static readonly Func<CsvDataTable>[] s_tables = {
		() => Table<ItemDataTable>(), () => Table<CharacterDataTable>(), () => Table<CraftDataTable>(),
		() => Table<CouponDataTable>(), () => Table<ShopItemDataTable>(), () => Table<LocalizationDataTable>(),
		() => Table<CharStatBaseDataTable>(), () => Table<CameraFollowPresetDataTable>(),
	};

	static T Table<T>() where T : CsvDataTable { return new GameObject(typeof(T).Name).AddComponent<T>(); }

	static string[] Rows(CsvDataTable t) { return t.GetValues().Select(a => string.Join("|", a)).ToArray(); }

	[Fact]
	public void DataTables()
	{
		string org = Application.dataPath;
		string dir = Path.Combine(Path.GetTempPath(), "game-test-data-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Data"));
		foreach (string f in Directory.GetFiles(Path.Combine(org, "Data")))
			File.Copy(f, Path.Combine(dir, "Data", Path.GetFileName(f)));
		Application.dataPath = dir;
		try
		{
			foreach (Func<CsvDataTable> make in s_tables)
			{
				CsvDataTable t = make();
				string file = Path.Combine(dir, "Data", t.fileName);
				string[] shipped = File.ReadAllLines(file);

				// Load reads every row of the shipped file; Save writes the same; Load reads it back.
				t.Load();
				string[] rows = Rows(t);
				Assert.True(rows.Length > 1, t.fileName);
				Assert.Equal(shipped, rows);
				t.Save();
				Assert.Equal(shipped, File.ReadAllLines(file));
				t.Load();
				Assert.Equal(rows, Rows(t));

				// A malformed row makes Load throw.
				if (t is LocalizationDataTable)
				{
					File.AppendAllText(file, "SHORT_ROW|only english\n");
				}
				else
				{
					File.AppendAllText(file, string.Join("|", Enumerable.Repeat("x", rows[0].Split('|').Length)) + "\n");
				}
				Assert.ThrowsAny<Exception>(() => t.Load());
				File.WriteAllLines(file, shipped);
			}

			// A bad number and an unknown enum name in otherwise good rows.
			string[] items = File.ReadAllLines(Path.Combine(dir, "Data", "item_table.csv"));
			File.AppendAllText(Path.Combine(dir, "Data", "item_table.csv"), items[1].Replace("Wealth_Diamond|Wealth|", "Wealth_Ruby|Wealth|") + "\n");
			Assert.ThrowsAny<Exception>(() => Table<ItemDataTable>().Load());
			File.AppendAllText(Path.Combine(dir, "Data", "character_table.csv"), "9|cha_x|chr_x|1|1.5|0\n");
			Assert.ThrowsAny<Exception>(() => Table<CharacterDataTable>().Load());
		}
		finally
		{
			Application.dataPath = org;
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void Albumn_CenterSwapsAnimation()
	{
		GoLobby();
		Assert.False(Shown("btn_albumn"));
		Gui.m_pnl_common_left_middle.GetComponent<CommonLeftMiddlePanel>().OnBtnAlbumn();
		Player.Run(0.2f);
		Assert.True(Shown("pnl_albumn"));
		GameObject knight = Player.Find("grd_albumn/cha_knight");
		GameObject archer = Player.Find("grd_albumn/cha_archer");
		Animation knight_anim = knight.GetComponentInChildren<Animation>();
		Animation archer_anim = archer.GetComponentInChildren<Animation>();
		UILabel name = Gui.m_pnl_albumn.GetComponent<AlbumnPanel>().m_lbl_char_name;

		Player.Center("grd_albumn/cha_knight");
		Player.Run(0.5f);
		Assert.True(knight_anim.IsPlaying("attack"));
		Assert.Equal("cha_knight", name.text);
		Assert.Equal(1.5f, knight.transform.localScale.x, 3);

		Player.Center("grd_albumn/cha_archer");
		Player.Run(0.5f);
		Assert.True(knight_anim.IsPlaying("idle"));
		Assert.True(archer_anim.IsPlaying("attack"));
		Assert.Equal("cha_archer", name.text);
		Assert.Equal(1f, knight.transform.localScale.x, 3);
		Assert.Equal(1.5f, archer.transform.localScale.x, 3);
	}

	[Fact]
	public void RewardNotice_FillsItemValue()
	{
		GoLobby();
		UILabel notice = SingleTon<NoticeMgr>.inst.m_lbl_msg;
		Gui.UpdateAndNoticeReward(ITEM_ID.GEM_SMALL, 3);
		Player.Run(0.5f);
		Assert.False(notice.gameObject.activeInHierarchy);
		Player.Run(0.6f);
		Assert.True(notice.gameObject.activeInHierarchy);
		Assert.Equal("You got 3 diamonds!", notice.text);
		Assert.Equal(3, App.GetOwnClassItemValue(ITEM_ID.GEM_SMALL));
	}
}
