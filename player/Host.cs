// The host's input and screen: mouse gestures through the engine stand-in's Input, and a text
// print-out of what the scene shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

static class Host
{
	/// <summary>Starts the engine on a 1024x768 screen with the scene builder and loads the Loader.</summary>
	public static void Boot()
	{
		Engine.Reset();
		Screen.width = 1024;
		Screen.height = 768;
		Engine.sceneBuilder = Scenes.Build;
		Application.LoadLevel("Loader");
		Engine.Frame();
	}

	static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

	/// <summary>Presses at one screen point, moves to another in a few frames, releases.</summary>
	public static void Gesture(Vector3 from, Vector3 to)
	{
		Input.mousePosition = from;
		Input.SetMouseButton(0, true);
		Frames(2);
		for (int i = 1; i <= 5; i++)
		{
			Input.mousePosition = Vector3.Lerp(from, to, i / 5f);
			Frames(1);
		}
		Frames(1);
		Input.SetMouseButton(0, false);
		Frames(2);
	}

	public static void Click(Vector3 at) { Gesture(at, at); }

	/// <summary>The active object of that name, one on screen first where several share it.</summary>
	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject g in Engine.ActiveObjects())
		{
			if (g.name != name) continue;
			if (!IsGui(g)) return g;
			Vector3 p = ScreenPoint(g);
			if (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return g;
			if (found == null) found = g;
		}
		if (found == null) throw new ArgumentException("no active object named " + name);
		return found;
	}

	static bool IsGui(GameObject g)
	{
		return g.GetComponent<ImageButton>() != null || g.GetComponent<GUITexture>() != null || g.GetComponent<GUIText>() != null;
	}

	/// <summary>A button's screen rectangle centre, else the object's position through the camera.</summary>
	public static Vector3 ScreenPoint(GameObject g)
	{
		if (IsGui(g))
			return new Vector3(Screen.width * g.transform.position.x, Screen.height * g.transform.position.y, 0);
		return Camera.mainCamera.WorldToScreenPoint(g.transform.position);
	}

	public static void Tap(string name) { Click(ScreenPoint(Find(name))); }

	static Vector3 Cell(int x, int y)
	{
		return Camera.mainCamera.WorldToScreenPoint(TileManager.singleton.gridLocationGrid[x, y].ToVector3());
	}

	public static void TapCell(int x, int y) { Click(Cell(x, y)); }
	public static void Drag(int x1, int y1, int x2, int y2) { Gesture(Cell(x1, y1), Cell(x2, y2)); }

	public static void Swipe(float dx)
	{
		Vector3 mid = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Gesture(mid, mid + new Vector3(dx, 0, 0));
	}

	/// <summary>The scene's name, its texts, buttons, images and playing sounds, and the board where there is one.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene: " + Application.loadedLevelName + (Time.timeScale == 0 ? " (paused)" : ""));
		foreach (GameObject g in Engine.ActiveObjects())
		{
			GUIText text = g.guiText;
			if (text != null && text.enabled) s.AppendLine("  text " + g.name + ": " + text.text.Replace("\n", " / "));
			if (g.GetComponent<ImageButton>() != null) s.AppendLine("  button " + g.name);
			else if (g.guiTexture != null && g.guiTexture.enabled && g.transform.lossyScale.x != 0)
				s.AppendLine("  image " + g.name + (g.guiTexture.texture != null ? ": " + g.guiTexture.texture.name : ""));
			foreach (Component c in g.transform.GetComponents(typeof(AudioSource)))
			{
				AudioSource a = (AudioSource)c;
				if (!a.enabled || !a.isPlaying) continue;
				s.AppendLine("  sound " + g.name + ": " + a.clip.name + (a.volume < 1 ? " volume " + a.volume.ToString("0.00", CultureInfo.InvariantCulture) : "") + (a.mute ? " (muted)" : ""));
			}
		}
		if (TileManager.singleton != null && Application.loadedLevelName != "Menu") s.Append(Board());
		return s.ToString();
	}

	static string Board()
	{
		TileManager m = TileManager.singleton;
		StringBuilder s = new StringBuilder();
		List<EntityBase> entities = new List<EntityBase>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(EntityBase))) entities.Add((EntityBase)o);
		s.AppendLine("  board " + m.gridSize.x + "x" + m.gridSize.y + " (y down from the top row):");
		for (int y = m.tileGrid.GetLength(1) - 1; y >= 0; y--)
		{
			s.Append("   ");
			for (int x = 0; x < m.tileGrid.GetLength(0); x++)
			{
				Tile t = m.tileGrid[x, y];
				string cell = t == null ? "." : t.type + "/" + t.theme + "/" + Heading(t.transform.eulerAngles.y);
				foreach (EntityBase e in entities)
				{
					if (e.GetComponent<Tile>() != null) continue;
					if (m.boundsGrid[x, y].Contains(new Vector3(e.transform.position.x, m.boundsGrid[x, y].center.y, e.transform.position.z)))
						cell += "+" + e.name.Replace("(Clone)", "");
				}
				s.Append(" " + (x + "," + y + "=" + cell).PadRight(26));
			}
			s.AppendLine();
		}
		return s.ToString();
	}

	static int Heading(float angle) { return ((int)Math.Round(angle / 90.0) * 90) % 360; }
}
