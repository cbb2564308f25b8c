/*
 * Shows a modal message popup in one of three button layouts (OK, yes/no, store/no), keeping each
 * request on a stack whose top entry drives what is on screen. Each Show method pushes a parameter
 * record and calls ShowDlg, which reads the top record, hides every widget, re-enables the
 * background, stripe and label plus that layout's buttons, slides the container in and activates
 * the object. Button handlers peek the top record and pass the matching callback to
 * StartEndDirect. When the background fade-out finishes, HideDlg pops the record and deactivates
 * the object, and only then does the callback run. Opening a popup while another is shown replaces
 * the displayed content, and the earlier record stays beneath it on the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupDlgMgr : SingleTon<PopupDlgMgr>
{
	enum POPUP_DLG_TYPE
	{
		OK,
		YES_NO,
		STORE_NO
	}
	struct PopupParam
	{
		public POPUP_DLG_TYPE dlgtype;
		public string msg;
		public EventDelegate.Callback act_ok;
		public EventDelegate.Callback act_yes;
		public EventDelegate.Callback act_no;
	}
	
	public UILabel m_lbl_msg;
	public UIButton m_btn_ok;
	public UIButton m_btn_yes;
	public UIButton m_btn_no;
	public UIButton m_btn_store;
	public UITexture m_tex_stripe;
	public UITexture m_tex_bg;
	public UIWidget m_wdgt_container;
	
	public GameObject m_grp_buttons;
	
	/// <summary>
	/// The top of this stack is always the popup being shown or closed; each push is paired with
	/// one pop in HideDlg.
	/// </summary>
	Stack<PopupParam> m_popupinfos = new Stack<PopupParam>();

	/// <summary>
	/// Binds every widget field by child object name, overwriting anything assigned in the
	/// Inspector.
	/// </summary>
	void Awake()
	{
		m_lbl_msg		= this.transform.FindRecursively("lbl_msg").gameObject.GetComponent<UILabel>();
		m_btn_ok		= this.transform.FindRecursively("btn_ok").gameObject.GetComponent<UIButton>();
		m_btn_yes		= this.transform.FindRecursively("btn_yes").gameObject.GetComponent<UIButton>();
		m_btn_no		= this.transform.FindRecursively("btn_no").gameObject.GetComponent<UIButton>();
		m_btn_store		= this.transform.FindRecursively("btn_store").gameObject.GetComponent<UIButton>();
		m_tex_stripe	= this.transform.FindRecursively("tex_stripe").gameObject.GetComponent<UITexture>();
		m_tex_bg		= this.transform.FindRecursively("tex_bg").gameObject.GetComponent<UITexture>();
		m_wdgt_container= this.transform.FindRecursively("wdgt_container").gameObject.GetComponent<UIWidget>();
		
		m_grp_buttons	= this.transform.FindRecursively("grp_buttons").gameObject;
	}

	public void ShowOkDlg(string msg, EventDelegate.Callback act_ok = null)
	{
		PopupParam popup = new PopupParam();
		popup.dlgtype	= POPUP_DLG_TYPE.OK;
		popup.msg		= msg;
		popup.act_ok	= act_ok;
		
		m_popupinfos.Push(popup);
		ShowDlg();
	}

	public void ShowYesNoDlg(string msg, EventDelegate.Callback act_yes, EventDelegate.Callback act_no)
	{
		PopupParam popup = new PopupParam();
		popup.dlgtype	= POPUP_DLG_TYPE.YES_NO;
		popup.msg		= msg;
		popup.act_yes	= act_yes;
		popup.act_no	= act_no;
		
		m_popupinfos.Push(popup);
		ShowDlg();
	}

	/// <summary>
	/// Only act_yes is stored, and it fires when Store is pressed; No closes with a null callback,
	/// so nothing extra runs.
	/// </summary>
	public void ShowStoreNoDlg(string msg, EventDelegate.Callback act_yes = null)
	{
		PopupParam popup = new PopupParam();
		popup.dlgtype	= POPUP_DLG_TYPE.STORE_NO;
		popup.msg		= msg;
		popup.act_yes	= act_yes;
		
		m_popupinfos.Push(popup);
		ShowDlg();
	}
	
	void ShowDlg()
	{
		if ( m_popupinfos.Count == 0 )
		{
			Debug.LogError("popupitem is empty");
			return;	
		}

		PopupParam popup	= m_popupinfos.Peek();
		m_lbl_msg.text		= popup.msg;
			
		// Everything is hidden first so buttons left over from a previous layout, such as OK after
		// a yes/no popup, do not stay visible.
		HideAllComponents();
		ShowCommonComponents();
		
		if ( POPUP_DLG_TYPE.OK == popup.dlgtype )
		{
			m_btn_ok.gameObject.SetActive(true);
		}
		else if ( POPUP_DLG_TYPE.YES_NO == popup.dlgtype )
		{
			m_btn_yes.gameObject.SetActive(true);
			m_btn_no.gameObject.SetActive(true);
		}
		else if ( POPUP_DLG_TYPE.STORE_NO == popup.dlgtype )
		{
			m_btn_store.gameObject.SetActive(true);
			m_btn_no.gameObject.SetActive(true);
		}

		// The tweens are set up before the object is activated, so the first visible frame already
		// starts off-screen at -Screen.width.
		StartBeginDirect();
		
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Runs from the fade-out tween's onFinished, so the pop happens once per close and never while
	/// the closing animation is still playing.
	/// </summary>
	void HideDlg()
	{
		m_lbl_msg.text		= string.Empty;

		m_popupinfos.Pop();
		
		gameObject.SetActive(false);
	}

	void ShowCommonComponents()
	{
		m_tex_stripe.gameObject.SetActive(true);
		m_lbl_msg.gameObject.SetActive(true);
		m_tex_bg.gameObject.SetActive(true);
		
	}

	void HideAllComponents()
	{
		m_tex_bg.gameObject.SetActive(false);
		m_tex_stripe.gameObject.SetActive(false);
		m_lbl_msg.gameObject.SetActive(false);
		m_btn_ok.gameObject.SetActive(false);
		m_btn_yes.gameObject.SetActive(false);
		m_btn_no.gameObject.SetActive(false);
		m_btn_store.gameObject.SetActive(false);
	}

	/// <summary>
	/// Slides the container from -Screen.width to the centre over 0.3 seconds with ease-out while
	/// the background fades from 0 to 0.7 alpha.
	/// </summary>
	void StartBeginDirect()
	{
		// 위치 초기화
		m_wdgt_container.gameObject.transform.localPosition = Vector3.zero;
		
		// UI 크기 변경
		m_wdgt_container.width	= SingleTon<GuiMgr>.inst.GetScaledFullWidth();
		
		// start direction
		m_wdgt_container.transform.localPosition
			= new Vector3( -Screen.width, 0, 0 );
		
		TweenPosition tp_container
			= TweenPosition.Begin(m_wdgt_container.gameObject, 0.3f, Vector3.zero);
		tp_container.from		= new Vector3( -Screen.width, 0, 0 );
		tp_container.method		= UITweener.Method.EaseOut;

		TweenAlpha ta_bg = TweenAlpha.Begin( m_tex_bg.gameObject, 0.3f, 0.7f);
		ta_bg.from				= 0.0f;
		ta_bg.method			= UITweener.Method.EaseInOut;
		
		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_swing", 0);
	}
	
	/// <summary>
	/// Mirrors the opening: the container slides out to +Screen.width and the background fades from
	/// 0.7 to 0, with the close handled when the fade ends.
	/// </summary>
	void StartEndDirect(EventDelegate.Callback cb_on_complete = null)
	{		
		TweenPosition tp_container
			= TweenPosition.Begin(m_wdgt_container.gameObject, 0.3f, new Vector3(Screen.width, 0, 0));
		tp_container.method		= UITweener.Method.EaseOut;
		
		TweenAlpha ta_bg = TweenAlpha.Begin( m_tex_bg.gameObject, 0.3f, 0.0f);
		ta_bg.from				= 0.7f;
		ta_bg.method			= UITweener.Method.EaseInOut;
		
		// direction direction callback
		ta_bg.onFinished.Clear();
		// HideDlg is added before the caller's callback, so the stack is already popped when the
		// callback runs and a callback may safely open a new popup; both entries are one-shot and
		// are removed after firing.
		EventDelegate.Add(ta_bg.onFinished, HideDlg, true);
		if ( cb_on_complete != null )
		{
			EventDelegate.Add(ta_bg.onFinished, cb_on_complete, true);
		}
		
		Debug.Log( "Screen.wdith : " + Screen.width + " wdgt_container.width : " + m_wdgt_container.width);
	}

	public void OnBtnOk()
	{
		PopupParam popup = m_popupinfos.Peek();
		StartEndDirect(popup.act_ok);
	}

	public void OnBtnYes()
	{
		PopupParam popup = m_popupinfos.Peek();
		StartEndDirect(popup.act_yes);
	}

	public void OnBtnNo()
	{
		PopupParam popup = m_popupinfos.Peek();
		StartEndDirect(popup.act_no);
	}

	/// <summary>
	/// act_yes runs right away, before the slide-out starts, while opening the store waits until
	/// the popup has finished hiding.
	/// </summary>
	public void OnBtnStore()
	{
		PopupParam popup = m_popupinfos.Peek();
		if ( null != popup.act_yes )
		{
			popup.act_yes();
		}
		StartEndDirect(_GoToStore);
	}

	/// <summary>
	/// Picks the diamond tab first so the store panel opens on it when it is pushed.
	/// </summary>
	public void _GoToStore()
	{
		SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond);
		
		SingleTon<GuiMgr>.inst.PushPanel(GuiMgr.GAME_PANEL_TYPE.Store);
	}

	public int GetCnt()
	{
		return m_popupinfos.Count;
	}
	
	/// <summary>
	/// The Back key acts as OK for OK popups and as No for the other layouts; Peek throws if no
	/// popup is on the stack.
	/// </summary>
	public void OnBtnBackInAndroid()
	{
		PopupParam popup = m_popupinfos.Peek();
		
		if ( POPUP_DLG_TYPE.OK == popup.dlgtype )
		{
			OnBtnOk();
		}
		else if ( POPUP_DLG_TYPE.YES_NO == popup.dlgtype )
		{
			OnBtnNo();
		}
		else if ( POPUP_DLG_TYPE.STORE_NO == popup.dlgtype )
		{
			OnBtnNo();
		}
	}

}
