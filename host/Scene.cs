// Builds in code what Unity would load from the game's scene and prefabs: each object that the
// scripts find by name or take as an inspector field, each button wired to its handler as a
// designer does in the inspector, the prefabs that the scripts instantiate by name, and blank
// placeholders for sounds and character models. Objects are built inactive, then activated.
using System.IO;
using UnityEngine;

/// <summary>
/// Every object here is made through Go or Prefab, so the scene's hierarchy and names come only
/// from the calls below; scripts that search by name, like IntroPanel's Find of "btn_cs" or
/// BtnConsumeItem's search for "lbl_cnt", depend on these exact strings.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Each name is registered under "ExportedAssets/Sound/" with a blank AudioClip, so a sound
	/// asked for by one of these names finds an asset instead of nothing.
	/// </summary>
	static readonly string[] s_sounds = {
		"snd_efx_swing", "snd_efx_button_appear", "snd_efx_widget_appear", "snd_gui_tap", "snd_gui_balloon",
		"snd_efx_MAGIC_SPELL_Metallic_Rain_Up", "snd_efx_MUSIC_EFFECT_Orchestral_Brass_Positive_09",
		"snd_gui_button_cute_05", "snd_efx_WHOOSH_Fast_01", "snd_efx_cash_register",
	};

	/// <summary>
	/// Program.Main calls this once, before it runs the first second of frames.
	/// </summary>
	public static void Build()
	{
		Player.Reset();
		// Assets are registered before any object exists, so every prefab, sound and model is
		// available by the time a component can ask for it.
		RegisterAssets();

		GameObject res = Go("ResourcesAssetMgr", null, false);
		// The pool component sits on a child named "Pool" under the asset manager's root, so both
		// become active together at the final loop.
		Go("Pool", res.transform).AddComponent<UnityObjectPoolMgr>();
		res.AddComponent<ResourcesAssetMgr>();

		GameObject gui = BuildGui();
		GameObject popup = BuildPopup();
		GameObject notice = BuildNotice();
		GameObject maps = BuildMaps();
		// The three cameras are given in the same order as the three maps in BuildMaps (hero,
		// field, albumn), because CameraMgr.SetMainCamera activates only the entry whose index
		// equals the MAP_TYPE value.
		GameObject cameras = Go("CameraMgr", null, false);
		cameras.AddComponent<CameraMgr>().m_cameras = new[] {
			Go("cam_hero", cameras.transform), Go("cam_field", cameras.transform), Go("cam_albumn", cameras.transform) };
		GameObject app = Go("GlobalApp", null, false);
		app.AddComponent<GlobalApp>();

		// Roots are activated in this order, so the asset manager comes first and GlobalApp last.
		// GlobalApp's Start then enters IntroState through GuiMgr, which is active by then. The
		// popup root is not in this list and stays inactive until PopupDlgMgr shows it.
		foreach (GameObject root in new[] { res, gui, notice, maps, cameras, app }) root.SetActive(true);
	}

	static void RegisterAssets()
	{
		// For example, "snd_gui_tap" is registered as "ExportedAssets/Sound/snd_gui_tap".
		foreach (string snd in s_sounds) Resources.Register("ExportedAssets/Sound/" + snd, new AudioClip());

		// A blank model for each character of the table.
		string[] lines = File.ReadAllLines(Application.dataPath + "/Data/character_table.csv");
		// The loop starts at 1 to skip the table's first (header) line.
		for (int i = 1; i < lines.Length; i++)
		{
			// The prefab name is the third '|'-separated field. A line with fewer than three
			// fields makes Split's result too short, so this throws and Build stops.
			string prf_name = lines[i].Split('|')[2];
			GameObject model = Prefab(prf_name);
			// AlbumnCharacterMgr finds a model it must replace by the Animation in it, and
			// AlbumnScrollItem.DoCharAnimate plays that Animation. Without this component, old
			// models would pile up under reused album items.
			model.AddComponent<CharacterController>();
			model.AddComponent<Animation>();
			Go("shadow", model.transform);
			// The model is kept inactive as a template, and CreateCharacter instantiates it from
			// "Character/" + prf_name.
			Resources.Register("ExportedAssets/Character/" + prf_name, model);
		}

		// Each item prefab carries a "lbl_cnt" label child because BtnConsumeItem's count update
		// searches for that name and skips the update if the child is absent.
		GameObject craft_item = Prefab("sitem_craft_object_item", typeof(UISprite), typeof(UIButton), typeof(ItemScrollItem));
		Label(craft_item.transform, "lbl_cnt");
		Register(craft_item);

		GameObject item = Prefab("sitem_item", typeof(UISprite), typeof(UIButton), typeof(ItemScrollItem));
		Label(item.transform, "lbl_cnt");
		Go("spr_wear", item.transform).AddComponent<UISprite>().spriteName = "icon_wear";
		Register(item);

		GameObject consume = Prefab("btn_consume_item", typeof(UISprite), typeof(UIButton), typeof(BtnConsumeItem));
		Label(consume.transform, "lbl_cnt");
		Register(consume);

		// The equip button shows a level label, "lbl_item_lv", instead of a count.
		GameObject equip = Prefab("btn_equip_item", typeof(UISprite), typeof(UIButton));
		Label(equip.transform, "lbl_item_lv");
		Register(equip);

		Register(Prefab("sitem_albumn", typeof(UIWidget), typeof(AlbumnScrollItem)));

		GameObject shop = Prefab("sitem_shop_item");
		foreach (string lbl in new[] { "lbl_name", "lbl_item_value", "lbl_cost", "lbl_own_value" }) Label(shop.transform, lbl);
		Register(shop);
	}

	/// <summary>
	/// Templates are made inactive, so they never take part in the running scene. Instances copy
	/// that state, which is why GameObjectPoolMgr.Create sets each instance's active flag itself.
	/// </summary>
	static GameObject Prefab(string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (System.Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// The key is the object's name, so a prefab is found by the same string it was created with.
	/// </summary>
	static void Register(GameObject prefab) { Resources.Register("ExportedAssets/Prefabs/" + prefab.name, prefab); }

	static GameObject BuildGui()
	{
		GameObject root = Go("GuiMgr", null, false);
		Transform t = root.transform;
		GuiMgr gui = root.AddComponent<GuiMgr>();

		GameObject loading = Go("pnl_loading", t);
		// The modal black screen starts active but fully transparent, so it hides nothing until
		// GuiMgr fades it in.
		loading.AddComponent<UITexture>().alpha = 0f;
		gui.m_modal_black_screen = loading;

		// The lobby's screens that no script opens: one button each, wired to GuiMgr's calls.
		Transform home = Go("pnl_lobby_home", t, false).transform;
		Button(home, "btn_hero", () => gui.PushPanel(GuiMgr.GAME_PANEL_TYPE.Hero));
		Button(home, "btn_video_ad", () => gui.PushPanel(GuiMgr.GAME_PANEL_TYPE.VideoAd));
		// The rate button passes None, which ActionRewardType documents as the rating request.
		Button(home, "btn_rate", () => OpenActionReward(gui, ActionRewardType.None));
		Button(home, "btn_facebook_like", () => OpenActionReward(gui, ActionRewardType.FacebookLike));
		Button(home, "btn_twitter_follow", () => OpenActionReward(gui, ActionRewardType.TwitterFollow));
		Go("pnl_lobby_common_right_top", t, false);

		Transform left_top = Go("pnl_lobby_common_left_top", t, false).transform;
		gui.m_lbl_user_diamond = Label(Go("grp_diamond", left_top), "lbl_user_diamond");
		gui.m_lbl_user_bluestar = Label(Go("grp_bluestar", left_top), "lbl_user_bluestar");
		gui.m_lbl_user_gold = Label(Go("grp_gold", left_top), "lbl_user_gold");

		GameObject left_middle = Go("pnl_common_left_middle", t, false);
		CommonLeftMiddlePanel lm = left_middle.AddComponent<CommonLeftMiddlePanel>();
		lm.m_grp_buttons = Go("grp_buttons", left_middle.transform);
		// This produces btn_adventure, btn_albumn, btn_craft, btn_item and btn_store.
		Buttons(lm, lm.m_grp_buttons.transform, "OnBtnAdventure", "OnBtnAlbumn", "OnBtnCraft", "OnBtnItem", "OnBtnStore");
		// The exit handler's button name does not follow the Buttons rule, so it is wired here by
		// hand.
		Button(lm.m_grp_buttons.transform, "btn_returntointro", lm, "OnBtnExit");

		GameObject right_middle = Go("pnl_common_right_middle", t, false);
		CommonRightMiddlePanel rm = right_middle.AddComponent<CommonRightMiddlePanel>();
		rm.m_grp_buttons = Go("grp_buttons", right_middle.transform);
		// This panel also gets its own "btn_adventure", under a different parent, so it does not
		// clash with the left panel's button.
		Buttons(rm, rm.m_grp_buttons.transform, "OnBtnIntro", "OnBtnOutro", "OnBtnAdventure");

		GameObject bottom = Go("pnl_common_center_bottom", t, false);
		CommonCenterBottomPanel cb = bottom.AddComponent<CommonCenterBottomPanel>();
		cb.m_grp_item_slot = Go("grp_item_slot", bottom.transform);
		Label(cb.m_grp_item_slot.transform, "lbl_name");

		Go("pnl_revive_choose", t, false);

		GameObject battle = Go("pnl_stage_battle", t, false);
		StageBattlePanel sb = battle.AddComponent<StageBattlePanel>();
		// GuiMgr's method converts to an EventDelegate.Callback. The returned button is also kept
		// as the panel's pause button.
		sb.m_btn_pause = Button(battle.transform, "btn_pause", gui.OnPauseInStageBattle);
		gui.m_grp_reward_coin = Go("grp_reward_coin", battle.transform);
		gui.m_lbl_reward_gold = Label(gui.m_grp_reward_coin.transform, "lbl_reward_gold");
		gui.m_lbl_stage_num = Label(battle.transform, "lbl_stage_num");

		Go("pnl_stage_result", t, false);

		GameObject store = Go("pnl_store", t, false);
		StorePanel sp = store.AddComponent<StorePanel>();
		sp.m_grd_shop_item = Go("grd_shop_item", store.transform).AddComponent<UIGrid>();
		Buttons(sp, store.transform, "OnBtnTabDiamond", "OnBtnTabBluestar", "OnBtnTabGold");

		Go("pnl_setting", t, false);

		GameObject hero = Go("pnl_hero", t, false);
		HeroPanel hp = hero.AddComponent<HeroPanel>();
		hp.m_grp_hero_dlg = Go("grp_hero_dlg", hero.transform);
		Buttons(hp, hp.m_grp_hero_dlg.transform, "OnBtnHome", "OnBtnLevelUp", "OnBtnGradeUp");
		Transform rarity = Go("grp_rarity", hp.m_grp_hero_dlg.transform).transform;
		// Eight rarity sprites, from spr_rarity_0 to spr_rarity_7, are created under grp_rarity.
		for (int i = 0; i < 8; i++) Go("spr_rarity_" + i, rarity).AddComponent<UISprite>();

		GameObject albumn = Go("pnl_albumn", t, false);
		AlbumnPanel ap = albumn.AddComponent<AlbumnPanel>();
		GameObject grd_albumn = Go("grd_albumn", albumn.transform);
		ap.m_grd_albumn = grd_albumn.AddComponent<UIGrid>();
		// The album grid also gets a UICenterOnChild next to its UIGrid.
		grd_albumn.AddComponent<UICenterOnChild>();
		ap.m_lbl_char_name = Label(albumn.transform, "lbl_char_name");
		Buttons(ap, albumn.transform, "OnBtnHome");

		GameObject item = Go("pnl_item", t, false);
		ItemPanel ip = item.AddComponent<ItemPanel>();
		ip.m_grd_item = Go("grd_item", item.transform).AddComponent<UIGrid>();
		Buttons(ip, item.transform, "OnBtnTabConsume", "OnBtnTabEquip");

		BuildIntro(t);

		GameObject story_begin = Go("pnl_story_begin", t, false);
		Buttons(story_begin.AddComponent<StoryBeginPanel>(), story_begin.transform, "OnBtnHome");
		GameObject story_end = Go("pnl_story_end", t, false);
		Buttons(story_end.AddComponent<StoryEndPanel>(), story_end.transform, "OnBtnHome");

		Go("pnl_stage_list", t, false);

		GameObject video_ad = Go("pnl_video_ad", t, false);
		VideoAdPanel vp = video_ad.AddComponent<VideoAdPanel>();
		vp.m_lbl_msg = Label(video_ad.transform, "lbl_msg");
		vp.m_tex_stripe = Go("tex_stripe", video_ad.transform).AddComponent<UITexture>();
		vp.m_spr_item_icon = Go("spr_item_icon", video_ad.transform).AddComponent<UISprite>();
		vp.m_lbl_item_value = Label(video_ad.transform, "lbl_item_value");
		vp.m_grp_buttons = Go("grp_buttons", video_ad.transform);
		Buttons(vp, vp.m_grp_buttons.transform, "OnBtnPlayVideo", "OnBtnCancel");

		BuildCraft(t);

		GameObject action = Go("pnl_action_reward", t, false);
		ActionRewardPanel arp = action.AddComponent<ActionRewardPanel>();
		arp.m_wdgt_container = Go("wdgt_container", action.transform).AddComponent<UIWidget>();
		Transform container = arp.m_wdgt_container.transform;
		arp.m_lbl_msg = Label(container, "lbl_msg");
		arp.m_tex_stripe = Go("tex_stripe", container).AddComponent<UITexture>();
		arp.m_spr_item_icon = Go("spr_item_icon", container).AddComponent<UISprite>();
		arp.m_lbl_item_value = Label(container, "lbl_item_value");
		arp.m_grp_buttons = Go("grp_buttons", container);
		Buttons(arp, arp.m_grp_buttons.transform, "OnBtnRate", "OnBtnCancel");

		Transform pause = Go("pnl_pause_game", t, false).transform;
		Button(pause, "btn_resume", gui.OnResumeInStageBattle);

		GameObject coupon = Go("pnl_coupon", t, false);
		CouponPanel cp = coupon.AddComponent<CouponPanel>();
		cp.m_inp_coupon = Go("inp_coupon", coupon.transform).AddComponent<UIInput>();
		Buttons(cp, coupon.transform, "OnBtnOk");
		return root;
	}

	/// <summary>
	/// Each lobby reward button stores its reward type on GuiMgr first, then pushes the shared
	/// ActionReward panel.
	/// </summary>
	static void OpenActionReward(GuiMgr gui, ActionRewardType art)
	{
		gui.UpdateActionRewardType(art);
		gui.PushPanel(GuiMgr.GAME_PANEL_TYPE.ActionReward);
	}

	static void BuildIntro(Transform t)
	{
		GameObject intro = Go("pnl_intro", t, false);
		IntroPanel ip = intro.AddComponent<IntroPanel>();
		ip.m_lbl_title = Label(intro.transform, "lbl_title");
		ip.m_grp_center_middle_buttons = Go("grp_center_middle_buttons", intro.transform);
		Transform grp = ip.m_grp_center_middle_buttons.transform;
		Buttons(ip, grp, "OnBtnPlay", "OnBtnCS", "OnBtnHelp", "OnBtnCoupon");
		// "OnBtnCS" became "btn_cs" through Buttons' lower-casing, so this Find succeeds only
		// while that naming rule holds.
		ip.m_btn_cs = grp.Find("btn_cs").gameObject;
		// The remaining intro buttons have names unrelated to their handlers, so each is wired
		// individually.
		ip.m_btn_prologue = Button(grp, "btn_prologue", ip, "OnBtnStoryBegin");
		ip.m_btn_epilogue = Button(grp, "btn_epilogue", ip, "OnBtnStoryEnd");
		Button(grp, "btn_initgame", ip, "OnBtnInitGameData");
		// The sprite is a child named "spr_icon" under the new leaderboard button. The
		// achievements button below is built the same way.
		ip.m_spr_leaderboard = Go("spr_icon", Button(grp, "btn_leader_board", ip, "OnBtnShowLeaderBoard").transform).AddComponent<UISprite>();
		ip.m_spr_achievement = Go("spr_icon", Button(grp, "btn_achievements", ip, "OnBtnShowAchievements").transform).AddComponent<UISprite>();
		Button(grp, "btn_gplaysvc_login", ip, "OnBtnGPlaySvcLogin");
		Button(grp, "btn_gplaysvc_logout", ip, "OnBtnGPlaySvcLogout");
		Button(grp, "btn_facebook_login", ip, "OnBtnFacebookLogin");
		Button(grp, "btn_facebook_logout", ip, "OnBtnFacebookLogout");
		Button(grp, "btn_facebook_invite", ip, "OnBtnFacebookInvite");
	}

	static void BuildCraft(Transform t)
	{
		GameObject craft = Go("pnl_craft", t, false);
		CraftPanel cp = craft.AddComponent<CraftPanel>();
		cp.m_tex_bg = Go("tex_bg", craft.transform).AddComponent<UITexture>();
		cp.m_grp_widgets = Go("grp_widgets", craft.transform);
		cp.m_grp_widgets.AddComponent<UIWidget>();
		Buttons(cp, cp.m_grp_widgets.transform, "OnBtnCraft", "OnBtnReset");
		// Buttons returns the buttons in handler order, so slots[0] is ingredient 1. Each slot
		// gets a child named "Sprite".
		UIButton[] slots = Buttons(cp, craft.transform, "OnBtnIngredient1", "OnBtnIngredient2", "OnBtnIngredient3");
		foreach (UIButton slot in slots) Go("Sprite", slot.transform).AddComponent<UISprite>();
		cp.m_btn_ingredient_1 = slots[0];
		cp.m_btn_ingredient_2 = slots[1];
		cp.m_btn_ingredient_3 = slots[2];
		// The object item dialog starts hidden inside the otherwise active craft panel.
		cp.m_grp_object_item_dlg = Go("grp_object_item_dlg", craft.transform, false);
		cp.m_grd_object_item = Go("grd_object_item", cp.m_grp_object_item_dlg.transform).AddComponent<UIGrid>();
		Buttons(cp, cp.m_grp_object_item_dlg.transform, "OnBtnCloseObjectItemGrid");
	}

	static GameObject BuildPopup()
	{
		// Shown and hidden by PopupDlgMgr itself; its widgets are also set here, since its Awake
		// only runs when it is first shown.
		GameObject root = Go("pnl_popup", null, false);
		PopupDlgMgr dlg = root.AddComponent<PopupDlgMgr>();
		dlg.m_tex_bg = Go("tex_bg", root.transform).AddComponent<UITexture>();
		dlg.m_wdgt_container = Go("wdgt_container", root.transform).AddComponent<UIWidget>();
		Transform container = dlg.m_wdgt_container.transform;
		dlg.m_tex_stripe = Go("tex_stripe", container).AddComponent<UITexture>();
		dlg.m_lbl_msg = Label(container, "lbl_msg");
		dlg.m_grp_buttons = Go("grp_buttons", container);
		// Buttons returns the buttons in the listed order, so index 0 is ok, 1 is yes, 2 is no and
		// 3 is store.
		UIButton[] btns = Buttons(dlg, dlg.m_grp_buttons.transform, "OnBtnOk", "OnBtnYes", "OnBtnNo", "OnBtnStore");
		dlg.m_btn_ok = btns[0];
		dlg.m_btn_yes = btns[1];
		dlg.m_btn_no = btns[2];
		dlg.m_btn_store = btns[3];
		return root;
	}

	static GameObject BuildNotice()
	{
		GameObject root = Go("NoticeMgr", null, false);
		NoticeMgr nm = root.AddComponent<NoticeMgr>();
		// NoticeMgr's message label is named "lbl_notice" in the scene.
		nm.m_lbl_msg = Label(root.transform, "lbl_notice");
		nm.m_grp_get_item = Go("grp_get_item", root.transform);
		nm.m_spr_item_icon = Go("spr_item_icon", nm.m_grp_get_item.transform).AddComponent<UISprite>();
		nm.m_lbl_item_name = Label(nm.m_grp_get_item.transform, "lbl_item_name");
		nm.m_lbl_item_lv = Label(nm.m_grp_get_item.transform, "lbl_item_lv");
		return root;
	}

	static GameObject BuildMaps()
	{
		GameObject root = Go("MapMgr", null, false);
		GameObject field = Go("map_field", root.transform);
		// The order hero, field, albumn matches the camera order in Build, so index i is the same
		// map in both.
		root.AddComponent<MapMgr>().m_maps = new[] { Go("map_hero", root.transform), field, Go("map_albumn", root.transform) };

		// The field characters, each with its state machine (a placeholder behaviour).
		GameObject chars = Go("FieldCharacterMgr", field.transform);
		chars.AddComponent<FieldCharacterMgr>();
		// Animation stands in for each character's state machine. It is a Behaviour, so
		// FieldCharacterMgr's Start/StopAllFSM turns it on and off.
		foreach (string name in new[] { "chr_field_knight", "chr_field_archer" }) Go(name, chars.transform).AddComponent<Animation>();
		return root;
	}

	static GameObject Go(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		// Passing false to SetParent keeps the local transform unchanged. An object built active
		// under an inactive parent stays inactive in the hierarchy until that parent is activated.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// Both overloads create a child with a UILabel and return the label, so callers can store it
	/// in a field directly.
	/// </summary>
	static UILabel Label(Transform parent, string name) { return Go(name, parent).AddComponent<UILabel>(); }
	static UILabel Label(GameObject parent, string name) { return Label(parent.transform, name); }

	/// <summary>A button with a child label, its click wired to target's method.</summary>
	static UIButton Button(Transform parent, string name, MonoBehaviour target, string method)
	{
		// The inner overload gets no callback, so it adds nothing. Set then makes this
		// EventDelegate the only handler on onClick; it names the method by string, so the method
		// must exist on target.
		UIButton btn = Button(parent, name, (EventDelegate.Callback)null);
		EventDelegate.Set(btn.onClick, new EventDelegate(target, method));
		return btn;
	}

	static UIButton Button(Transform parent, string name, EventDelegate.Callback call)
	{
		GameObject go = Go(name, parent);
		// Every button gets a child label named "Label".
		Label(go.transform, "Label");
		UIButton btn = go.AddComponent<UIButton>();
		if (call != null) EventDelegate.Set(btn.onClick, call);
		return btn;
	}

	/// <summary>One button per handler, named "btn_" + the handler less "OnBtn", lower case.</summary>
	static UIButton[] Buttons(MonoBehaviour target, Transform parent, params string[] methods)
	{
		// Substring(5) drops the five characters of "OnBtn", so "OnBtnTabDiamond" becomes
		// "btn_tabdiamond". A handler name shorter than five characters would throw.
		return System.Array.ConvertAll(methods, m => Button(parent, "btn_" + m.Substring(5).ToLowerInvariant(), target, m));
	}
}
