/*
 * Builds the race and garage scenes in code before Engine.Play. Make creates a named, tagged
 * object placed relative to an optional parent, and Box adds a sized collider. Race.Build and
 * Garage.Build fill every script field while Engine.playing is false, so no Awake runs until Play.
 * Race.Build makes the labels and camera, the road sections, the car and coin objects that
 * Engine.Prefab takes out of the scene, the Game object with the shared controllers, and three
 * inactive bikes.
 */
using UnityEngine;

/// <summary>
/// The race scene as the editor would hold it, built in code with every field wired before the
/// first Awake. Art is blank: no meshes, no textures.
/// </summary>
public class Race {

	public GameObject game;
	public GameObject[] bikes = new GameObject[3];
	public SmoothFollow camera;
	public GameObject destroyer, wind, fog, sky, panelResults;
	public GameObject[] sections = new GameObject[2];
	public GameObject[] cars = new GameObject[2];
	public GameObject[] coins = new GameObject[5];
	public UILabel labScores, labBestScores, labMoney, labSpeed, labPlusMaxSpeed, labPlusSblizhenie, labPlusVilli;
	public UILabel labResMaxSpeed, labResVstrechka, labResObgons;
	public UISprite barSpeed;

	/// <summary>
	/// The position is an offset from the parent's world position, and the parent is set
	/// afterwards, so later moves of the parent carry the child. Example: seredina at (0, 0, 100)
	/// under Road 1 at z 100 lands at z 200.
	/// </summary>
	public static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position + (parent ? parent.transform.position : Vector3.zero);
		if (parent)
			go.transform.parent = parent.transform;
		return go;
	}

	public static T Box<T>(GameObject go, Vector3 size, bool trigger) where T : Collider, new() {
		T box = go.AddComponent<T>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static UILabel Label(string name, GameObject parent = null, bool bonus = false) {
		UILabel label = Make(name, Vector3.zero, parent).AddComponent<UILabel>();
		// A bonus label is hidden and clear until it fades in.
		label.enabled = !bonus;
		label.color = new Color(1, 1, 1, bonus ? 0 : 1);
		return label;
	}

	/// <summary>Empties the engine and builds the scene; Engine.Play starts it.</summary>
	public static Race Build() {
		// Clearing first drops any earlier scene, saved values and input, and sets playing to
		// false, so none of the AddComponent calls below sends Awake.
		Engine.Clear();
		Race r = new Race();
		r.labScores = Label("Scores");
		r.labBestScores = Label("BestScores");
		r.labMoney = Label("Money");
		r.labSpeed = Label("Speed");
		r.labPlusMaxSpeed = Label("PlusMaxSpeed", null, true);
		r.labPlusSblizhenie = Label("PlusSblizhenie", null, true);
		r.labPlusVilli = Label("PlusVilli", null, true);
		r.barSpeed = Make("BarSpeed", Vector3.zero).AddComponent<UISprite>();
		// No field holds the speed arrow; only its tag leads to it.
		Make("SpeedArrow", Vector3.zero, null, "speedArrow");
		r.panelResults = Make("PanelResults", Vector3.zero);
		// Inactive until NGameMenu.OnLost, so the result labels under it run no scripts before the
		// round is lost.
		r.panelResults.SetActive(false);
		r.labResMaxSpeed = Label("ResMaxSpeed", r.panelResults);
		r.labResVstrechka = Label("ResVstrechka", r.panelResults);
		r.labResObgons = Label("ResObgons", r.panelResults);

		// SmoothFollow's default distance 6 and height 2.5 put the camera here, at (0, 2.5, -6),
		// behind a bike at the origin facing +Z.
		r.camera = Make("Main Camera", new Vector3(0, 2.5f, -6)).AddComponent<SmoothFollow>();
		r.camera.gameObject.AddComponent<Camera>();
		r.destroyer = Make("Destroyer", new Vector3(0, 0, -8));
		r.destroyer.AddComponent<Destroyer>();
		// A trigger 40 wide, 10 high and 1 deep, 8 behind the start, wider than the walls at x
		// ±10.
		Box<BoxCollider>(r.destroyer, new Vector3(40, 10, 1), true);
		r.wind = Make("Wind", Vector3.zero);
		WindControl windContr = r.wind.AddComponent<WindControl>();
		r.fog = Make("Fog", new Vector3(0, 0, 200));
		// Fog and sky get the wind's transform, not a bike's; WindControl keeps that transform at
		// its player.
		r.fog.AddComponent<FogControl>().player = r.wind.transform;
		r.sky = Make("Sky", new Vector3(0, -111, 0));
		r.sky.AddComponent<MoveSky>().player = r.wind.transform;

		for (int i = 0; i < 2; i++) {
			// A section is 100 long from its start; the marker at its end moves it ahead.
			r.sections[i] = Make("Road " + i, new Vector3(0, 0, 100 * i));
			// The markers land at z 100 and 200. The walls at x ±10 are centred at z 50 and are
			// 100 long, so they span the section from its start to its marker.
			Box<BoxCollider>(Make("seredina", new Vector3(0, 0, 100), r.sections[i], "seredina"), new Vector3(20, 10, 1), true);
			Box<BoxCollider>(Make("StenaL", new Vector3(-10, 0, 50), r.sections[i], "offStena"), new Vector3(1, 5, 100), true);
			Box<BoxCollider>(Make("StenaR", new Vector3(10, 0, 50), r.sections[i], "offStena"), new Vector3(1, 5, 100), true);
		}
		for (int i = 0; i < 2; i++) {
			// Built in the scene only to be copied: Engine.Prefab below removes it with its
			// children, so they get no Awake or frames, and SpawnEnemys instantiates copies of it.
			GameObject car = Make("Car " + i, Vector3.zero, null, "enemy");
			Box<BoxCollider>(car, new Vector3(2, 2.4f, 4), true);
			CarBotMove bot = car.AddComponent<CarBotMove>();
			bot.rendBody = car.AddComponent<MeshRenderer>();
			PovorotControl povorot = car.AddComponent<PovorotControl>();
			povorot.povorotR = Make("PovorotR", new Vector3(1, 0, 2), car);
			povorot.povorotL = Make("PovorotL", new Vector3(-1, 0, -2), car);
			// A close pass beside the car touches this wider trigger. It sits above the cars' own
			// rays, so that a car beside still holds up a lane change.
			Box<BoxCollider>(Make("Sblizhenie", new Vector3(0, 1.2f, 0), car, "plusSbl"), new Vector3(6, 1.6f, 3), true);
			r.cars[i] = Engine.Prefab(car);
		}
		string[] names = { "m_50", "m_100", "m_500", "m_1000", "m_5000" };
		for (int i = 0; i < 5; i++) {
			r.coins[i] = Make(names[i], Vector3.zero, null, "money");
			Box<BoxCollider>(r.coins[i], new Vector3(1.5f, 1.5f, 1.5f), true);
			Engine.Prefab(r.coins[i]);
		}

		r.game = Make("Game", Vector3.zero);
		ChosenMotoControl chosen = r.game.AddComponent<ChosenMotoControl>();
		r.game.AddComponent<SpawnEnemys>().cars = r.cars;
		r.game.AddComponent<SpawnMoneys>().moneys = r.coins;
		r.game.AddComponent<NGameMenu>().panelResults = r.panelResults;
		r.game.AddComponent<ButtonsControl>();
		OneTupGUI gui = r.game.AddComponent<OneTupGUI>();
		gui.labScores = r.labScores;
		gui.labBestScores = r.labBestScores;
		gui.labMoney = r.labMoney;
		ResultRaundControl results = r.game.AddComponent<ResultRaundControl>();
		results.labMaxSpeed = r.labResMaxSpeed;
		results.labEzdaVstrechka = r.labResVstrechka;
		results.labObgons = r.labResObgons;
		// SoundPlayer.Play finds a clip by this name, and the same clip is handed to every bike's
		// MoveMoto.
		AudioClip getMoney = new AudioClip { name = "getMoney" };
		// SoundPlayer plays through the AudioSource on its own object, so it needs one here.
		r.game.AddComponent<AudioSource>();
		r.game.AddComponent<SoundPlayer>().clips = new[] { getMoney };
		GenerationLocation generation = r.game.AddComponent<GenerationLocation>();
		generation.curLevel = r.sections[0];
		generation.nextLevel = r.sections[1];
		r.game.AddComponent<DetailControl>();
		AdMobBannerInterstitial ad = r.game.AddComponent<AdMobBannerInterstitial>();
		chosen.playerMoto = r.bikes;
		chosen.smoothCamera = r.camera;
		chosen.destr = r.destroyer.GetComponent<Destroyer>();
		chosen.windContr = windContr;

		// chosen.playerMoto took the bikes array before it was filled, and it sees these bikes
		// because this loop fills that same array.
		for (int i = 0; i < 3; i++) {
			// Each bike starts on the line between lanes 1 and 2; only the chosen one is activated.
			GameObject bike = r.bikes[i] = Make("Moto " + i, Vector3.zero, null, "Player");
			// Deactivated before any script is added, so Play's Awake passes it by; activating it
			// later sends Awake at once to its scripts and its children's.
			bike.SetActive(false);
			Box<BoxCollider>(bike, new Vector3(1, 1.5f, 2), false);
			// Top speeds of 100, 120 and 140 km/h for bikes 0, 1 and 2.
			bike.AddComponent<RealisticMotorcycleController>().maxSpeed = 100 + 20 * i;
			Make("pivotForCam", new Vector3(0, 1.5f, 0), bike);
			Make("View2", new Vector3(0, 1.6f, 0.3f), bike);
			Make("View3", new Vector3(0, 4, -8), bike);
			GameObject rider = Make("Boris", new Vector3(0, 1, 0), bike);
			RagdollController ragdoll = rider.AddComponent<RagdollController>();
			ragdoll.vehicle = bike;
			GameObject spine = Make("Spine", Vector3.zero, rider);
			spine.AddComponent<Rigidbody>();
			Box<BoxCollider>(spine, new Vector3(0.5f, 0.8f, 0.3f), false);
			GameObject head = Make("Head", new Vector3(0, 0.6f, 0), rider);
			head.AddComponent<Rigidbody>();
			Box<SphereCollider>(head, new Vector3(0.3f, 0.3f, 0.3f), false);
			GameObject leg = Make("Leg", new Vector3(0, -0.6f, 0), rider);
			leg.AddComponent<Rigidbody>();
			Box<CapsuleCollider>(leg, new Vector3(0.2f, 0.8f, 0.2f), false);

			DopFishki dop = bike.AddComponent<DopFishki>();
			dop.normalExhaustGas = Make("Exhaust", new Vector3(0.3f, 0.5f, -1), bike).AddComponent<ParticleEmitter>();
			dop.normalExhaustGas.emit = true;
			dop.brakeLight = Make("StopSignal", new Vector3(0, 1, -1), bike);
			dop.front_Fara = Make("FrontFara", new Vector3(0, 1, 1), bike).AddComponent<Light>();
			dop.labValueSpeed = r.labSpeed;
			dop.barSpeed = r.barSpeed;
			dop.mainCam = r.camera;
			dop.borisOnMoto = rider;
			dop.rukiRule = Make("Ruki", new Vector3(0, 1.4f, 0.5f), bike);
			dop.particleWind = Make("WindParticles", new Vector3(0, 1.5f, 2), bike);
			dop.particleWind.AddComponent<ParticleSystem>().startColor = new Color(1, 1, 1, 0);
			// The brake light, the hands and the wind are off until the script shows them.
			dop.brakeLight.SetActive(false);
			dop.rukiRule.SetActive(false);
			dop.particleWind.SetActive(false);
			dop.labPlusMaxSpeed = r.labPlusMaxSpeed;
			dop.labPlusSblizhenie = r.labPlusSblizhenie;
			dop.labPlusVilli = r.labPlusVilli;

			// Each bike gets its own AudioSource for MoveMoto, separate from the Game object's
			// source that SoundPlayer uses.
			MoveMoto move = bike.AddComponent<MoveMoto>();
			move.AdInterst = ad;
			move.plreg = ragdoll;
			move.mainMoto = bike;
			move.plAnim = rider;
			move.audioGetMoney = getMoney;
			move.audioPl = bike.AddComponent<AudioSource>();
			move.dopFishe4ki = dop;
			bike.AddComponent<DoubleSpawnCave>();
		}
		return r;
	}
}

/// <summary>
/// The garage: a bike with its headlight and the orbit camera around it.
/// </summary>
public class Garage {

	public MoveLR bike;
	public MouseOrbit orbit;

	/// <summary>
	/// Clears the engine as Race.Build does, then builds only a bike, its headlight and the orbit
	/// camera aimed at the bike. It also adds ButtonsControl, whose Awake sets the Instance through
	/// which the headlight flag is set.
	/// </summary>
	public static Garage Build() {
		Engine.Clear();
		Garage g = new Garage();
		GameObject moto = Race.Make("Moto", Vector3.zero);
		g.bike = moto.AddComponent<MoveLR>();
		// The headlight is a child named FrontFara; no field here points at it.
		Race.Make("FrontFara", new Vector3(0, 1, 1), moto).AddComponent<Light>();
		GameObject cam = Race.Make("Main Camera", new Vector3(0, 1, -4));
		cam.AddComponent<Camera>();
		g.orbit = cam.AddComponent<MouseOrbit>();
		g.orbit.WorkOnPC = true;
		g.orbit.target = moto.transform;
		Race.Make("Buttons", Vector3.zero).AddComponent<ButtonsControl>();
		return g;
	}
}
