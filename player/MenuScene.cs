/*
 * Builds the "Menu" scene: camera, cursor and music objects, a background with three textures for
 * its ImageRandomizer, the animated title with popcorn pops and a kernel emitter, and the
 * mode-selection carousel with its arrows, credits and sound buttons. MenuController gets the
 * carousel object and two prefabs, level select and credits. MenuText and Image are the shared
 * helpers: MenuText adds a TextFont with a small and a large font, and Image places a GUITexture
 * at a screen-fraction position. Level-select buttons aim at the LevelSelect root through
 * targetObject instead of a target name.
 */
using UnityEngine;

static partial class Scenes
{
	/// <summary>A GUIText with the menu fonts (TextFont), wrapped at the given width (0: no wrap).</summary>
	static GUIText MenuText(string name, Transform parent, float x, float y, string text, int wrap)
	{
		// Text places the GUIText; TextFont then holds one font per screen size and the wrap
		// width.
		GUIText t = Text(name, parent, x, y, text);
		TextFont f = Add<TextFont>(t.gameObject);
		f.r480x320 = new Font("menu font small");
		f.r1024x768 = new Font("menu font");
		f.characterWrap = wrap;
		return t;
	}

	/// <summary>
	/// x and y are screen fractions, as Host.ScreenPoint reads GUI positions: (0.5, 0.82) on a
	/// 1024x768 screen is about (512, 630).
	/// </summary>
	static GameObject Image(string name, Transform parent, float x, float y, string texture)
	{
		GameObject g = Obj(name, parent, new Vector3(x, y, 0));
		Add<GUITexture>(g).texture = Tex(texture);
		return g;
	}

	static void Menu()
	{
		Add<LoaderCheck>(Obj("LoaderCheck"));
		Add<CursorMonitor>(Obj("CursorMonitor"));
		// The camera sits at z = -10.
		Add<Camera>(Obj("Main Camera", null, new Vector3(0, 0, -10))).tag = "MainCamera";

		GameObject music = Obj("Music");
		Add<AudioSource>(music);
		Add<MusicManager>(music).musicClips = new AudioClip[] { Clip("menu music 1", 90f), Clip("menu music 2", 90f) };
		Add<MusicMonitor>(music);

		Add<ImageRandomizer>(Image("Background", null, 0.5f, 0.5f, "menu background")).textures =
			new Texture2D[] { Tex("menu background 1"), Tex("menu background 2"), Tex("menu background 3") };
		MenuText("VersionText", null, 0.95f, 0.03f, string.Empty, 0).gameObject.AddComponent<VersionDisplay>();

		// The title: the intro's timed clips and button lock, its animation, its bounce and pops.
		GameObject title = Image("Title", null, 0.5f, 0.82f, "title");
		Add<Animation>(title).clip = new AnimationClip("title wobble");
		Add<AnimationScaler>(title).speed = 0.5f;
		ChickenHudAnimation intro = Add<ChickenHudAnimation>(title);
		// The three delays line up by index with the three clips: cluck at 0.5 s, title pop at 1.5
		// s, rooster at 3 s.
		intro.delayTimes = new float[] { 0.5f, 1.5f, 3f };
		intro.clips = new AudioClip[] { Clip("cluck", 0.5f), Clip("title pop", 0.3f), Clip("rooster", 1f) };
		Add<ChickenTitleMenuTest>(title);
		Add<AudioSource>(title).clip = Clip("title jingle", 2f);
		Add<SoundMonitor>(title);
		for (int i = 0; i < 3; i++)
		{
			// Three pops across the title row at x = 0.3, 0.5 and 0.7.
			GameObject pop = Image("Popcorn" + (i + 1), null, 0.3f + 0.2f * i, 0.7f, "popcorn");
			// Each starts at zero scale and stays unseen until Popcorn grows it to endScale.
			pop.transform.localScale = Vector3.zero;
			Popcorn p = Add<Popcorn>(pop);
			p.popAudio = Clip("pop", 0.3f);
			p.animTime = 0.5f;
			// Staggered starts: 1, 1.4 and 1.8 seconds.
			p.animDelay = 1f + 0.4f * i;
			p.endScale = new Vector3(0.06f, 0.08f, 1f);
		}
		GameObject emitter = Obj("KernalEmitter", null, new Vector3(0, -2, 0));
		KernalEmitter e = Add<KernalEmitter>(emitter);
		e.explosionCenter = Obj("ExplosionCenter", emitter.transform, new Vector3(0, -0.4f, 0)).transform;
		e.emitDelay = new Vector2(0.3f, 0.8f);
		e.emitCount = 2;
		e.kernalPrefab = Prefab(() =>
		{
			GameObject k = Obj("Kernal");
			Add<Rigidbody>(k);
			Add<Kernal>(k).emitSound = Clip("kernal pop", 0.2f);
			return k;
		});

		// Mode select: the carousel of mode buttons with a page dot each, its arrows, credits and toggles.
		GameObject modes = Obj("ModeSelection");
		MenuModeSelection carousel = Add<MenuModeSelection>(modes);
		carousel.upperHolder = Obj("UpperHolder", modes.transform);
		carousel.buttonHolderObj = Obj("Buttons", carousel.upperHolder.transform);
		carousel.lowerHolder = Obj("LowerHolder", modes.transform);
		carousel.indicatorHolderObj = Obj("Indicators", carousel.lowerHolder.transform, new Vector3(0.5f, 0.3f, 0));
		carousel.buttonPrefab = Prefab(() =>
		{
			GameObject b = Obj("ModeButton");
			Button("ModeButtonImage", b.transform, 0.5f, 0.5f, 0.3f, 0.3f, "ModeSelection", "CurrentModeTouched", string.Empty);
			MenuText("ButtonText", b.transform, 0.5f, 0.5f, string.Empty, 0);
			return b;
		});
		// Both page-dot prefabs are named "PageDot" and differ only in texture, so Host.Find
		// returns an on-screen one first where several are active.
		carousel.activePagePrefab = Prefab(() => Image("PageDot", null, 0, 0, "page dot on"));
		carousel.inactivePagePrefab = Prefab(() => Image("PageDot", null, 0, 0, "page dot off"));
		Transform lower = carousel.lowerHolder.transform;
		Button("PreviousModeButton", lower, 0.15f, 0.5f, 0.08f, 0.15f, "ModeSelection", "PreviousModeTouched", string.Empty);
		Button("NextModeButton", lower, 0.85f, 0.5f, 0.08f, 0.15f, "ModeSelection", "NextModeTouched", string.Empty);
		Button("CreditsButton", lower, 0.5f, 0.12f, 0.2f, 0.08f, "MenuController", "ShowCredits", string.Empty);
		Button("SoundButton", lower, 0.82f, 0.12f, 0.08f, 0.1f, "ApplicationManager", "ToggleSound", string.Empty);
		Button("MusicButton", lower, 0.92f, 0.12f, 0.08f, 0.1f, "ApplicationManager", "ToggleMusic", string.Empty);

		MenuController menu = Add<MenuController>(Obj("MenuController"));
		menu.modeSelectMenuObj = modes;
		// The LevelSelect method itself is passed as the builder.
		menu.levelSelectPrefab = Prefab(LevelSelect);
		menu.creditsPrefab = Prefab(() =>
		{
			GameObject c = Obj("Credits");
			MenuText("CreditsText", c.transform, 0.5f, 0.6f,
				"Design, code and art by the chicken crew. Music and sounds by the coop band. Thanks for playing!", 32);
			Button("CreditsBackButton", c.transform, 0.5f, 0.15f, 0.2f, 0.08f, "MenuController", "ShowModeSelection", string.Empty);
			return c;
		});
	}

