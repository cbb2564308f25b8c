/*
 * Shows a reward offer for one of three external actions, chosen by m_artype, and handles its
 * buttons. Each time the panel is enabled it slides in, reloads the reward amount and picks its
 * message. Pressing the action button opens the matching external page, sets a flag on GlobalApp
 * and returns to the lobby. m_artype has to be set before the panel is enabled, because OnEnable
 * reads it.
 */
using UnityEngine;
using System;

public class ActionRewardPanel : PanelBase 
{
    public ActionRewardType m_artype;
    public UILabel m_lbl_msg;
    public UITexture m_tex_stripe;
    public GameObject m_grp_buttons;
    public UIWidget m_wdgt_container;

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
        // MoveFrom and ScaleFrom animate from the given value back to the current one, so the rest
        // position and full button scale are restored first and serve as the end points.
        gameObject.transform.localPosition = Vector3.zero;
        m_grp_buttons.transform.localScale = new Vector3(1f, 1f, 1f);

        m_wdgt_container.width = SingleTon<GuiMgr>.inst.GetScaledFullWidth();

        iTween.MoveFrom(gameObject, iTween.Hash("time", 0.3f, "easeType", "easeOutQuad", "islocal", true,
            "position", new Vector3(-Screen.width, 0f, 0f)));

        // The buttons pop in only after the 0.3 second slide has finished.
        iTween.ScaleFrom(m_grp_buttons, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring", "scale", new Vector3(0f, 0f, 0f)));
        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_button_appear", 0.3f);
    }

    void UpdateItem()
    {
        m_item_id = ITEM_ID.Wealth_Bluestar;
        m_item_value = SingleTon<DbMgr>.inst.GetActionRewardItemValue(m_item_id);

        // The sprite name comes from the enum name in lower case, for example
        // icon_item_wealth_bluestar.
        m_spr_item_icon.spriteName = string.Format("icon_item_{0}", m_item_id.ToString().ToLower());

        // Formats with group separators, so 1500 shows as 1,500 and 0 shows as 0.
        m_lbl_item_value.text = m_item_value.ToString("#,##0");

        if (m_artype == ActionRewardType.None)
        {
            m_spr_item_icon.gameObject.SetActive(false);
            m_lbl_item_value.gameObject.SetActive(false);
        }
        else
        {
            m_spr_item_icon.gameObject.SetActive(true);
            m_lbl_item_value.gameObject.SetActive(true);
        }
    }

    void UpdateMsg()
    {
        if (m_artype == ActionRewardType.None)
        {
            m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get("REVIEW_REWARD_NOTICE");
        }
        else if (m_artype == ActionRewardType.FacebookLike)
        {
            m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get("FACEBOOK_LIKE_REWARD_NOTICE");
        }
        else if(m_artype == ActionRewardType.TwitterFollow)
        {
            m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get("TWITTER_FOLLOW_REWARD_NOTICE");
        }
    }

    public void OnBtnRate()
    {
        if (m_artype == ActionRewardType.None)
        {
            SingleTon<PlatformMgr>.inst.GotoRatePage();
            SingleTon<GlobalApp>.inst.rewardedFirstRate = true;
            SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
        }
        else if (m_artype == ActionRewardType.FacebookLike)
        {
            SingleTon<PlatformMgr>.inst.GotoFacebookLikePage();
            SingleTon<GlobalApp>.inst.rewardedFacebookLike = true;
            SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);

            // Only this branch and the TwitterFollow branch grant the item; the None branch sets
            // its flag without calling UpdateAndNoticeReward. The grant runs as a coroutine on
            // GuiMgr, so it keeps going after GotoPanel has hidden this panel.
            SingleTon<GuiMgr>.inst.UpdateAndNoticeReward(m_item_id, m_item_value);
            
        }
        else if (m_artype == ActionRewardType.TwitterFollow)
        {
			SingleTon<PlatformMgr>.inst.GotoTwitterFollow();
            SingleTon<GlobalApp>.inst.rewardedTwitterFollow = true;
            SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);

            SingleTon<GuiMgr>.inst.UpdateAndNoticeReward(m_item_id, m_item_value);
        }
    }
    
    public void OnBtnCancel()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
    }
}
