using System;
using UnityEngine;

static partial class Scenes
{
	static void Menu()
	{
		Console.WriteLine("(the scene builder does not build this scene yet)");
	}
}
