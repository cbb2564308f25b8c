// Stands in for the Unity player: builds the scene, runs its first frames, then reads one command
// a line from standard input; each command runs a frame after it.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Scene.Build();
		Player.Run(1f);
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				switch (words[0])
				{
					case "click": Player.Click(words[1]); break;
					case "type": Player.Type(words[1], words.Length > 2 ? words[2] : ""); break;
					case "key": Player.PressKey(words[1] == "backspace" ? KeyCode.Backspace : KeyCode.Escape); break;
					case "center": Player.Center(words[1]); break;
					case "wait": Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
					case "show": Console.Write(Player.Show()); Player.Frame(); break;
					case "quit": Application.Quit(); break;
					default: Console.WriteLine("commands: click PATH, type PATH TEXT, key escape|backspace, center PATH, wait SECONDS, show, quit"); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
