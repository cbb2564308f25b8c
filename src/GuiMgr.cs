/*
 * Central UI controller that owns the screen panels and switches between them through a history
 * stack. Awake finds the panels under this object and lists them, and ShowPanel hides every listed
 * panel before enabling the chosen screen with its shared bars. GotoPanel resets the history to
 * one entry, PushPanel stacks a screen on top, and OnBtnBack or the hardware back key pops it,
 * falling back to LobbyHome when the stack empties. Other helpers forward updates to components on
 * specific panels, refresh currency labels, fade the modal black screen and grant rewards after a
 * delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GuiMgr : SingleTon<GuiMgr>
{
	public enum GAME_PANEL_TYPE
	{
		None,
		LobbyHome,
		ReviveChoose,
		StageBattle,
		StageResult,
		Store,
		Setting,
		Hero,
		Gamble,
		Albumn,
		Intro,
		StoryBegin,
		StoryEnd,
		Item,
		StageList,
		VideoAd,
        Craft,
        ActionReward,
        PauseGame,
        Coupon,
	}

	/// <summary>
	/// One history entry; act_btn_back is set to null wherever an entry is created here.
	/// </summary>
	private struct PanelStackParam
	{
		public GAME_PANEL_TYPE panel_type;
		public Action act_btn_back;
	}
	
    /// <summary>
    /// The top of the stack is the screen on view. ShowLastPanel reads it with Peek, so it must not
    /// run while the stack is empty.
    /// </summary>
    private Stack<PanelStackParam> m_history = new Stack<PanelStackParam>();

    public GameObject m_modal_black_screen;
	public GameObject m_pnl_common_left_middle;
	public GameObject m_pnl_common_right_middle;
	public GameObject m_pnl_common_center_bottom;
	
	public GameObject m_pnl_lobby_home;
	public GameObject m_pnl_lobby_common_right_top;
	public GameObject m_pnl_lobby_common_left_top;
	
	public GameObject m_pnl_revive_choose;
	public GameObject m_pnl_stage_battle;
	public GameObject m_pnl_stage_result;
	public GameObject m_pnl_store;
    public GameObject m_pnl_setting;
	public GameObject m_pnl_hero;
    public GameObject m_pnl_albumn;
    public GameObject m_pnl_item;
    public GameObject m_pnl_intro;
    public GameObject m_pnl_story_begin;
    public GameObject m_pnl_story_end;
    public GameObject m_pnl_stage_list;
    public GameObject m_pnl_video_ad;
    public GameObject m_pnl_craft;
    public GameObject m_pnl_action_reward;
    public GameObject m_pnl_pause_game;
    public GameObject m_pnl_coupon;

    /// <summary>
    /// Filled by RegisterPanel in Awake, and HideAllPanels only hides what is in this list.
    /// </summary>
    public List<GameObject> m_l_panels = new List<GameObject>();
	
	public UILabel m_lbl_user_diamond;
	public UILabel m_lbl_user_bluestar;
	public UILabel m_lbl_user_gold;
	public UILabel m_lbl_reward_gold;
	public UILabel m_lbl_stage_num;
	public GameObject m_grp_reward_coin;
	

	private void Awake()
	{
        // A panel field that is already assigned skips RegisterPanel and so stays out of
        // m_l_panels, which means HideAllPanels will not hide it. The modal black screen is never
        // registered, so panel switches leave its fade alone.
        m_l_panels.Clear();

		if (m_pnl_lobby_home == null) { m_pnl_lobby_home = RegisterPanel("pnl_lobby_home"); }
		if (m_pnl_lobby_common_right_top == null) { m_pnl_lobby_common_right_top = RegisterPanel("pnl_lobby_common_right_top"); }
		if (m_pnl_lobby_common_left_top == null) { m_pnl_lobby_common_left_top = RegisterPanel("pnl_lobby_common_left_top"); }
		if (m_pnl_common_left_middle == null) { m_pnl_common_left_middle = RegisterPanel("pnl_common_left_middle"); }
		if (m_pnl_common_right_middle == null) { m_pnl_common_right_middle = RegisterPanel("pnl_common_right_middle"); }
		if (m_pnl_common_center_bottom == null) { m_pnl_common_center_bottom = RegisterPanel("pnl_common_center_bottom"); }
		if (m_pnl_revive_choose == null) { m_pnl_revive_choose = RegisterPanel("pnl_revive_choose"); }
		if (m_pnl_stage_battle == null) { m_pnl_stage_battle = RegisterPanel("pnl_stage_battle"); }
		if (m_pnl_stage_result == null) { m_pnl_stage_result = RegisterPanel("pnl_stage_result"); }
		if (m_pnl_store == null) { m_pnl_store = RegisterPanel("pnl_store"); }
        if (m_pnl_setting == null) { m_pnl_setting = RegisterPanel("pnl_setting"); }
		if (m_pnl_hero == null) { m_pnl_hero = RegisterPanel("pnl_hero"); }
		if (m_pnl_albumn == null) { m_pnl_albumn = RegisterPanel("pnl_albumn"); }
        if (m_pnl_item == null) { m_pnl_item = RegisterPanel("pnl_item"); }
        if (m_pnl_intro == null) { m_pnl_intro = RegisterPanel("pnl_intro"); }
        if (m_pnl_story_end == null) { m_pnl_story_end = RegisterPanel("pnl_story_end"); }
        if (m_pnl_story_begin == null) { m_pnl_story_begin = RegisterPanel("pnl_story_begin"); }
        if (m_pnl_stage_list == null) { m_pnl_stage_list = RegisterPanel("pnl_stage_list"); }
        if (m_pnl_video_ad == null) { m_pnl_video_ad = RegisterPanel("pnl_video_ad"); }
        if (m_pnl_craft == null) { m_pnl_craft = RegisterPanel("pnl_craft"); }
        if (m_pnl_action_reward == null) { m_pnl_action_reward = RegisterPanel("pnl_action_reward"); }
        if (m_pnl_pause_game == null) { m_pnl_pause_game = RegisterPanel("pnl_pause_game"); }
        if (m_pnl_coupon == null) { m_pnl_coupon = RegisterPanel("pnl_coupon"); }
	}

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) // android always uses escape
        {
            // Checks run in priority order. Disabled input swallows the key, and an open popup
            // gets the back press before any screen. After that the action depends on the game
            // state and, in the lobby and in a stage, on the top panel.
            if (!SingleTon<GlobalApp>.inst.inputEnabled){
                return;
            }

            if (SingleTon<PopupDlgMgr>.inst.GetCnt() > 0)
            {
                SingleTon<PopupDlgMgr>.inst.OnBtnBackInAndroid();
            }
            else if (SingleTon<GameStateMgr>.inst.CurState == GAME_STATE_TYPE.IntroState && m_pnl_intro.activeSelf)
            {
                // On the intro screen itself the back key asks whether to quit; while another
                // panel is showing in the intro state, it pops instead.
                SingleTon<PopupDlgMgr>.inst.ShowYesNoDlg(SingleTon<LocaleMgr>.inst.Get("DoYouWantToQuitGame?"),
                    () => { Application.Quit(); }
                , null);
            }
            else if (SingleTon<GameStateMgr>.inst.CurState == GAME_STATE_TYPE.IntroState && !m_pnl_intro.activeSelf)
            {
                OnBtnBack();
            }
            else if (SingleTon<GameStateMgr>.inst.CurState == GAME_STATE_TYPE.StoryBeginState)
            {
                SingleTon<GameStateMgr>.inst.BackwardState();
            }
            else if (SingleTon<GameStateMgr>.inst.CurState == GAME_STATE_TYPE.StoryEndState)
            {
                SingleTon<GameStateMgr>.inst.BackwardState();
            }
            else if (SingleTon<GameStateMgr>.inst.CurState == GAME_STATE_TYPE.LobbyState)
            {
                // In the lobby, back on the home screen leaves the lobby state, and any other
                // lobby screen is popped.
                GuiMgr.GAME_PANEL_TYPE gpt = PeekPanel();
                if ( gpt == GuiMgr.GAME_PANEL_TYPE.LobbyHome)
                {
                    SingleTon<GameStateMgr>.inst.BackwardState();
                }
                else
                {
                    OnBtnBack();
                }
            }
            else if (SingleTon<GameStateMgr>.inst.CurState == GAME_STATE_TYPE.StageState)
            {
                // In a stage, back toggles pause. It resumes when paused, leaves the stage from
                // the result screen, pops a Store or Item screen, and pauses in every other case.
                GuiMgr.GAME_PANEL_TYPE gpt = PeekPanel();
                if (gpt == GuiMgr.GAME_PANEL_TYPE.PauseGame)
                {
                    OnResumeInStageBattle();
                }
                else if (gpt == GuiMgr.GAME_PANEL_TYPE.StageResult)
                {
                    SingleTon<GameStateMgr>.inst.BackwardState();
                }
                else if (gpt == GuiMgr.GAME_PANEL_TYPE.Store || gpt == GuiMgr.GAME_PANEL_TYPE.Item)
                {
                    OnBtnBack();
                }
                else
                {
                    OnPauseInStageBattle();
                }
            }
        }
    }

    private GameObject RegisterPanel(string pnl_name)
    {
        // FindRecursively searches the hierarchy under GuiMgr by name, and the match is listed so
        // HideAllPanels can hide it later.
        GameObject go = transform.FindRecursively(pnl_name).gameObject;
        m_l_panels.Add(go);

        return go;
    }
    
    public void BeginTweenAlpha(float f_to, float duration)
    {
        // Fades the alpha of the GuiMgr object itself, and so everything under it, to f_to over
        // duration seconds.
        TweenAlpha tween = TweenAlpha.Begin(gameObject, duration, f_to);
        tween.method = UITweener.Method.EaseInOut;
    }

	public void ShowModalLoadingScreen(EventDelegate.Callback cb_on_complete = null)
	{
		// Fades the black screen in from 0 to 1 over 0.3 seconds.
		TweenAlpha tween = TweenAlpha.Begin(m_modal_black_screen, 0.3f, 1f);
		tween.from = 0f;
		tween.method = UITweener.Method.EaseInOut;

		if (cb_on_complete != null)
		{
			// TweenAlpha.Begin reuses a tween already on the object, so old listeners are cleared
			// before the one-shot callback is added. With no callback, existing listeners stay.
			tween.onFinished.Clear();
			EventDelegate.Add(tween.onFinished, cb_on_complete, true);
		}
	}
	
	public void HideModalLoadingScreen(EventDelegate.Callback cb_on_complete = null)
	{
		UITexture tex = m_modal_black_screen.GetComponent<UITexture>();
		// Setting alpha to 1 first makes the fade start from fully black even if the screen was
		// hidden.
		tex.alpha = 1f;
		
		TweenAlpha tween = TweenAlpha.Begin(m_modal_black_screen, 0.3f, 0f);
		tween.from = 1f;
		tween.method = UITweener.Method.EaseInOut;

		if (cb_on_complete != null)
		{
			tween.onFinished.Clear();
			EventDelegate.Add(tween.onFinished, cb_on_complete, true);
		}
	}

	private void ShowPanel(GAME_PANEL_TYPE gpt)
	{
		// Every listed panel is hidden first, then the requested screen is enabled together with
		// the shared bars it needs. LobbyHome is the only screen that shows all five shared bars.
		// None, Gamble and any value not handled below leave everything hidden.
		HideAllPanels();
		if (gpt == GAME_PANEL_TYPE.LobbyHome)
		{
			
			m_pnl_lobby_common_left_top.SetActive(true);
			m_pnl_lobby_common_right_top.SetActive(true);
			m_pnl_common_center_bottom.SetActive(true);
            m_pnl_common_left_middle.SetActive(true);
            m_pnl_common_right_middle.SetActive(true);

			m_pnl_lobby_home.SetActive(true);
		}
		else if (gpt == GAME_PANEL_TYPE.ReviveChoose)
		{
			m_pnl_lobby_common_left_top.SetActive(true);
			m_pnl_common_center_bottom.SetActive(true);

			m_pnl_revive_choose.SetActive(true);
		}
		else if (gpt == GAME_PANEL_TYPE.StageBattle)
		{
			m_pnl_lobby_common_left_top.SetActive(true);
			m_pnl_common_center_bottom.SetActive(true);

			m_pnl_stage_battle.SetActive(true);
		}
        else if (gpt == GAME_PANEL_TYPE.StageResult)
		{
			m_pnl_stage_result.SetActive(true);
		}
		else if (gpt == GAME_PANEL_TYPE.Store)
		{
			m_pnl_lobby_common_left_top.SetActive(true);
			m_pnl_common_center_bottom.SetActive(true);

			m_pnl_store.SetActive(true);
		}
        else if (gpt == GAME_PANEL_TYPE.Setting)
		{
			m_pnl_setting.SetActive(true);
		}
		else if (gpt == GAME_PANEL_TYPE.Hero)
		{
			m_pnl_lobby_common_left_top.SetActive(true);

			m_pnl_hero.SetActive(true);
		}
        else if (gpt == GAME_PANEL_TYPE.Albumn)
        {
            m_pnl_lobby_common_left_top.SetActive(true);

            m_pnl_albumn.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.Item)
        {
            m_pnl_lobby_common_left_top.SetActive(true);
            m_pnl_common_center_bottom.SetActive(true);

            m_pnl_item.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.Intro)
        {
            m_pnl_intro.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.StoryBegin)
        {
            m_pnl_story_begin.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.StoryEnd)
        {
            m_pnl_story_end.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.StageList)
        {
            m_pnl_lobby_common_left_top.SetActive(true);
            m_pnl_common_center_bottom.SetActive(true);

            m_pnl_stage_list.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.VideoAd)
        {
            m_pnl_video_ad.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.Craft)
        {
            m_pnl_lobby_common_left_top.SetActive(true);

            m_pnl_craft.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.ActionReward)
        {
            m_pnl_action_reward.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.PauseGame)
        {
            m_pnl_pause_game.SetActive(true);
        }
        else if (gpt == GAME_PANEL_TYPE.Coupon)
        {
            m_pnl_coupon.SetActive(true);
        }
    }
    

    public void HideAllPanels()
    {
        foreach (GameObject go in m_l_panels)
        {
            go.SetActive(false);
        }
    }

    private void ShowLastPanel()
    {
        // Peek throws on an empty Stack, so callers only reach this after pushing or after
        // checking Count.
        PanelStackParam psp = m_history.Peek();
        ShowPanel(psp.panel_type);
    }

    public GAME_PANEL_TYPE PeekPrevPanel()
    {
        GAME_PANEL_TYPE gpt = GAME_PANEL_TYPE.None;
        if (m_history.Count > 1)
        {
            // Stack.ToArray lists entries from top to bottom, so index 1 is the screen under the
            // current one. With Store pushed over LobbyHome this returns LobbyHome, and with a
            // single entry it returns None.
            gpt = m_history.ToArray()[1].panel_type;
        }
        return gpt;
    }

    public GAME_PANEL_TYPE PeekPanel()
    {
        GAME_PANEL_TYPE gpt = GAME_PANEL_TYPE.None;
        // An empty history returns None instead of throwing.
        if (m_history.Count > 0)
        {
           gpt = m_history.Peek().panel_type;
        }
        return gpt;
    }


	public void PushPanel(GAME_PANEL_TYPE gpt)
	{
        PanelStackParam psp;
        psp.panel_type = gpt;
        psp.act_btn_back = null;
        // The new screen is shown without clearing history, so OnBtnBack can return to the one
        // below.
        m_history.Push(psp);
        ShowLastPanel();
	}

	private void PopPanel()
	{
        // Pop throws on an empty stack, which is why OnBtnBack checks Count before calling this.
        m_history.Pop();
        if (m_history.Count > 0)
        {
            ShowLastPanel();
        }
        else
        {
            // An emptied history falls back to the lobby home screen, which GotoPanel makes the
            // only entry.
            GotoPanel(GAME_PANEL_TYPE.LobbyHome);
        }
    }

    public void GotoPanel(GAME_PANEL_TYPE gpt)
	{
        // Clearing first leaves exactly one entry, so a back press from here pops the stack empty
        // and PopPanel lands on LobbyHome.
        m_history.Clear();
        
        PanelStackParam psp;
        psp.panel_type = gpt;
        psp.act_btn_back = null;
        m_history.Push(psp);
		ShowLastPanel();
	}
	
	public void OnBtnBack()
	{
        if (m_history.Count == 0)
        {
			return;
        }

        // Two entries in a stage means one screen pushed over a single base screen. Popping Store
        // or Item there restarts the field characters' state machines before the screen below is
        // shown again.
        if (SingleTon<GameStateMgr>.inst.CurState == GAME_STATE_TYPE.StageState && m_history.Count == 2)
        {
            //only in poping top
            if (m_history.Peek().panel_type == GAME_PANEL_TYPE.Store || m_history.Peek().panel_type == GAME_PANEL_TYPE.Item)
            {
                SingleTon<FieldCharacterMgr>.inst.StartAllFSM();
            }
        }

        PopPanel();
	}

	public void SetRewardGold(long n)
	{
		// The {0:n0} format groups thousands with no decimals, so 12345 shows as 12,345.
		m_lbl_reward_gold.text = string.Format("{0:n0}", n);
		// The coin group punches on every call, but the register sound plays only for a nonzero
		// amount.
		iTween.PunchScale(m_grp_reward_coin, new Vector3(0.2f, 0.2f, 0), 0.2f);
		
		if (n != 0)
		{
		    SingleTon<SoundMgr>.inst.PlaySound("snd_efx_cash_register");
		}
	}

	public void SetStageNum(int n)
	{
		m_lbl_stage_num.text = n.ToString();
	}

	public void UpdateItemCnt(ITEM_ID item_id, int n_cnt)
	{
		// Diamond and bluestar show the plain number and gold gets thousand separators. A
		// consumable item updates its button on the bottom bar, and any other item changes
		// nothing.
		if (item_id == ITEM_ID.Wealth_Diamond)
		{
            PunchScaleGameObject(n_cnt, m_lbl_user_diamond.transform.parent);
			m_lbl_user_diamond.text = n_cnt.ToString();
		}
		else if (item_id == ITEM_ID.Wealth_Bluestar)
		{
            PunchScaleGameObject(n_cnt, m_lbl_user_bluestar.transform.parent);
			m_lbl_user_bluestar.text = n_cnt.ToString();
		}
		else if (item_id == ITEM_ID.Wealth_Gold)
		{
            PunchScaleGameObject(n_cnt, m_lbl_user_gold.transform.parent);
			m_lbl_user_gold.text = string.Format("{0:n0}", n_cnt);
		}
		else if (SingleTon<DbMgr>.inst.GetItemType(item_id) == ITEM_TYPE.Consume)
		{
			UpdateItemConsumeBtn(item_id, n_cnt);
		}
	}

    public void RefreshItemConsumeBtns()
	{
		CommonCenterBottomPanel pnl = m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
		pnl.RefreshConsumeItemBtns();
	}

	public void UpdateItemPanelWearBtns()
	{
		ItemPanel pnl = m_pnl_item.GetComponent<ItemPanel>();
		pnl.UpdateOwnItemWearBtns();
	}
	
	private void UpdateItemConsumeBtn(ITEM_ID item_id, int n_cnt)
	{
		CommonCenterBottomPanel pnl = m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
		pnl.UpdateConsumeItemBtn(item_id, n_cnt);
        pnl.OnBtnConsumeItemWearOn(item_id);
	}

    private void PunchScaleGameObject(int n, Transform tf)
	{
		// Only a positive count punches the icon and plays the sound, so a drop to zero updates
		// the label quietly.
		if (n > 0)
		{
			iTween.PunchScale(tf.gameObject, new Vector3(1f, 1f, 1f), 0.2f);
			SingleTon<SoundMgr>.inst.PlaySound("snd_gui_balloon");
		}
	}
	
	public void DumpStack()
	{
        // Enumerating a Stack goes from top to bottom, so the first line logged is the current
        // screen.
        foreach (PanelStackParam psp in m_history)
        {
            Debug.Log("GuiMgr::DumpStack, type: " + psp.panel_type.ToString());
        }
	}
	
	public Vector3 GetItemBarPosition(ITEM_ID item_id)
	{
		// Returns the world positions of the labels; an item that is neither a currency nor a
		// consumable yields Vector3.zero.
		Vector3 pos = Vector3.zero;
		if (item_id == ITEM_ID.Wealth_Diamond)
		{
			pos = m_lbl_user_diamond.transform.position;
		}
		else if (item_id == ITEM_ID.Wealth_Bluestar)
		{
			pos = m_lbl_user_bluestar.transform.position;
		}
		else if (item_id == ITEM_ID.Wealth_Gold)
		{
			pos = m_lbl_user_gold.transform.position;
		}
		else if (SingleTon<DbMgr>.inst.GetItemType(item_id) == ITEM_TYPE.Consume)
		{
            CommonCenterBottomPanel pnl = m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
            pos = pnl.GetConsumeItemBtnPos(item_id);
		}
		return pos;
	}

    public void SetStorePanelFirstTab(STORE_PANEL_TAB spt)
    {
        StorePanel pnl = m_pnl_store.gameObject.GetComponent<StorePanel>();
        pnl.SetFirstTab(spt);
    }

    public void SetItemPanelFirstTab(ITEM_PANEL_TAB ipt)
    {
        ItemPanel pnl = m_pnl_item.gameObject.GetComponent<ItemPanel>();
        pnl.SetFirstTab(ipt);
    }

	public void RefreshItemPanelGrid(ITEM_PANEL_TAB ipt)
    {
        ItemPanel pnl = m_pnl_item.gameObject.GetComponent<ItemPanel>();
        pnl.RefreshGrid(ipt);
    }

    public void SetBottomPanelFirstTab(BOTTOM_PANEL_TAB bpt)
    {
        CommonCenterBottomPanel pnl = m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
        pnl.SetFocusTab(bpt);
    }

    public void UpdateRarityStars(GameObject go_rarity_bar, int n_rarity)
    {
        // Each of the eight slots is reset and hidden, then the first n_rarity are shown. For
        // example, n_rarity 3 shows spr_rarity_0 to spr_rarity_2.
        HideAllStars(go_rarity_bar, n_rarity);
        ShowStars(go_rarity_bar, n_rarity);
    }

    private void HideAllStars(GameObject go_rarity_bar, int n_rarity)
    {
        // Expects children named spr_rarity_0 to spr_rarity_7 under the bar. Each one gets the
        // sprite for this rarity while hidden, so the stars shown next all share it.
        int n_max = 8;
        for (int i = 0; i < n_max; i++)
        {
            GameObject go = go_rarity_bar.transform.FindChild("spr_rarity_" + i).gameObject;
           
            UISprite spr = go.GetComponent<UISprite>();
            spr.spriteName = SingleTon<DbMgr>.inst.GetIconStarSpriteName(n_rarity);

            go.SetActive(false);
        }
    }

    private void ShowStars(GameObject go_rarity_bar, int n_rarity)
    {
        for (int i = 0; i < n_rarity; i++)
        {
            Transform tf = go_rarity_bar.transform.FindChild("spr_rarity_" + i);
            // A missing child is skipped, so a rarity above the number of slots just shows the
            // slots that exist.
            if (tf != null)
            {
                GameObject go = tf.gameObject;
                go.SetActive(true);
            }
        }
    }

    public void UpdateStoreOwnValue()
    {
        StorePanel pnl = m_pnl_store.gameObject.GetComponent<StorePanel>();
        pnl.UpdateShopItemOwnItemValue();
    }

    IEnumerator CoUpdateAndNoticeReward(ITEM_ID item_id, int n_item_value)
    {
        // The one second wait comes before any change, so the count and notice appear after the
        // caller has already switched screens, as ActionRewardPanel does.
        yield return new WaitForSeconds(1f);

        // AddOwnClassItemValue is given the amount, and its return value is shown as the new count
        // on the bar.
        SingleTon<GuiMgr>.inst.UpdateItemCnt(item_id, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(item_id, n_item_value));

        // An item other than the three currencies gets the diamond text, with its value filled in.
        string msg = string.Format(SingleTon<LocaleMgr>.inst.Get("REWARDED_WITH_DIAMOND"), n_item_value);
        if (item_id == ITEM_ID.Wealth_Diamond)
        {
            msg = string.Format(SingleTon<LocaleMgr>.inst.Get("REWARDED_WITH_DIAMOND"), n_item_value);
        }
        else  if (item_id == ITEM_ID.Wealth_Bluestar)
        {
            msg = string.Format(SingleTon<LocaleMgr>.inst.Get("REWARDED_WITH_BLUESTAR"), n_item_value);
        }
        else if (item_id == ITEM_ID.Wealth_Gold)
        {
            msg = string.Format(SingleTon<LocaleMgr>.inst.Get("REWARDED_WITH_GOLD"), n_item_value);
        }

        SingleTon<NoticeMgr>.inst.Notice(msg);
    }

    public void UpdateAndNoticeReward(ITEM_ID item_id, int n_item_value)
    {
        // The coroutine runs on GuiMgr, so it keeps going when the panel that asked for it is
        // deactivated.
        StartCoroutine(CoUpdateAndNoticeReward(item_id, n_item_value));
    }

    public void UpdateLeaderboardAndAchievementBtn(bool b_connected)
    {
        IntroPanel pnl = m_pnl_intro.gameObject.GetComponent<IntroPanel>();
        // Both buttons are looked up by name, under the intro panel's center button group, on
        // every call.
        GameObject btn_lb = pnl.m_grp_center_middle_buttons.transform.FindChild("btn_leader_board").gameObject;
        GameObject btn_achieve = pnl.m_grp_center_middle_buttons.transform.FindChild("btn_achievements").gameObject;

        UIButton uiBtn_lb = btn_lb.GetComponent<UIButton>();
        UIButton uiBtn_achieve = btn_achieve.GetComponent<UIButton>();

        if (b_connected)
        {
            uiBtn_lb.isEnabled = true;
            uiBtn_achieve.isEnabled = true;
        }
        else
        {
            uiBtn_lb.isEnabled = false;
            uiBtn_achieve.isEnabled = false;
        }
    }
    
    public void UpdatePauseGameBtn(bool b)
    {
        StageBattlePanel pnl = m_pnl_stage_battle.GetComponent<StageBattlePanel>();
        pnl.UpdatePauseGameBtn(b);
    }

    public void UpdateActionRewardType(ActionRewardType art)
    {
        ActionRewardPanel pnl = m_pnl_action_reward.GetComponent<ActionRewardPanel>();
        // Only stores the type. ActionRewardPanel reads it in OnEnable, so this must be called
        // before that panel is shown.
        pnl.m_artype = art;
    }


    public void OnPauseInStageBattle()
    {
        // Ignored outside a stage. GotoPanel replaces the history, so while paused the stack holds
        // only PauseGame, and a back press resumes through Update.
        if (SingleTon<GameStateMgr>.inst.CurState != GAME_STATE_TYPE.StageState)
        {
            return;
        }
        SingleTon<FieldCharacterMgr>.inst.StopAllFSM();
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.PauseGame);
    }

    public void OnResumeInStageBattle()
    {
        if (SingleTon<GameStateMgr>.inst.CurState != GAME_STATE_TYPE.StageState)
        {
            return;
        }
        // Restarts the state machines stopped by OnPauseInStageBattle and makes StageBattle the
        // only history entry.
        SingleTon<FieldCharacterMgr>.inst.StartAllFSM();
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageBattle);
    }

    public int GetScaledFullWidth()
    {
        // Gives the width at a fixed height of 720 that keeps the screen's aspect ratio. The
        // multiplication comes first and the integer division truncates, so 1920x1080 gives 1280
        // and 1280x800 gives 1152.
        int n_width = Screen.width * 720 / Screen.height;
        
        return n_width;
    }
}
