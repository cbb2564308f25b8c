// Stand-in for the Unity player loop, for the host and the tests: reset the world, run frames,
// press a key, click a button, type into an input, centre a UICenterOnChild on a child, and print
// the screen. A path is names from an ancestor down, any depth between them ("pnl_coupon/btn_ok");
// the first active match is taken. Every command runs one frame after it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		/// <summary>Destroys the scene and the registered assets and starts time again.</summary>
		public static void Reset()
		{
			World.Clear();
			Resources.Clear();
			Input.s_pressed.Clear();
			Input.s_down.Clear();
			GUILayout.s_labels.Clear();
			Time.time = 0f;
			Time.frameCount = 0;
			quit = false;
			GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
			Facebook.Unity.FB.IsLoggedIn = false;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.frameStep;
			Input.s_down.Clear();
			Input.s_down.UnionWith(Input.s_pressed);
			Input.s_pressed.Clear();

			List<Behaviour> behaviours = World.ActiveBehaviours();
			foreach (Behaviour b in behaviours)
			{
				if (b.m_started || !b.isActiveAndEnabled || b.m_destroyed) continue;
				b.m_started = true;
				World.Call(b, "Start");
			}
			foreach (Behaviour b in behaviours)
				if (b.m_started && b.isActiveAndEnabled && !b.m_destroyed) World.Call(b, "Update");
			World.RunCoroutines(false);

			GUILayout.s_labels.Clear();
			foreach (Behaviour b in World.ActiveBehaviours()) World.Call(b, "OnGUI");
			World.RunCoroutines(true);
			World.RunDestroys();
		}

		/// <summary>Runs frames for this many seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += Time.frameStep) Frame();
		}

		public static void PressKey(KeyCode key)
		{
			Input.s_pressed.Add(key);
			Frame();
		}

		public static void Click(string path)
		{
			UIButton btn = Get<UIButton>(path);
			if (!btn.isEnabled) throw new InvalidOperationException(path + " is disabled");
			EventDelegate.Execute(btn.onClick);
			Frame();
		}

		public static void Type(string path, string text)
		{
			Get<UIInput>(path).value = text;
			Frame();
		}

		/// <summary>Centres the UICenterOnChild of the object's parent on it.</summary>
		public static void Center(string path)
		{
			GameObject go = Find(path) ?? throw new ArgumentException("nothing active at " + path);
			UICenterOnChild center = go.transform.parent?.GetComponent<UICenterOnChild>()
				?? throw new ArgumentException(path + " is not in a UICenterOnChild");
			center.CenterOn(go.transform);
			Frame();
		}

		static T Get<T>(string path)
		{
			GameObject go = Find(path) ?? throw new ArgumentException("nothing active at " + path);
			T comp = go.GetComponent<T>();
			if (comp == null) throw new ArgumentException(path + " has no " + typeof(T).Name);
			return comp;
		}

		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			return World.AllObjects().FirstOrDefault(go => go.activeInHierarchy && Matches(go.transform, names, names.Length - 1));
		}

		static bool Matches(Transform t, string[] names, int i)
		{
			if (t.name != names[i]) return false;
			if (i == 0) return true;
			for (Transform p = t.parent; p != null; p = p.parent)
				if (Matches(p, names, i - 1)) return true;
			return false;
		}

		static bool Visible(Component c)
		{
			if (!c.gameObject.activeInHierarchy || (c is Behaviour b && !b.enabled)) return false;
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				UIWidget w = t.GetComponent<UIWidget>();
				if (w != null && w.enabled && w.alpha < 0.01f) return false;
			}
			return true;
		}

		// The nearest screen ("pnl_") above the object, its parent when that is another, then the object.
		static string PathOf(Transform t)
		{
			Transform p = t.parent;
			while (p != null && p.parent != null && !p.name.StartsWith("pnl_")) p = p.parent;
			if (p == null) return t.name;
			return p.name + "/" + (t.parent == p ? "" : t.parent.name + "/") + t.name;
		}

		/// <summary>The active screens, then each visible label, sprite, button and input, then OnGUI's labels.</summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			List<GameObject> all = World.AllObjects().ToList();
			sb.AppendLine("screens: " + string.Join(", ", all.Where(go => go.name.StartsWith("pnl_") && Visible(go.transform)).Select(go => go.name)));
			foreach (GameObject go in all)
			{
				foreach (Component c in go.m_components)
				{
					if (!Visible(c)) continue;
					if (c is UILabel l && l.text.Length > 0) sb.AppendLine("  label  " + PathOf(go.transform) + ": " + l.text);
					else if (c is UISprite s && s.spriteName.Length > 0) sb.AppendLine("  sprite " + PathOf(go.transform) + ": " + s.spriteName);
					else if (c is UIButton btn) sb.AppendLine("  button " + PathOf(go.transform) + (btn.isEnabled ? "" : " (disabled)"));
					else if (c is UIInput inp) sb.AppendLine("  input  " + PathOf(go.transform) + ": " + inp.value);
				}
			}
			foreach (string label in GUILayout.s_labels) sb.AppendLine("  gui    " + label);
			return sb.ToString();
		}
	}
}
