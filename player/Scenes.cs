// The host's scene builder: for each scene name that the game loads it creates the objects that the
// scripts find, send to and expect in the inspector, with blank placeholder art. Small helpers only.
using System;
using UnityEngine;

static partial class Scenes
{
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "Loader": Loader(); break;
			case "Menu": Menu(); break;
			case "Game": Game(); break;
			case "Tutorial 1": Tutorial(); break;
			case "ModeComplete": ModeComplete(); break;
			default: Console.WriteLine("(the scene builder does not build \"" + scene + "\" yet)"); break;
		}
	}

	/// <summary>A new object, placed under the parent at the local position.</summary>
	public static GameObject Obj(string name, Transform parent, Vector3 local)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParentLocal(parent);
		g.transform.localPosition = local;
		return g;
	}
	public static GameObject Obj(string name) { return Obj(name, null, Vector3.zero); }
	public static GameObject Obj(string name, Transform parent) { return Obj(name, parent, Vector3.zero); }

	public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	/// <summary>A template that neither runs nor is found until Instantiate copies it.</summary>
	public static GameObject Prefab(Func<GameObject> make) { return Engine.Prefab(make); }

	public static AudioClip Clip(string name) { return new AudioClip(name, 1f); }
	public static AudioClip Clip(string name, float length) { return new AudioClip(name, length); }
	public static Texture2D Tex(string name) { return new Texture2D(name); }

	/// <summary>A GUIText at a screen fraction.</summary>
	public static GUIText Text(string name, Transform parent, float x, float y, string text)
	{
		GameObject g = Obj(name, parent, new Vector3(x, y, 0));
		GUIText t = Add<GUIText>(g);
		t.text = text;
		t.font = new Font("placeholder font");
		return t;
	}

	/// <summary>An image button: centre and size as screen fractions, sending function(param) to the named target.</summary>
	public static GameObject Button(string name, Transform parent, float x, float y, float w, float h,
		string target, string function, string param)
	{
		GameObject g = Obj(name, parent, new Vector3(x, y, 0));
		g.transform.localScale = new Vector3(w, h, 1);
		Add<GUITexture>(g).texture = Tex(name);
		Add<ImageButton>(g).clickAudioClip = Clip("click", 0.2f);
		ButtonAction a = Add<ButtonAction>(g);
		a.targetObjectName = target;
		a.functionCall = function;
		a.functionParam = param;
		return g;
	}

	static void Loader()
	{
		GameObject app = Obj("ApplicationManager");
		ApplicationManager manager = Add<ApplicationManager>(app);
		manager.mainSceneToLoad = "Menu";
		GameObject hud = Obj("LoadingHud", app.transform);
		Text("LoadingText", hud.transform, 0.5f, 0.2f, string.Empty).gameObject.AddComponent<RandomTip>();
		Add<GUITexture>(Obj("LoadingImage", hud.transform, new Vector3(0.5f, 0.5f, 0))).texture = Tex("loading screen");
		manager.loadingHudObject = hud;
		Add<GameCenterWrapper>(Obj("GameCenterWrapper"));
		Add<ConfigManager>(Obj("ConfigManager"));
	}
}
