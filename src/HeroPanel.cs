/*
 * Hero screen that springs its dialog in with a sound on every enable. The home button shows the
 * field map and switches to the lobby panel, and level-up only plays a sound.
 */
using UnityEngine;


public class HeroPanel : PanelBase {

	public GameObject m_grp_hero_dlg;

	void OnEnable() {
		StartBeginDirect ();
	}

	void StartBeginDirect() {
	    m_grp_hero_dlg.transform.localScale = new Vector3 (1, 1, 1);
		iTween.ScaleFrom(m_grp_hero_dlg, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring", "scale", new Vector3(0, 0, 0)) );
		SingleTon<SoundMgr>.inst.PlaySound ("snd_efx_widget_appear", 0.3f);

	}

	public void OnBtnHome() {
		SingleTon<MapMgr>.inst.ShowMap (MapMgr.MAP_TYPE.FieldMap);
		SingleTon<GuiMgr>.inst.GotoPanel (GuiMgr.GAME_PANEL_TYPE.LobbyHome);
	}

	public void OnBtnLevelUp() {
		SingleTon<SoundMgr>.inst.PlaySound ("snd_efx_widget_appear", 0.3f);
	}

	public void OnBtnGradeUp() {
	}

}//public class HeroPanel : PanelBase{