	/// <summary>Level select: ten level buttons (number, eggs, lock, image), next/back page and home.</summary>
	static GameObject LevelSelect()
	{
		GameObject root = Obj("LevelSelect");
		MenuLevelSelection select = Add<MenuLevelSelection>(root);
		MenuText("LevelSelectTitle", root.transform, 0.5f, 0.9f, "Choose a level", 0);
		select.levelButtons = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// Two rows of five: x = 0.2 + 0.15 * (i % 5), so i = 7 gives x = 0.5 in the lower row
			// at y = 0.35.
			GameObject level = Image("LevelButton" + (i + 1), root.transform, 0.2f + 0.15f * (i % 5), i < 5 ? 0.65f : 0.35f, "level frame");
			MenuText("LevelNumberText", level.transform, 0, 0.02f, "?", 0);
			GameObject stars = Obj("StarHolder", level.transform, new Vector3(0, -0.06f, 0));
			// Star offsets are -0.03, 0 and 0.03 from the StarHolder centre.
			for (int s = 0; s < 3; s++) Image("Star" + (s + 1), stars.transform, 0.03f * (s - 1), 0, "egg");
			Image("LevelLock", level.transform, 0, 0, "lock");
			// With an empty target name, the button's targetObject is set to this root; its
			// argument is the level number 1 to 10, not the index i.
			Button("LevelButtonImage", level.transform, 0, 0, 0.12f, 0.18f, string.Empty, "LevelIndexHit", (i + 1).ToString())
				.GetComponent<ButtonAction>().targetObject = root;
			select.levelButtons[i] = level;
		}
		// The page arrows aim at the same root as the level buttons.
		Button("NextButton", root.transform, 0.93f, 0.5f, 0.1f, 0.15f, string.Empty, "NextLevelSet", string.Empty)
			.GetComponent<ButtonAction>().targetObject = root;
		Button("BackButton", root.transform, 0.07f, 0.5f, 0.1f, 0.15f, string.Empty, "PreviousLevelSet", string.Empty)
			.GetComponent<ButtonAction>().targetObject = root;
		// Home names MenuController as its target, like the credits button on the mode page.
		Button("HomeButton", root.transform, 0.08f, 0.9f, 0.1f, 0.1f, "MenuController", "ShowModeSelection", string.Empty);
		return root;
	}
}
