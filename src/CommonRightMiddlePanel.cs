/*
 * A right-side button column that slides in from x = 300 on each enable, after its position is
 * reset to the one saved in Awake. Its buttons move the game state backward, open the story-end
 * panel, or open the battle panel and then move forward into the stage state.
 */
using UnityEngine;

public class CommonRightMiddlePanel : PanelBase {
	public GameObject m_grp_buttons;
	private Vector3 m_v3_grp_buttons_org_local_pos = Vector3.zero;

	void Awake() {
		this.m_v3_grp_buttons_org_local_pos = this.m_grp_buttons.transform.localPosition;
	}
	
	void OnEnable() {
		m_grp_buttons.transform.localPosition = this.m_v3_grp_buttons_org_local_pos;
		iTween.MoveFrom(m_grp_buttons, iTween.Hash("delay", 0.2f, "time", 0.3f, "easeType", "spring", "islocal", true, "x", 300));
		UpdateBtnLocale();
	}
	
	public void OnBtnIntro() {
		SingleTon<GameStateMgr>.inst.BackwardState(true);
	}
	
	public void OnBtnOutro() {
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StoryEnd);
	}
	
	public void OnBtnAdventure() {
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageBattle);
		SingleTon<GameStateMgr>.inst.ForwardState(GAME_STATE_TYPE.StageState, false);
	}
	
	void UpdateBtnLocale() {
	}
}
