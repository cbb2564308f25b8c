/*
 * Closing story panel whose home button steps the game state backward.
 */
using UnityEngine;

public class StoryEndPanel : PanelBase
{	
	public void OnBtnHome()
	{
		SingleTon<GameStateMgr>.inst.BackwardState(true);
	}
}
