/*
 * Offers a random currency reward for watching a rewarded video ad. Each time the panel is
 * enabled, it slides in, rolls the reward item and its amount and shows the localized message.
 * Playing the video registers this panel's handlers with the ad manager and returns to the lobby.
 * The reward is granted only when the rewarded callback fires.
 */
using UnityEngine;

public class VideoAdPanel : PanelBase {
	public UILabel m_lbl_msg;

	public UITexture m_tex_stripe;
	public GameObject m_grp_buttons;

	public UISprite m_spr_item_icon;
	public UILabel m_lbl_item_value;

	public ITEM_ID m_item_id;
	public int m_item_value;

	void OnEnable()
	{
		StartBeginDirect();

		UpdateItem();
		UpdateMsg();
	}

	void StartBeginDirect()
	{
		gameObject.transform.localPosition = Vector3.zero;
		m_grp_buttons.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		m_tex_stripe.width = Screen.width;

		iTween.MoveFrom(gameObject, iTween.Hash("time", 0.3f, "easeType", "easeOutQuad", "islocal", true,
		                                        "position", new Vector3(-Screen.width, 0.0f, 0.0f)));
		// The 0.3-second delay lets the buttons spring in only after the panel slide has finished.
		iTween.ScaleFrom(m_grp_buttons, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring",
		                                            "scale", new Vector3(0.0f, 0.0f, 0.0f)));

		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_button_appear", 0.3f);
	}

	void UpdateItem() {
		// Two separate rolls decide the item: gold if the first passes, otherwise bluestar if the
		// second passes, otherwise diamond.
		if (SingleTon<DbMgr>.inst.GetProbOfPercent(90)) {
			m_item_id		= ITEM_ID.Wealth_Gold;
			m_item_value	= SingleTon<DbMgr>.inst.GetVideoPlayRewardItemValue(m_item_id);
		}
		else if (SingleTon<DbMgr>.inst.GetProbOfPercent(95)) {
			m_item_id		= ITEM_ID.Wealth_Bluestar;
			m_item_value	= SingleTon<DbMgr>.inst.GetVideoPlayRewardItemValue(m_item_id);
		}
		else {
			m_item_id		= ITEM_ID.Wealth_Diamond;
			m_item_value	= SingleTon<DbMgr>.inst.GetVideoPlayRewardItemValue(m_item_id);
		}

		// The icon name comes from the lowercased enum name, so Wealth_Gold gives
		// icon_item_wealth_gold, and an amount of 12345 is shown as 12,345.
		m_spr_item_icon.spriteName	= "icon_item_" + m_item_id.ToString().ToLower();
		m_lbl_item_value.text		= m_item_value.ToString("#,##0");
	}

	void UpdateMsg() {
		m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get("GREAT_CHANCE");
	}
	
	public void OnRewardedVideoAd()
	{
		SingleTon<GuiMgr>.inst.UpdateAndNoticeReward(m_item_id, m_item_value);
	}
	
	public void OnFinishedVideoAd()
	{
	}
	
	public void OnBtnPlayVideo()
	{
		SingleTon<UnityAdsMgr>.inst.RegisterHandler(OnRewardedVideoAd, OnFinishedVideoAd);
		SingleTon<UnityAdsMgr>.inst.ShowRewardedVideoAd();
		
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
	}
	
	public void OnBtnCancel()
	{
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
	}
}
