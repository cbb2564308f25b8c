/*
 * Shows one character preview per database row in a scrolling grid while the panel is enabled, and
 * highlights whichever entry the grid centers on. Enabling starts a coroutine that builds the
 * pooled entries and then hooks the grid's UICenterOnChild to OnCenterItem. Disabling returns the
 * grid's children named with the cha_ prefix to the pool. m_center_item remembers the highlighted
 * entry so the next center change can shrink it back.
 */
using UnityEngine;
using System.Collections;

public class AlbumnPanel : PanelBase {
	public UIGrid m_grd_albumn;
	private GameObject m_center_item = null;
	public UILabel m_lbl_char_name;
	public float m_f_center_scale_duration = 0.2f;
	public Vector3 m_v_center_scale = new Vector3 (1.5f, 1.5f, 1.5f);
	private Vector3 m_v_org_scale =new Vector3 (1f, 1f, 1f);

	void Start() {
	}
	
	/// <summary>
	/// Building waits for the end of the frame in which the panel was enabled, and the center
	/// callback is attached only after the entries are in the grid.
	/// </summary>
	IEnumerator CoLoadAlbumnCharacters() {
		yield return new WaitForEndOfFrame();
		LoadAlbumnCharacters();
		InitOnCenterCallBack();
	}
	
	void OnEnable(){
		StartCoroutine(CoLoadAlbumnCharacters());
	}
	
	void OnDisable(){
		UnLoadAlbumnCharacters();
	}

	
	void UnLoadAlbumnCharacters() {
		foreach (Transform child in this.m_grd_albumn.transform) {
			if (child.name.StartsWith("cha_")) {
				SingleTon<GameObjectPoolMgr>.inst.Destroy(child.gameObject, 0.0f);
			}
		}
	}
	
	void LoadAlbumnCharacters() {
		int n_char_cnt = SingleTon<DbMgr>.inst.GetCharacterCnt();
		for (int i = 0; i < n_char_cnt; ++i) {
			CharacterDataRow cdr = SingleTon<DbMgr>.inst.GetCharacterDataRow(i);
			// Each entry is first created under the GuiMgr object and only moved into the grid by
			// AddChild at the end of the loop.
			GameObject g1 = SingleTon<GameObjectPoolMgr>.inst.Create("sitem_albumn", Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform, true);
			g1.transform.localScale = new Vector3 (1f, 1f, 1f);
			g1.name = cdr.name;
			GameObject g2 = SingleTon<AlbumnCharacterMgr>.inst.CreateCharacter(cdr.prf_name, g1.transform);
			// The model is put on the NGUI layer, its CharacterController is disabled and its
			// shadow hidden. It is then scaled by 200, lowered 150 units and turned 180 degrees
			// about y inside its entry.
			g2.ChangeLayerRecursively("NGUI");
			g2.GetComponent<CharacterController>().enabled = false;
			g2.transform.FindChild("shadow").gameObject.SetActive(false);
			g2.transform.localScale = new Vector3 (200f, 200f, 200f);
			g2.transform.localPosition = new Vector3 (0f, -150f, 0f);
			g2.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			this.m_grd_albumn.AddChild(g1.transform);
		}
	}
	
	public void OnBtnHome() {
		SingleTon<MapMgr>.inst.ShowMap(MapMgr.MAP_TYPE.HeroMap);
		SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
		SingleTon<CameraMgr>.inst.SetMainCamera(MapMgr.MAP_TYPE.HeroMap, null);
	}

	public void InitOnCenterCallBack() {
		UICenterOnChild comp = this.m_grd_albumn.gameObject.GetComponent<UICenterOnChild>();
		// Assigning onCenter replaces any earlier handler rather than adding to it.
		comp.onCenter = OnCenterItem;
	}

	/// <summary>
	/// Centering the same object again does nothing. Otherwise the old entry eases back to scale 1
	/// and idles, and the new one eases to m_v_center_scale (1.5 by default) over
	/// m_f_center_scale_duration (0.2 s) and plays attack. The name label grows from zero scale
	/// while showing the new entry's name.
	/// </summary>
	public void OnCenterItem(GameObject centeredObject) {
		if (this.m_center_item != centeredObject) {
			AlbumnScrollItem comp = centeredObject.GetComponent<AlbumnScrollItem>();
			if (this.m_center_item != null) {
				TweenScale org_char_item_scale = TweenScale.Begin (this.m_center_item, this.m_f_center_scale_duration, this.m_v_org_scale);
				org_char_item_scale.method = UITweener.Method.EaseInOut;

				this.m_center_item.GetComponent<AlbumnScrollItem>().DoCharAnimate(ANIM_TYPE.idle);
			}


			TweenScale center_char_scale = TweenScale.Begin (centeredObject, this.m_f_center_scale_duration, this.m_v_center_scale);
			center_char_scale.method = UITweener.Method.EaseInOut;

			TweenScale label_scale = TweenScale.Begin (this.m_lbl_char_name.gameObject, this.m_f_center_scale_duration, Vector3.one);
			label_scale.method = UITweener.Method.EaseInOut;
			label_scale.from = Vector3.zero;
			this.m_lbl_char_name.text = centeredObject.name;
			this.m_center_item = centeredObject;

			comp.DoCharAnimate(ANIM_TYPE.attack);
		}
	}
}
