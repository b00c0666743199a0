// The start: the host's part. It loads the scenes, runs the frames, turns typed commands into mouse
// input and prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.Boot();
		string line;
		// Reads standard input until it ends. Each non-blank line is echoed with "> " and then
		// run, and any exception is printed as "? message", so one bad command does not end the
		// session.
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same way whatever the machine's locale is.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static int I(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "wait": Engine.Run(w.Length > 1 ? F(w[1]) : 1f); break;
			case "show": Console.Write(Host.Show()); break;
			case "tap":
				// With exactly two arguments, as in "tap 3 4", both go to TapCell as integers; any
				// other count is joined back into one string for Tap.
				if (w.Length == 3) Host.TapCell(I(w[1]), I(w[2]));
				else Host.Tap(string.Join(" ", w, 1, w.Length - 1));
				break;
			case "drag": Host.Drag(I(w[1]), I(w[2]), I(w[3]), I(w[4])); break;
			case "swipe": Host.Swipe(F(w[1])); break;
			case "xml": GameObject.Find("ApplicationManager").SendMessage("LoadLevelXml", System.IO.File.ReadAllText(w[1])); break;
			default: Console.WriteLine("? unknown command: " + w[0]); break;
		}
	}
}
