using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, with new save data in English, after its first
/// second of frames.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string m_dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() : this("en-US") { }

	protected GameTest(string culture)
	{
		CultureInfo.CurrentCulture = new CultureInfo(culture);
		Application.persistentDataPath = m_dir;
		Scene.Build();
		Player.Run(1f);
	}

	public void Dispose()
	{
		Player.Reset();
		if (Directory.Exists(m_dir)) Directory.Delete(m_dir, true);
	}

	protected static GlobalApp App { get { return SingleTon<GlobalApp>.inst; } }
	protected static GuiMgr Gui { get { return SingleTon<GuiMgr>.inst; } }

	/// <summary>Title Play, then the loading screen into the lobby.</summary>
	protected static void GoLobby()
	{
		Player.Click("btn_play");
		Player.Run(1f);
	}

	/// <summary>What the actions print on standard output.</summary>
	protected static string Printed(Action act)
	{
		TextWriter org = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try { act(); }
		finally { Console.SetOut(org); }
		return sw.ToString();
	}
}
