using System;
using UnityEngine;

static partial class Scenes
{
	static void Game()
	{
		Console.WriteLine("(the scene builder does not build this scene yet)");
	}
}
