// The three scenes as the engine stand-in loads them: the objects, prefabs and field values that
// the scripts look up or use. Textures, clips, materials and skins are blank placeholders carrying
// their names; GUI rectangles are laid out for 480x320.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the builder of each level. Each builder runs inside Host.Load and creates that level's
/// objects, prefabs and field values.
/// </summary>
static class Scenes
{
	/// <summary>
	/// Chooses IceControl (keys) or TiltControl for the iceberg in Round. It has to be set before
	/// the round scene is loaded.
	/// </summary>
	public static bool keys;

	public static void Register()
	{
		// Registers the level numbers that Application.LoadLevel uses. Player loads level 0 first.
		Host.RegisterScene(0, Menu);
		Host.RegisterScene(1, Round);
		Host.RegisterScene(2, Results);
	}

	/// <summary>
	/// Every GameObject registers itself with Host when it is constructed. The position is local to
	/// the parent, if one is given.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	/// <summary>
	/// Builders run while Host.loading is set, so AddComponent wakes nothing yet. Awake and
	/// OnEnable come only after the builder returns, which means field values assigned after Add
	/// are already in place when they run.
	/// </summary>
	static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }
	/// <summary>
	/// A 1x1 texture whose only content is its name, which `show` prints.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	static Texture2D[] Texs(params string[] names) { return names.Select(Tex).ToArray(); }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static AudioClip[] Clips(string name, int count) { return Enumerable.Range(0, count).Select(i => Clip(name + i)).ToArray(); }
	/// <summary>
	/// Marks the object and the children it has at this moment. It is therefore called after the
	/// children are built. Marked objects are left out of the scene: not found, not updated, not
	/// woken on load.
	/// </summary>
	static GameObject Prefab(GameObject g) { Host.MarkPrefab(g); return g; }

	/// <summary>
	/// Every GUI texture object also gets an SRDetector.
	/// </summary>
	static GUITexture Gui(GameObject g, string texture, float x, float y, float w, float h)
	{
		GUITexture t = Add<GUITexture>(g);
		t.texture = Tex(texture);
		// pixelInset is given in pixels laid out for a 480x320 screen.
		t.pixelInset = new Rect(x, y, w, h);
		Add<SRDetector>(g);
		return t;
	}
	static GameObject Text(string name, GameObject parent, string text, float x, float y)
	{
		GameObject g = Go(name, parent);
		GUIText t = Add<GUIText>(g);
		t.text = text;
		t.pixelOffset = new Vector2(x, y);
		Add<SRDetector>(g);
		return g;
	}
	/// <summary>
	/// A full-screen 480x320 picture. The page name and the texture name are passed separately.
	/// </summary>
	static GameObject Page(string name, string texture)
	{
		GameObject g = Go(name);
		Gui(g, texture, 0, 0, 480, 320);
		return g;
	}
	/// <summary>
	/// The Collider component carries its box size. Triggers, such as the water, report entry and
	/// exit instead of colliding.
	/// </summary>
	static Collider Box(GameObject g, float w, float h, float d, bool trigger = false)
	{
		Collider c = Add<Collider>(g);
		c.size = new Vector3(w, h, d);
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>Touch areas "act x1 y1 x2 y2, ..." in screen fractions, into a handler's TouchData.</summary>
	static T[] Areas<T>(string spec) where T : new()
	{
		return spec.Split(',').Select(a =>
		{
			string[] p = a.Trim().Split(' ');
			T d = new T();
			string[] fields = { "act", "_x1", "_y1", "_x2", "_y2" };
			for (int i = 0; i < 5; i++)
				typeof(T).GetField(fields[i]).SetValue(d, i == 0 ? (object)p[0] : float.Parse(p[i]));
			return d;
		}).ToArray();
	}

	/// <summary>
	/// Builds three sliders at y 230, 190 and 150, plus a check mark. The check is returned, and
	/// the sliders come back through the out parameters.
	/// </summary>
	static GameObject Sliders(GameObject page, out GameObject bg, out GameObject fx, out GameObject tilt)
	{
		bg = Slider(page, "BG", 230);
		fx = Slider(page, "FX", 190);
		tilt = Slider(page, "Tilt", 150);
		GameObject check = Go("Check", page);
		Gui(check, "check", 278, 113, 40, 40);
		return check;
	}
	static GameObject Slider(GameObject page, string action, float y)
	{
		// The bar sits 5 pixels above the slider's y. The 30-pixel seal widget starts at x 255 on
		// a bar running from 180 to 360.
		GUITexture bar = Gui(Go(action + "_Bar", page), "sliderBar", 180, y + 5, 180, 20);
		GameObject g = Go(action + "_Slider", page);
		SliderControl s = Add<SliderControl>(g);
		s.action = action;
		s.sliderWidget = Gui(g, "defaultSeal", 255, y, 30, 30);
		s.sliderBar = bar;
		s.aniSeal = Tex("aniSeal");
		s.defaultSeal = Tex("defaultSeal");
		return g;
	}

	static void Menu()
	{
		Add<GameInfo>(Go("GameInfo"));
		GameObject cam = Go("MainCamera");
		Add<AudioSource>(cam).clip = Clip("click");
		GameObject menu = Go("MainMenu");
		MainMenuControl mmc = Add<MainMenuControl>(menu);
		Add<SRManager>(menu);
		// The menu controller plays its clicks through the camera's AudioSource, which holds the
		// "click" clip.
		mmc.cam = cam;

		// The exit and reset confirmation pages each get a ResetControl. `show` prints their yes
		// and no areas from fixed fractions.
		GameObject exit = Page("ExitAreYouSure", "exitSure");
		Add<ResetControl>(exit);
		GameObject reset = Page("ResetAreYouSure", "resetSure");
		Add<ResetControl>(reset);
		GameObject more = Page("MoreGames", "moreGames");
		// Areas are given in screen fractions, with y measured from the bottom. "back" lies in the
		// top-left corner.
		Add<MoreGames>(more).touchData = Areas<MoreGames.TouchData>("back .02 .85 .15 .98, clickHome .05 .60 .30 .75, "
			+ "eggfarm .70 .60 .95 .75, poly .05 .30 .30 .45, hoprace .70 .30 .95 .45, tapcoon .05 .15 .30 .28");

		mmc.main = Page("MainMenu", "main");
		MenuTouchHandler main = Add<MenuTouchHandler>(mmc.main);
		main.touchData = Areas<MenuTouchHandler.TouchData>("goToPlayMode .35 .60 .65 .72, goToOption .35 .46 .65 .58, "
			+ "goToRecord .35 .32 .65 .44, goToHelp .35 .18 .65 .30, more .80 .02 .98 .14");
		main.exitSure = exit;
		main.moregames = more;

		mmc.choosePlay = Page("GameChooseMenu", "choosePlay");
		Add<MenuTouchHandler>(mmc.choosePlay).touchData = Areas<MenuTouchHandler.TouchData>(
			"quickPlay .10 .40 .45 .60, arcade .55 .40 .90 .60, backToMain .02 .85 .15 .98");

		mmc.option = Page("MainOptions", "options");
		MenuTouchHandler options = Add<MenuTouchHandler>(mmc.option);
		options.touchData = Areas<MenuTouchHandler.TouchData>("saveOption .05 .15 .25 .28, backToMain .02 .85 .15 .98");
		// The out arguments fill the options handler's bg, fx and tilt with the three sliders. The
		// check mark goes to the ResetTouchHandler on the same page.
		Add<ResetTouchHandler>(mmc.option).check = Sliders(mmc.option, out options.bg, out options.fx, out options.tilt);

		mmc.record = Page("Record", "record");
		RecordController record = Add<RecordController>(mmc.record);
		record.touchData = Areas<RecordController.TouchData>("backToMain .02 .85 .15 .98, reset .75 .02 .95 .14, "
			+ "name .35 .80 .65 .92, gameCenter .80 .85 .98 .98");
		record.sure = reset;
		record.yourName = Text("YourName", mmc.record, "", 200, 280);
		Add<NameControl>(record.yourName);
		// A named placeholder skin with no styles of its own.
		record._skin = new GUISkin { name = "recordSkin" };

		mmc.help = Page("Help", "help1");
		HelpControl help = Add<HelpControl>(mmc.help);
		help.tex = Texs("help1", "help2", "help3", "help4");
		help.touchData = Areas<HelpControl.TouchData>("helpX .88 .85 .98 .98, helpLeft .02 .40 .12 .60, helpRight .88 .40 .98 .60");

		mmc.loading = Page("Loading", "loading");
		Add<LoadController>(mmc.loading);
		// All nine pages become prefabs after their children exist, so none of them, sliders
		// included, is in the live scene until it is cloned.
		foreach (GameObject p in new[] { exit, reset, more, mmc.main, mmc.choosePlay, mmc.option, mmc.record, mmc.help, mmc.loading }) Prefab(p);
	}

	static void Round()
	{
		GameObject engine = Go("_GameEngine");
		GameEngine ge = Add<GameEngine>(engine);
		AudioController ac = Add<AudioController>(engine);
		ac.Effects = Clips("effect", 18);
		ac.menuClips = Clips("menu", 2);
		ac.pauseClips = Clips("pause", 1);
		ac.bgm = new[] { Clip("playMusic"), Clip("finishMusic"), Clip("readyMusic") };
		MenuController mc = Add<MenuController>(engine);
		FishObjectPool pool = Add<FishObjectPool>(engine);
		// Set while loading, so no message is sent. After the load the pool gets Awake but no
		// OnEnable, and Frame skips its Start and Update until it is enabled.
		pool.enabled = false;
		FishControl fc = Add<FishControl>(engine);
		// The fish controller starts disabled in the same way as the pool.
		fc.enabled = false;

		// The camera starts at (0, 5, -10). CameraControl takes this as the position it returns
		// to.
		GameObject cam = Go("MainCamera", null, 0, 5, -10);
		Add<Camera>(cam);
		Add<CameraControl>(cam);
		// The score and the timer are children of the camera, so they move with it.
		ge.score = Go("Score", cam, -0.55f, 2.6f, 6);
		Add<TextMesh>(ge.score).text = "0";
		Add<Renderer>(ge.score);
		Add<ScoreControl>(ge.score);
		ge.fishPanel = Go("FishPanel", cam);
		Gui(ge.fishPanel, "fishPanel", 10, 285, 150, 30);
		Go("ScoreEffect", cam).transform.localScale = new Vector3(16.7f, 7, 1);
		Add<AudioSource>(Go("SealEffects"));
		Add<AudioSource>(Go("SealTipToe"));
		ge.timer = Go("Timer", cam, 0.6f, 2.6f, 6);
		Add<TextMesh>(ge.timer);
		Add<CountDownTimer>(ge.timer);
		ge.fishClock = Go("FishClock");
		Add<SandClockControl>(ge.fishClock);
		Gui(ge.fishClock, "clock", 180, 285, 30, 30);
		GameObject sound = Go("AudioOnOff");
		Gui(sound, "audioOn", 432, 282, 43, 35);
		AudioOnOffControl onOff = Add<AudioOnOffControl>(sound);
		onOff.audioOn = Tex("audioOn");
		onOff.audioOff = Tex("audioOff");
		Add<TouchHandler>(sound).touchData = Areas<TouchHandler.TouchData>("audioOnOff .90 .88 .99 .99");
		// Fish scripts look up these objects by name. Water is a trigger. LeftFloor sits at x 10
		// and RightFloor at x -10.
		Box(Go("Water", null, 0, 1.8f, 0), 40, 3.6f, 20, true);
		Box(Go("LeftFloor", null, 10, -0.5f, 0), 20, 1, 20);
		Box(Go("RightFloor", null, -10, -0.5f, 0), 20, 1, 20);

		// One foam object serves as the seal's foam_down and foam_up and as all three iceberg
		// foams.
		GameObject foam = Effect("Foam"), fishFoam = Effect("FishFoam"), buoyWave = Effect("BuoyWave");
		GameObject dizzy = Prefab(Go("DizzyStar", null, 0, 6, 0));
		Add<Renderer>(dizzy);
		Add<DizzyStarControl>(dizzy);
		Add<LookAtCamera>(dizzy);
		GameObject gold = Text("GoldEffect", null, "", 0, 0);
		Add<FishEffectControl>(gold);
		Add<AddScoreControl>(gold);
		Prefab(gold);
		GameObject effect2 = Prefab(Go("FishEffect2"));
		Add<FishEffectControl>(effect2);
		GameObject timeAdd = Prefab(Go("TimeAdd"));
		Add<ClockEffectControl>(timeAdd);
		GameObject pelican = Go("PelicanQuick", null, -6, 4, 2);
		// The tag is on the root, while PelicanQuickControl lives on the child named "Pelican".
		pelican.tag = "Pelican";
		Go("Body", pelican);
		GameObject bird = Go("Pelican", pelican);
		Add<Animation>(bird);
		Add<AudioSource>(bird);
		PelicanQuickControl pqc = Add<PelicanQuickControl>(bird);
		pqc.hihi = Clip("hihi"); pqc.wow = Clip("wow"); pqc.oh = Clip("oh"); pqc.good = Clip("good");
		Prefab(pelican);

		// The seal is a prefab too. Once cloned its name gets "(Clone)", which is why `show` looks
		// for "Seal(Clone)".
		ge.seal = Go("Seal", null, 0, 5, 0);
		SealControl seal = Add<SealControl>(ge.seal);
		Add<Rigidbody>(ge.seal).mass = 2;
		// The box is lowered by 0.4 below the seal's origin.
		Box(ge.seal, 2, 1.6f, 6).center = new Vector3(0, -0.4f, 0);
		Add<Animation>(ge.seal);
		Add<AudioSource>(ge.seal);
		seal.shadow = Go("Shadow", ge.seal);
		seal.dizzyPosition = Go("DizzyPosition", ge.seal, 0, 1, 0);
		seal.mainRender = Go("MainRender", ge.seal);
		Add<Renderer>(seal.mainRender);
		seal.foam_down = seal.foam_up = foam;
		seal.dizzy = dizzy;
		seal.pelican = pelican;
		seal.timeAdd = timeAdd;
		seal.goldEffect = gold;
		seal.fishEffect2 = effect2;
		seal.leftTex = Tex("sealLeft");
		seal.rightTex = Tex("sealRight");
		Prefab(ge.seal);

		ge.iceBerg = Go("Iceberg", null, 0, 3.4f, 0);
		Box(ge.iceBerg, 4.4f, 0.8f, 6);
		// Exactly one iceberg controller is added: IceControl for keyboard play, TiltControl
		// otherwise.
		if (keys)
		{
			IceControl ice = Add<IceControl>(ge.iceBerg);
			ice.foam = ice.foamLeft = ice.foamRight = foam;
		}
		else
		{
			TiltControl tilt = Add<TiltControl>(ge.iceBerg);
			// The iceberg reads the tilt through TiltControl, smoothed with a factor of 10.
			tilt.iPhoneTiltSmoothing = 10;
			tilt.foam = tilt.foamLeft = tilt.foamRight = foam;
		}
		Prefab(ge.iceBerg);

		ge.gameEnvironment = Environment(buoyWave);
		ge.startCount = Prefab(Go("StartCount", null, 0, 6, 0));
		Add<Renderer>(ge.startCount);
		StartCountControl count = Add<StartCountControl>(ge.startCount);
		count.count3 = Tex("count3"); count.count2 = Tex("count2"); count.count1 = Tex("count1"); count.startText = Tex("start");
		ge.pauseSound = Go("PauseSound");
		Gui(ge.pauseSound, "pause", 384, 282, 43, 35);
		Add<PauseSoundControl>(ge.pauseSound);
		Add<TouchHandler>(ge.pauseSound).touchData = Areas<TouchHandler.TouchData>("pauseOnOff .80 .88 .89 .99");
		Prefab(ge.pauseSound);
		ge.points = Go("Points");
		// Three 32-pixel point pictures, each a child named after its texture.
		foreach (string p in new[] { "point1", "point2", "point5" }) Gui(Go(p, ge.points), p, 0, 0, 32, 32);
		Prefab(ge.points);
		ge.finishMessage = Page("FinishMessage", "finishMessage");
		Prefab(ge.finishMessage);

		GameObject finish = Go("Finish");
		WholeScreenTouch touch = Add<WholeScreenTouch>(finish);
		touch.act = "goScore";
		// The waiting page is a prefab reached only through the Finish object's handler.
		touch.waiting = Prefab(Page("Waiting", "waiting"));
		GameObject pause = Page("PauseMenu", "pauseMenu");
		Add<TouchHandler>(pause).touchData = Areas<TouchHandler.TouchData>(
			"resume .35 .75 .65 .85, startNew .35 .62 .65 .72, main .35 .49 .65 .59, settings .05 .20 .25 .30");
		GameObject options = PopUp("PlayOptions", "savePlay .05 .15 .25 .28, backPlay .02 .85 .15 .98");
		Add<ResetTouchHandler>(options).check = Sliders(options, out _, out _, out _);
		// Index 0 is left null. Indices 1 to 5 are finish, pause, new-game popup, back-to-main
		// popup and play options.
		mc.menu = new[] { null, finish, pause, PopUp("PopUpNewGame", "yesToNew .20 .30 .40 .42, noToNew .60 .30 .80 .42"),
			PopUp("PopUpToMain", "yesToMain .20 .30 .40 .42, noToMain .60 .30 .80 .42"), options };
		// Skip(1) avoids passing the null entry to Prefab.
		foreach (GameObject m in mc.menu.Skip(1)) Prefab(m);

		// Each fish prefab is tagged with its own name, e.g. "GoldFish". Scripts and `show` select
		// fish by these tags.
		pool.pufferFish = Fish("PufferFish");
		Add<PufferFishControl>(pool.pufferFish);
		pool.goldFish = Fish("GoldFish");
		Add<GoldFishControl>(pool.goldFish).fishForm = fishFoam;
		pool.blueFish = Fish("BlueFish");
		Add<BlueFishControl>(pool.blueFish).fishFoam = fishFoam;
		pool.greenFish = Fish("GreenFish");
		Add<GreenFishControl>(pool.greenFish);
		// The decoy fish get only an Animation and a kind string, with no Rigidbody.
		fc.fakeGold = Fake("FakeGold", "gold");
		fc.fakePuffer = Fake("FakePuffer", "puffer");
	}

	static GameObject Effect(string name)
	{
		GameObject g = Prefab(Go(name));
		Add<Renderer>(g);
		Add<TextureAni>(g);
		return g;
	}
	static GameObject Fish(string name)
	{
		GameObject g = Prefab(Go(name));
		g.tag = name;
		Add<Rigidbody>(g);
		Box(g, 0.6f, 0.6f, 0.6f);
		Add<Animation>(g);
		return g;
	}
	static GameObject Fake(string name, string kind)
	{
		GameObject g = Prefab(Go(name));
		Add<Animation>(g);
		Add<FakeFishControl>(g).fishKinds = kind;
		return g;
	}
	static GameObject PopUp(string name, string areas)
	{
		// A popup uses its own name as its texture. It also gets a "wait" message child and its
		// own touch areas.
		GameObject g = Page(name, name);
		Gui(Go("WaitMsg", g), "wait", 190, 20, 100, 30);
		Add<PopUpTouchHandler>(g).touchData = Areas<PopUpTouchHandler.TouchData>(areas);
		return g;
	}

	static GameObject Environment(GameObject buoyWave)
	{
		GameObject env = Go("Environment");
		// The environment root and the background pelicans share the tag "Back".
		env.tag = "Back";
		GameObject sky = Go("Sky", env, 0, 0, 40);
		BackSkyHandler sh = Add<BackSkyHandler>(sky);
		sh.sky1 = Go("Sky1", sky, 0, 10, 0);
		sh.sky2 = Go("Sky2", sky, 8, 10, 0);
		// Each sky gets a renderer and a cloud child that starts inactive.
		foreach (GameObject s in new[] { sh.sky1, sh.sky2 }) { Add<Renderer>(s); Go("Cloud", s).active = false; }
		sh.quickTex = Texs("quickSky0", "quickSky1");
		sh.arcadeTex = Texs("arcadeSky0", "arcadeSky1", "arcadeSky2", "arcadeSky3", "arcadeSky4");
		Add<BackgroundControl>(Go("Background", env, 0, 0, 30));
		GameObject ice = Go("BackIce", env, 5, 4, 15);
		Add<Renderer>(ice);
		Add<BackIceChangeEmission>(ice);
		GameObject sea = Go("Sea", env, 0, 3, 5);
		Add<Renderer>(sea);
		// The sea's refraction script gets a named placeholder material.
		Add<dot3_refract>(sea).water = new Material { name = "water" };
		Add<BuoyControl>(Go("Buoy", env, -5, 3.6f, 8)).buoyWave = buoyWave;
		BackObjControl back = Add<BackObjControl>(Go("BackObj", env));
		// The cruise ship and its smoke are separate top-level prefabs, held only through
		// BackObjControl and CruiseControl.
		back.cruise = Prefab(Go("Cruise", null, 8, 6, 20));
		Add<Renderer>(back.cruise);
		GameObject smoke = Prefab(Go("Smoke"));
		Add<Renderer>(smoke);
		Add<SmokeControl>(smoke);
		Add<CruiseControl>(back.cruise).smoke = smoke;
		back.pelicanLeft = Pelican("left", -8);
		back.pelicanRight = Pelican("right", 8);
		// Marks the whole environment tree as a prefab. GameEngine holds it in gameEnvironment.
		return Prefab(env);
	}
	static GameObject Pelican(string direction, float x)
	{
		// The background pelicans fly at height 9, one on each side at x -8 and x 8.
		GameObject g = Prefab(Go("Pelican", null, x, 9, 5));
		g.tag = "Back";
		Add<Renderer>(g);
		Add<PelicanControl>(g)._direction = direction;
		return g;
	}

	static void Results()
	{
		GameObject score = Go("GameScore");
		GameScore gs = Add<GameScore>(score);
		Add<TextColor>(score);
		gs.puffer_score = Text("puffer_score", score, "", 300, 230);
		gs.gold_score = Text("gold_score", score, "", 300, 200);
		gs.blue_score = Text("blue_score", score, "", 300, 170);
		gs.green_score = Text("green_score", score, "", 300, 140);
		gs.now_score = Text("now_score", score, "", 300, 100);
		GameObject rank = Go("RankList");
		ScoreListControl list = Add<ScoreListControl>(rank);
		list.bubbles = Go("Bubbles", rank);
		Gui(list.bubbles, "bubble", 0, -185, 128, 256);
		Add<BubbleControl>(list.bubbles);
		list.modeText = Text("ModeText", rank, "", 200, 300);
		list.scoreText = Text("ScoreText", rank, "", 200, 280);
		list.waitMsg = Text("WaitMsg", rank, "Wait...", 200, 20);
		list._skin = new GUISkin { name = "rankSkin" };
		// The rank list, with its children, becomes a prefab handed to GameFinishControl, so it is
		// not in the scene at load.
		Add<GameFinishControl>(Go("GameFinish")).rankList = Prefab(rank);
		GameObject buttons = Go("FinishButtons");
		Add<AudioSource>(buttons).clip = Clip("click");
		FinishTouchHandler fth = Add<FinishTouchHandler>(buttons);
		fth.touchData = Areas<FinishTouchHandler.TouchData>("finishToMain .05 .02 .28 .14, finishGameAgain .70 .02 .95 .14");
		fth.waitMsg = Go("WaitMsg", buttons);
		// The wait message of the finish buttons is a "wait" picture like the popups' one.
		Gui(fth.waitMsg, "wait", 190, 20, 100, 30);
	}
}
