using UnityEngine;

/// <summary>
/// Battle screen of a stage; its pause button is wired to GuiMgr.OnPauseInStageBattle.
/// </summary>
public class StageBattlePanel : PanelBase {
	public UIButton m_btn_pause;

	public void UpdatePauseGameBtn(bool b) {
		m_btn_pause.isEnabled = b;
	}
}
