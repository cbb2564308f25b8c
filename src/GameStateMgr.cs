using System.Collections.Generic;
using UnityEngine;

public enum GAME_STATE_TYPE
{
	IntroState,
	StoryBeginState,
	StoryEndState,
	LobbyState,
	StageState,
}

/// <summary>
/// A stack of game states: the top is the current one. Entering a state shows its screen.
/// </summary>
public class GameStateMgr : SingleTon<GameStateMgr>
{
	private Stack<GAME_STATE_TYPE> m_states = new Stack<GAME_STATE_TYPE>();

	/// <summary>
	/// The top of the stack; IntroState while nothing has been entered yet.
	/// </summary>
	public GAME_STATE_TYPE CurState
	{
		get { return m_states.Count > 0 ? m_states.Peek() : GAME_STATE_TYPE.IntroState; }
	}

	/// <summary>
	/// Pushes the state and enters it; with b_loading the change happens under the modal loading
	/// screen.
	/// </summary>
	public void ForwardState(GAME_STATE_TYPE state, bool b_loading)
	{
		ChangeState(delegate() {
			m_states.Push(state);
			EnterState(state, !b_loading);
		}, b_loading);
	}

	/// <summary>
	/// Pops the current state and enters the one below; with nothing below it does nothing.
	/// </summary>
	public void BackwardState(bool b_loading = false)
	{
		if (m_states.Count < 2)
		{
			return;
		}

		ChangeState(delegate() {
			// Checked again: another change may have popped while the screen faded in.
			if (m_states.Count < 2)
			{
				return;
			}
			m_states.Pop();
			EnterState(m_states.Peek(), !b_loading);
		}, b_loading);
	}

	private void ChangeState(EventDelegate.Callback change, bool b_loading)
	{
		if (!b_loading)
		{
			change();
			return;
		}

		// Back key ignored until the loading screen has faded out again.
		SingleTon<GlobalApp>.inst.inputEnabled = false;
		SingleTon<GuiMgr>.inst.ShowModalLoadingScreen(delegate() {
			change();
			SingleTon<GuiMgr>.inst.HideModalLoadingScreen(delegate() {
				SingleTon<GlobalApp>.inst.inputEnabled = true;
			});
		});
	}

	private void EnterState(GAME_STATE_TYPE state, bool b_hide_loading)
	{
		GuiMgr gui = SingleTon<GuiMgr>.inst;
		switch (state)
		{
			case GAME_STATE_TYPE.IntroState:
				gui.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Intro);
				break;
			case GAME_STATE_TYPE.StoryBeginState:
				gui.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StoryBegin);
				break;
			case GAME_STATE_TYPE.StoryEndState:
				gui.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StoryEnd);
				break;
			case GAME_STATE_TYPE.LobbyState:
				gui.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
				// Ends the loading screen that IntroPanel.OnBtnPlay showed, unless a loading
				// change hides it itself.
				if (b_hide_loading)
				{
					gui.HideModalLoadingScreen();
				}
				SingleTon<GlobalApp>.inst.inputEnabled = true;
				break;
			case GAME_STATE_TYPE.StageState:
				gui.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageBattle);
				break;
		}
	}
}
