/*
 * Title screen that, on each enable, springs the center buttons in, shows story buttons according
 * to saved progress flags, and localizes labels and the title. Every frame it draws a build
 * version label and switches the play services login/logout and leaderboard/achievement buttons by
 * connection state. Buttons hand work to the state, platform, locale and popup managers. Play
 * disables input, refreshes load data and shows a modal loading screen whose callback, GoPlay,
 * moves on to the lobby state.
 */
using UnityEngine;
using System.Text;


public class IntroPanel : PanelBase {
	public GameObject m_grp_center_middle_buttons;
	public UIButton m_btn_prologue;
	public UIButton m_btn_epilogue;
	public UILabel m_lbl_title;
	public UISprite m_spr_leaderboard;
	public UISprite m_spr_achievement;
	public GameObject m_btn_cs;

	/// <summary>
	/// Holds the scale of m_grp_center_middle_buttons captured in Awake; ScaleFrom animates from
	/// zero back to it.
	/// </summary>
	private Vector3 m_v_title_origin_scale = Vector3.zero;

	void Awake() {
		m_v_title_origin_scale = m_grp_center_middle_buttons.transform.localScale;
	}

	void OnEnable() {
		StartBeginDirect ();
		UpdateStoryBtns ();
		UpdateBtnLocale ();
		UpdateTitleLocale ();
	}

	/// <summary>
	/// Runs on every GUI event and builds codeName-bundleVersion, appending -bundleVersionCode only
	/// when it is non-empty; e.g. "c", "1.2", "7" gives "c-1.2-7", and an empty code gives "c-1.2".
	/// </summary>
	void OnGUI() {

		StringBuilder sb = new StringBuilder();
		sb.Append(CurrentBundleVersion.codeName);
		sb.Append("-");
		sb.Append(CurrentBundleVersion.bundleVersion);

		if(!string.IsNullOrEmpty(CurrentBundleVersion.bundleVersionCode))
		{
			sb.Append("-");
			sb.Append(CurrentBundleVersion.bundleVersionCode);
		}

		GUILayout.BeginVertical();
		GUILayout.Label (sb.ToString());
		GUILayout.EndVertical();
	}

	/// <summary>
	/// Polls the connection every frame, so the buttons follow connects and disconnects without
	/// other hooks.
	/// </summary>
	void Update() {
		UpdateSnsBtns( 
			SingleTon<PlatformMgr>.inst.AosIsGPlaySvcConnected()
			);

		SingleTon<GuiMgr>.inst.UpdateLeaderboardAndAchievementBtn(SingleTon<PlatformMgr>.inst.AosIsGPlaySvcConnected());
	}



	void StartBeginDirect() {
		// Reset before ScaleFrom because StartEndDirect shrinks the group to zero; without it the
		// spring would return to zero.
		m_grp_center_middle_buttons.transform.localScale = m_v_title_origin_scale;
		iTween.ScaleFrom(m_grp_center_middle_buttons, iTween.Hash("delay", 0.2f, "time", 0.3f, "easeType", "spring", "scale", new Vector3(0, 0, 0)) );
		SingleTon<SoundMgr>.inst.PlaySound ("snd_efx_button_appear", 0.2f);

		m_spr_leaderboard.spriteName = "ic_play_games_badge_leaderboards_green";
		m_spr_achievement.spriteName = "ic_play_games_badge_achievements_green";

		// Hidden for every language but kor; nothing here reactivates it.
		if(SingleTon<LocaleMgr>.inst.m_lang != LocaleMgr.LANG.kor ) {
			m_btn_cs.SetActive(false);
		}
	}

	public void StartEndDirect() {
		iTween.ScaleTo (m_grp_center_middle_buttons, iTween.Hash ("time", 0.3f, "easeType", "easeOutQuad", "scale", new Vector3(0, 0, 0)));
	}



	public void GoPlay() {
		SingleTon<GameStateMgr>.inst.ForwardState (GAME_STATE_TYPE.LobbyState, false);
	}
	/// <summary>
	/// Input goes off and load data is refreshed before the loading screen, whose callback GoPlay
	/// forwards to the lobby state; input is not re-enabled here.
	/// </summary>
	public void OnBtnPlay() {
		SingleTon<GlobalApp>.inst.inputEnabled = false;
		SingleTon<GlobalApp>.inst.UpdateLoadData ();
		SingleTon<GuiMgr>.inst.ShowModalLoadingScreen (new EventDelegate.Callback (GoPlay));
	}

	public void OnBtnShowLeaderBoard() {
		
		SingleTon<PlatformMgr>.inst.ShowLeaderBoard ();

		Debug.Log ("OnBtnShowLeaderBoard, try to open leaderboard...");
	}
	
	public void OnBtnShowAchievements(){
		
		SingleTon<PlatformMgr>.inst.ShowAchievement ();
		Debug.Log ("OnBtnShowAchievements, try to open achievements...");
	}

	public void OnBtnStoryBegin() {
		SingleTon<GameStateMgr>.inst.ForwardState (GAME_STATE_TYPE.StoryBeginState, false);
	}

	public void OnBtnStoryEnd() {
		SingleTon<GameStateMgr>.inst.ForwardState (GAME_STATE_TYPE.StoryEndState, false);
	}

	public void OnBtnFacebookLogin() {
		SingleTon<PlatformFacebookMgr>.inst.Login ();
	}

