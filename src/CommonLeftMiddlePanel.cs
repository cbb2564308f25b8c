/*
 * A left-side menu column whose buttons slide in from the left each time the panel is enabled. Its
 * buttons route to other panels through GuiMgr, switching the map and main camera where the target
 * needs one. Awake saves the column's local position so OnEnable can restore it before
 * iTween.MoveFrom animates it in from x = -300.
 */
using UnityEngine;

public class CommonLeftMiddlePanel : PanelBase {
	public GameObject m_grp_buttons;
	private Vector3 m_v3_grp_buttons_org_local_pos = Vector3.zero;

	void Awake() {
		this.m_v3_grp_buttons_org_local_pos = this.m_grp_buttons.transform.localPosition;
	}
	
	void OnEnable() {
		m_grp_buttons.transform.localPosition = this.m_v3_grp_buttons_org_local_pos;
		iTween.MoveFrom(m_grp_buttons, iTween.Hash("delay", 0.2f, "time", 0.3f, "easeType", "spring", "islocal", true, "x", -300));
		UpdateAlbumnButton();
		UpdateBtnLocale();
	}
	
	public void OnBtnItem() {
		SingleTon<MapMgr>.inst.ShowMap(MapMgr.MAP_TYPE.HeroMap);
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Item);
	}

	public void OnBtnStore() {
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Store);
	}
	
	
	public void OnBtnAlbumn() {
		SingleTon<MapMgr>.inst.ShowMap(MapMgr.MAP_TYPE.AlbumnMap);
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Albumn);
		SingleTon<CameraMgr>.inst.SetMainCamera(MapMgr.MAP_TYPE.AlbumnMap, null);
	}
	
	public void OnBtnAdventure() {
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageList);
	}
	
	public void OnBtnCraft() {		
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Craft);
	}

	public void OnBtnExit() {
		// Exit moves the game state machine backward.
		SingleTon<GameStateMgr>.inst.BackwardState(true);
	}
	
	void UpdateAlbumnButton() {
		Transform t	 = m_grp_buttons.transform.FindChild("btn_albumn");
		// The album button is deactivated on every enable.
		t.gameObject.SetActive(false);
	}
	
	void UpdateBtnLocale() {
		// btn_albumn is still localized even though UpdateAlbumnButton hides it.
		string[] btn_names = {"btn_adventure", "btn_albumn", "btn_craft", "btn_item", "btn_store", "btn_returntointro"};
		Utility.UpdateBtnLocale(this.m_grp_buttons.transform, btn_names);
	}
}
