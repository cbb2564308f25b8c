using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void Start()
	{
		Assert.Contains("screens: pnl_intro", Player.Show());
		GoLobby();
		Assert.Contains("lbl_user_gold: 1,000", Player.Show());
	}
}