	public void OnBtnFacebookLogout() {
		SingleTon<PlatformFacebookMgr>.inst.Logout ();
	}

	public void OnBtnGPlaySvcLogin() {
		SingleTon<PlatformMgr>.inst.AosGPlaySvcConnect ();
		Debug.Log("OnBtnGPlaySvcLogin, try to connect..., state: " + GooglePlayConnection.state );
	}
	
	public void OnBtnGPlaySvcLogout() {
		SingleTon<PlatformMgr>.inst.AosGPlaySvcDisconnect ();
		Debug.Log("OnBtnGPlaySvcLogin, try to disconnect..., state: " + GooglePlayConnection.state );
	}

	public void OnBtnTwitterLogin() {
	}

	public void OnBtnYesOfInitGameDataDlg() {

		// Resets local data, reloads it and saves it, then shows the localized notice.
		SingleTon<GlobalApp> .inst.InitLocalData ();
		SingleTon<GlobalApp> .inst.LoadLocalData ();
		SingleTon<GlobalApp> .inst.SaveLocalData ();
		SingleTon<NoticeMgr>.inst.Notice ( SingleTon<LocaleMgr>.inst.Get("YouHaveInitGameData"), 0.0f);
	}

	public void OnBtnInitGameData() {

		// Only the yes answer resets data; no passes a null callback.
		SingleTon<PopupDlgMgr>.inst.ShowYesNoDlg (SingleTon<LocaleMgr>.inst.Get("DoYouWantToInitGameData???"),
			new EventDelegate.Callback( OnBtnYesOfInitGameDataDlg), null);
	}

	void UpdateStoryBtns() {
		// Prologue shows only once seenPrologueFirstPlay is set; epilogue only after
		// winLastBossStage.
		m_btn_prologue.gameObject.SetActive (SingleTon<GlobalApp>.inst.seenPrologueFirstPlay);
		m_btn_epilogue.gameObject.SetActive(SingleTon<GlobalApp>.inst.winLastBossStage);
	}

	void UpdateBtnLocale() {
		string[] sa = {"btn_prologue", "btn_epilogue", "btn_initgame"};
		Utility.UpdateBtnLocale (m_grp_center_middle_buttons.transform, sa);
	}

	void UpdateSnsBtns(bool b_connected) {

		// Acts only on Android and the Windows or macOS editor; on other platforms the buttons
		// keep their current state.
		if(Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.WindowsEditor ||
		   Application.platform == RuntimePlatform.OSXEditor 
		   ) {
			GameObject go_btn_sns_login = m_grp_center_middle_buttons.transform.FindChild ("btn_gplaysvc_login").gameObject;
			GameObject go_btn_sns_logout = m_grp_center_middle_buttons.transform.FindChild ("btn_gplaysvc_logout").gameObject;
			
			// SetActive runs only when the state must change; activeInHierarchy is also false when
			// a parent is inactive.
			if (b_connected) {
				if (go_btn_sns_login.activeInHierarchy) {
					go_btn_sns_login.SetActive (false);
				}
				if (!go_btn_sns_logout.activeInHierarchy) {
					go_btn_sns_logout.SetActive (true);
				}
			} else {
				if (!go_btn_sns_login.activeInHierarchy) {
					go_btn_sns_login.SetActive (true);
				}
				if (go_btn_sns_logout.activeInHierarchy) {
					go_btn_sns_logout.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Same pattern as UpdateSnsBtns; the invite button toggles together with logout, only when
	/// logout's state changes.
	/// </summary>
	void UpdateFacebookBtns(bool b_connected) {
		GameObject go_btn_facebook_login = m_grp_center_middle_buttons.transform.FindChild ("btn_facebook_login").gameObject;
		GameObject go_btn_facebook_logout = m_grp_center_middle_buttons.transform.FindChild ("btn_facebook_logout").gameObject;
		GameObject go_btn_facebook_invite = m_grp_center_middle_buttons.transform.FindChild ("btn_facebook_invite").gameObject;

		if (b_connected) {
			if (go_btn_facebook_login.activeInHierarchy) {
				go_btn_facebook_login.SetActive (false);
			}
			if(!go_btn_facebook_logout.activeInHierarchy) {
				go_btn_facebook_logout.SetActive(true);
				go_btn_facebook_invite.SetActive(true);
			}
		}else{
			if (!go_btn_facebook_login.activeInHierarchy) {
				go_btn_facebook_login.SetActive (true);
			}
			if(go_btn_facebook_logout.activeInHierarchy) {
				go_btn_facebook_logout.SetActive(false);
				go_btn_facebook_invite.SetActive(false);
			}
		}

	}

	void UpdateTitleLocale() {
		m_lbl_title.text = SingleTon<LocaleMgr> .inst.Get ("GAME_TITLE");
	}

	public void OnBtnCS() {
		// URLs come from the locale table, so each language can open a different page.
		Application.OpenURL (SingleTon<LocaleMgr> .inst.Get ("CS_URL"));
	}

	public void OnBtnHelp() {
		Application.OpenURL (SingleTon<LocaleMgr> .inst.Get ("MANUAL_URL"));
	}

	public void OnBtnCoupon() {
		SingleTon<GuiMgr>.inst.PushPanel(GuiMgr.GAME_PANEL_TYPE.Coupon);
	}

	public void OnBtnFacebookInvite() {
		SingleTon<PlatformFacebookMgr>.inst.OpenInviteWindow ();
	}
}
