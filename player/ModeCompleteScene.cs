using System;
using UnityEngine;

static partial class Scenes
{
	static void ModeComplete()
	{
		Console.WriteLine("(the scene builder does not build this scene yet)");
	}
}
