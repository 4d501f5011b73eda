using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the race scene of example/ on the stand-in engine, a job a test, then the rules
/// that the jobs rest on.</summary>
public class GameTests {

	/// <summary>
	/// Set by Start to the entry of race.bikes at the same index that is saved as ChoosenCar.
	/// </summary>
	Race race;
	GameObject bike;

	/// <summary>Plays the race with the saved bike and traffic mode; traffic and coins spawn only
	/// where a test asks for them.</summary>
	void Start(int moto = 0, bool oneWay = false, bool traffic = false) {
		// The prefs and spawner switches are written before Engine.Play, so they are in place when
		// play begins; with traffic false neither spawner runs, and tests place cars and coins
		// themselves with Put.
		race = Race.Build();
		PlayerPrefs.SetInt("ChoosenCar", moto);
		PlayerPrefs.SetInt("CurrentDvig", oneWay ? 1 : 0);
		race.game.GetComponent<SpawnEnemys>().enabled = traffic;
		race.game.GetComponent<SpawnMoneys>().enabled = traffic;
		Engine.Play();
		bike = race.bikes[moto];
	}

	/// <summary>
	/// Counts 50 frames to a second, rounded to the nearest frame so float error cannot drop one:
	/// Run(0.02f) gives (int)(1 + 0.5) = 1 frame, Run(0.1f) gives 5 and Run(2) gives 100.
	/// </summary>
	static void Run(float seconds) {
		for (int i = 0; i < (int)(seconds * 50 + 0.5f); i++)
			Engine.Frame();
	}

	/// <summary>
	/// Places a copy on the road plane at y = 0 with no rotation.
	/// </summary>
	static GameObject Put(GameObject prefab, float x, float z) {
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
	}

	/// <summary>
	/// Sends later console output to a fresh writer, so a test sees only the Sound and Ad lines
	/// printed after the call; the next Capture replaces it.
	/// </summary>
	static StringWriter Capture() {
		var log = new StringWriter();
		System.Console.SetOut(log);
		return log;
	}

	/// <summary>
	/// Reads the saved total rather than a label, so payment checks do not rest on the dashboard.
	/// </summary>
	static int Money { get { return PlayerPrefs.GetInt("moneyMoto"); } }
	GameObject Part(string name) { return bike.transform.FindChild(name).gameObject; }
	RealisticMotorcycleController Moto { get { return bike.GetComponent<RealisticMotorcycleController>(); } }

	[Fact]
	public void SavedBikeIsActivatedAndHandedOn() {
		Start(moto: 2);
		Run(0.1f);
		// The chosen bike alone is active, and the spawners, camera, destroyer and wind all take
		// that same object.
		Assert.True(bike.activeSelf && !race.bikes[0].activeSelf && !race.bikes[1].activeSelf);
		Assert.Same(bike, SpawnEnemys.Instance.Player);
		Assert.Same(bike, race.game.GetComponent<SpawnMoneys>().Player);
		Assert.Same(bike.transform.FindChild("pivotForCam"), race.camera.Target);
		// The destroyer sits 8 behind the bike.
		Assert.Equal(bike.transform.position.z - 8, race.destroyer.transform.position.z);
		Assert.Equal(bike.transform.position, race.wind.transform.position);
	}

	[Fact]
	public void ThrottleRidesAndTheDashboardFollows() {
		Start();
		Input.axes["Vertical"] = 1;
		Run(2);
		float z = bike.transform.position.z;
		// The distance label reads "N m", with N within one below the bike's z.
		Assert.InRange(int.Parse(race.labScores.text.Replace(" m", "")), (int)z - 1, (int)z);
		Assert.True(z > 10);
		// After 2 s of full throttle the label shows 40, the bar is filled to 0.4 and the arrow
		// turned to 280.
		Assert.Equal("40", race.labSpeed.text);
		Assert.Equal(0.4f, race.barSpeed.fillAmount, 3);
		Assert.Equal(280, GameObject.FindGameObjectWithTag("speedArrow").transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void TrafficSpawnsAheadAndOncomingCarsComeBack() {
		Start(traffic: true);
		Run(0.2f);
		GameObject[] cars = Engine.scene.Where(g => g.tag == "enemy").ToArray();
		// Two-way traffic, the default: six cars within 0.2 s, all between 55 and 105.
		Assert.Equal(6, cars.Length);
		Assert.Equal(6, SpawnEnemys.Instance.SumTrafficCars);
		float[] z = cars.Select(c => c.transform.position.z).ToArray();
		Assert.All(z, v => Assert.InRange(v, 55, 105));
		Run(1);
		// After 1 s a car with x < 0 has moved back to a lower z and any other car has moved on,
		// so the side sets the direction.
		for (int i = 0; i < cars.Length; i++)
			Assert.Equal(cars[i].transform.position.x < 0, cars[i].transform.position.z < z[i]);
	}

	[Fact]
	public void CarSlowsBehindACar() {
		Start(oneWay: true);
		// The second car is 3 ahead in the same lane; z is read after one frame, and in the next
		// second the rear car covers about 4 (3.95 to 4.05 at one decimal).
		GameObject car = Put(race.cars[0], 7.4f, 50);
		Put(race.cars[1], 7.4f, 53);
		Run(0.02f);
		float z = car.transform.position.z;
		Run(1);
		Assert.Equal(4, car.transform.position.z - z, 1);
	}

	/// <summary>
	/// One-way, 0 goes to 1, 1 to 2, 2 back to 1 and 3 to 2; two-way, 2 goes to 3. The car must end
	/// nearer the target track than its start, with migR for a higher index and migL for a lower
	/// one.
	/// </summary>
	[Theory]
	[InlineData(0, true, 1)]
	[InlineData(1, true, 2)]
	[InlineData(2, true, 1)]
	[InlineData(2, false, 3)]
	[InlineData(3, true, 2)]
	public void LaneChangeGoesToTheNextLaneOfItsTrafficMode(int polosa, bool oneWay, int lane) {
		Start(oneWay: oneWay);
		GameObject car = Put(race.cars[0], SpawnEnemys.tracks[polosa], 50);
		car.GetComponent<CarBotMove>().polosa = polosa;
		Run(0.02f);
		car.GetComponent<CarBotMove>().Perestroisa();
		Run(1.5f);
		float x = car.transform.position.x;
		Assert.True(Mathf.Abs(x - SpawnEnemys.tracks[lane]) < Mathf.Abs(x - SpawnEnemys.tracks[polosa]));
		Assert.Equal(lane > polosa, car.GetComponent<PovorotControl>().migR);
		Assert.Equal(lane < polosa, car.GetComponent<PovorotControl>().migL);
	}

	[Fact]
	public void LaneChangeWaitsWhileACarIsBeside() {
		Start(oneWay: true);
		// The neighbour's own mover is off; it is moved by hand each frame to stay level at x 0.9
		// for 50 frames, so the car must keep x -2.6 exactly, then pass -2 within 1 s once the
		// neighbour is gone.
		GameObject car = Put(race.cars[0], -2.6f, 50), beside = Put(race.cars[1], 0.9f, 50);
		beside.GetComponent<CarBotMove>().enabled = false;
		car.GetComponent<CarBotMove>().polosa = 1;
		Run(0.02f);
		car.GetComponent<CarBotMove>().Perestroisa();
		for (int i = 0; i < 50; i++) {
			beside.transform.position = new Vector3(0.9f, 0, car.transform.position.z);
			Engine.Frame();
		}
		Assert.Equal(-2.6f, car.transform.position.x);
		Object.Destroy(beside);
		Run(1);
		Assert.True(car.transform.position.x > -2);
	}

	[Fact]
	public void CoinsSpawnAndAPickupPaysWithItsSound() {
		Start(oneWay: true, traffic: true);
		StringWriter log = Capture();
		Run(0.1f);
		// A spawned coin lies 80 to 110 ahead; the one put at the origin is picked up within 5
		// frames, paying 20 with a getMoney sound line.
		Assert.InRange(GameObject.FindGameObjectWithTag("money").transform.position.z, 80, 110);
		GameObject coin = Put(race.coins[1], 0, 0);
		Run(0.1f);
		Assert.True(coin == null);
		Assert.Equal(20, Money);
		Assert.Equal("20", race.labMoney.text);
		Assert.Contains("Sound: getMoney", log.ToString());
	}

	/// <summary>
	/// Pay depends on name, bike and mode together: m_500 on bike 2 pays 100 one-way but 115
	/// two-way.
	/// </summary>
	[Theory]
	[InlineData("m_50", 0, true, 10)]
	[InlineData("m_500", 2, true, 100)]
	[InlineData("m_500", 2, false, 115)]
	[InlineData("m_5000", 1, false, 172)]
	public void CoinPaysByNameBikeAndTrafficMode(string name, int moto, bool oneWay, int pay) {
		Start(moto, oneWay);
		Put(race.coins.Single(c => c.name == name), 0, 0);
		Run(0.1f);
		Assert.Equal(pay, Money);
	}

	[Fact]
	public void UnknownCoinPaysARandomSumBesideTheDefault() {
		Start(oneWay: true);
		// A coin whose name is outside the table, with a box collider of size 1; its pay must fall
		// between 20 and 109.
		GameObject odd = Engine.Prefab(Race.Make("m_7", Vector3.zero, null, "money"));
		Race.Box<BoxCollider>(odd, new Vector3(1, 1, 1), true);
		Put(odd, 0, 0);
		Run(0.1f);
		Assert.InRange(Money, 20, 109);
	}

	[Fact]
	public void DestroyerRemovesWhatIsLeftBehindAndKeepsTheCount() {
		Start();
		// The count starts at 1 so that removing the one car brings it to 0; the car and coin are
		// both put at z = -8.
		SpawnEnemys.Instance.SumTrafficCars = 1;
		GameObject car = Put(race.cars[0], 0, -8), coin = Put(race.coins[0], 5, -8);
		Run(0.1f);
		Assert.True(car == null && coin == null);
		Assert.Equal(0, SpawnEnemys.Instance.SumTrafficCars);
	}

	[Fact]
	public void CloseOvertakingFadesItsLabelInAndOutThenPays() {
		Start(oneWay: true);
		// A car level with the bike in the left lane counts one overtaking at once and shows its
		// label; the 20 is paid only after the label is gone, 2.1 s later.
		Put(race.cars[0], -2.6f, 0);
		Run(0.1f);
		Assert.Equal(1, ResultRaundControl.Instance.sumObgons);
		Assert.True(race.labPlusSblizhenie.enabled && race.labPlusSblizhenie.color.a > 0);
		Assert.Equal(0, Money);
		Run(2.1f);
		Assert.False(race.labPlusSblizhenie.enabled);
		Assert.Equal(20, Money);
	}

	[Fact]
	public void SixSecondsAtHighSpeedPay() {
		Start(oneWay: true);
		// Speed is written straight onto the controller; 6.1 s at 100 counts 6 and pays 10 once
		// the label time is over.
		Moto.Speed = 100;
		Run(6.1f);
		Assert.Equal(6, ResultRaundControl.Instance.sumMaxSpeed);
		Assert.True(race.labPlusMaxSpeed.enabled);
		Run(2.1f);
		Assert.Equal(10, Money);
	}

	[Fact]
	public void OneSlowFrameRestartsTheHighSpeedCount() {
		Start();
		Moto.Speed = 100;
		// One frame at 50 after 5 s restarts the count: 5 more seconds give 0, and 1.1 more (6.1 s
		// since the slow frame) give 6.
		Run(5);
		Moto.Speed = 50;
		Run(0.02f);
		Moto.Speed = 100;
		Run(5);
		Assert.Equal(0, ResultRaundControl.Instance.sumMaxSpeed);
		Run(1.1f);
		Assert.Equal(6, ResultRaundControl.Instance.sumMaxSpeed);
	}

	[Fact]
	public void WheeliePaysWhenItEnds() {
		Start();
		// A pitch of -20 held 1.2 s shows the label but pays only once the bike is levelled, which
		// hides the label and pays 3.
		bike.transform.eulerAngles = new Vector3(-20, 0, 0);
		Run(1.2f);
		Assert.True(race.labPlusVilli.enabled);
		Assert.Equal("+ 4$ (Wheelie)", race.labPlusVilli.text);
		Assert.Equal(0, Money);
		bike.transform.eulerAngles = Vector3.zero;
		Run(0.1f);
		Assert.False(race.labPlusVilli.enabled);
		Assert.Equal(3, Money);
		Assert.Equal(0, ResultRaundControl.Instance.sumEzdaVstrechka);
	}

	[Theory]
	[InlineData(-2.6f, false, 1)]
	[InlineData(-2.6f, true, 0)]
	[InlineData(2.5f, false, 0)]
	public void OncomingLaneTimeCountsOnTheLeftInTwoWayTraffic(float x, bool oneWay, float seconds) {
		// Oncoming-lane time counts only at x -2.6 in two-way traffic: 1 s of riding gives 1,
		// checked to two decimals.
		Start(oneWay: oneWay);
		bike.transform.position = new Vector3(x, 0, 0);
		Run(1);
		Assert.Equal(seconds, ResultRaundControl.Instance.sumEzdaVstrechka, 2);
	}

	/// <summary>
	/// Only -20 counts; -10 and -35 fall outside the band and +20 tilts the other way.
	/// </summary>
	[Theory]
	[InlineData(-20, true)]
	[InlineData(-10, false)]
	[InlineData(-35, false)]
	[InlineData(20, false)]
	public void WheelieCountsOnlyInItsBand(float tilt, bool counts) {
		Start();
		bike.transform.eulerAngles = new Vector3(tilt, 0, 0);
		Run(0.1f);
		Assert.Equal(counts, race.labPlusVilli.enabled);
	}

	[Fact]
	public void HeadlightFlashesAndTheCarAheadChangesLaneBlinking() {
		Start(oneWay: true);
		bike.transform.position = new Vector3(2.5f, 0, 0);
		// The car is 30 ahead in the bike's lane at x 2.5; the light must be on within 0.1 s and
		// off by 0.7 s.
		GameObject car = Put(race.cars[0], 2.5f, 30);
		car.GetComponent<CarBotMove>().polosa = 2;
		Light fara = Part("FrontFara").GetComponent<Light>();
		ButtonsControl.Instance.clickFara = true;
		Run(0.1f);
		Assert.True(fara.enabled);
		Run(0.6f);
		Assert.False(fara.enabled);
		var blink = new HashSet<bool>();
		// Over 75 frames the car moves left past x 2, and PovorotL must be seen both on and off,
		// so the set holds two values.
		for (int i = 0; i < 75; i++) {
			Engine.Frame();
			blink.Add(car.transform.FindChild("PovorotL").gameObject.activeSelf);
		}
		Assert.True(car.transform.position.x < 2);
		Assert.Equal(2, blink.Count);
	}

	[Fact]
	public void GarageHeadlightButtonFlashesTheLight() {
		Garage garage = Garage.Build();
		Engine.Play();
		ButtonsControl.Instance.clickFara = true;
		Run(0.1f);
		Assert.True(garage.bike.front_Fara.enabled);
		// The click flag is cleared once handled, so one click gives one flash.
		Assert.False(ButtonsControl.Instance.clickFara);
		Run(0.6f);
		Assert.False(garage.bike.front_Fara.enabled);
	}

	[Fact]
	public void BrakeLightAndExhaustFollowBraking() {
		Start();
		ParticleEmitter gas = Part("Exhaust").GetComponent<ParticleEmitter>();
		// Braking lights StopSignal and stops the exhaust; throttle reverses both.
		Input.axes["Vertical"] = -1;
		Run(0.1f);
		Assert.True(Part("StopSignal").activeSelf && !gas.emit);
		Input.axes["Vertical"] = 1;
		Run(0.1f);
		Assert.True(!Part("StopSignal").activeSelf && gas.emit);
	}

	[Fact]
	public void FirstPersonShowsHandsAndWind() {
		Start();
		// Camera mode 1 puts the camera at View2, shows Ruki and WindParticles and hides Boris.
		race.camera.cam = 1;
		Run(0.1f);
		Assert.True(Part("Ruki").activeSelf && Part("WindParticles").activeSelf && !Part("Boris").activeSelf);
		Assert.Equal(Part("View2").transform.position, race.camera.transform.position);
	}

	[Fact]
	public void CrashStopsTheBikeDropsTheRiderAndEndsTheRound() {
		Start();
		StringWriter log = Capture();
		Input.axes["Vertical"] = 1;
		Run(2);
		GameObject rider = Part("Boris");
		// A car 2 ahead of the riding bike ends the ride within 0.2 s: controller off, Boris
		// detached, with every child rigidbody non-kinematic and every child collider enabled.
		Put(race.cars[0], 0, bike.transform.position.z + 2);
		Run(0.2f);
		Assert.False(Moto.enabled);
		Assert.Null(rider.transform.parent);
		Assert.All(rider.transform.GetComponentsInChildren<Rigidbody>(), r => Assert.False(r.isKinematic));
		Assert.All(rider.transform.GetComponentsInChildren<Collider>(), c => Assert.True(c.enabled));
		// The round stays in Play 1.7 s after the hit and is Lost by 2.7 s, saving scores as
		// best_dists and printing an Ad line.
		Run(1.5f);
		Assert.Equal(NGameMenu.NGameMenuState.Play, NGameMenu.Instance.State);
		Run(1);
		Assert.Equal(NGameMenu.NGameMenuState.Lost, NGameMenu.Instance.State);
		Assert.Equal(bike.GetComponent<MoveMoto>().scores, PlayerPrefs.GetInt("best_dists"));
		Assert.True(race.panelResults.activeSelf);
		Assert.Equal("1", race.labResObgons.text);
		Assert.Contains("Ad: ", log.ToString());
	}

	[Fact]
	public void WallCrashEndsTheRoundOnce() {
		Start();
		StringWriter log = Capture();
		// Steering right for 6 s ends the round; exactly one Ad line shows the end runs once.
		Input.axes["Horizontal"] = 1;
		Run(6);
		Assert.Equal(NGameMenu.NGameMenuState.Lost, NGameMenu.Instance.State);
		Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("Ad: "));
	}

	[Theory]
	[InlineData(50, 100)]
	[InlineData(500, 500)]
	public void BestDistanceIsWrittenOnlyWhenBeaten(int best, int saved) {
		Start();
		PlayerPrefs.SetInt("best_dists", best);
		// GameOver is called directly: 100.7 is saved as 100, dropping the fraction, and only over
		// a lower best; 500 stays.
		bike.GetComponent<MoveMoto>().dis = 100.7f;
		bike.GetComponent<MoveMoto>().GameOver();
		Assert.Equal(saved, PlayerPrefs.GetInt("best_dists"));
	}

	[Fact]
	public void PassedSectionJumpsAheadKeepingTheGap() {
		Start();
		// Each hop puts the bike at the next multiple of 100 and the sections jump in turn: hop 1
		// moves sections[0] to 200, hop 2 sections[1] to 300, hop 3 sections[0] to 400, the gap
		// staying 100.
		for (int hop = 1; hop <= 3; hop++) {
			bike.transform.position = new Vector3(0, 0, 100 * hop);
			Run(0.1f);
			Assert.Equal(100 * (hop + 1), race.sections[(hop - 1) % 2].transform.position.z);
			Assert.Equal(100, Mathf.Abs(race.sections[0].transform.position.z - race.sections[1].transform.position.z));
		}
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void FogByLowGraphicAndFogSkyWindFollowTheBike(int lowGraphic, bool fog) {
		Start();
		PlayerPrefs.SetInt("LowGraphic", lowGraphic);
		// Fog starts at the opposite value so the check shows it was written; with the bike at z
		// 50 the fog object goes to z 250 and the sky takes the bike's x of 3.
		RenderSettings.fog = !fog;
		bike.transform.position = new Vector3(3, 0, 50);
		Run(0.1f);
		Assert.Equal(fog, RenderSettings.fog);
		Assert.Equal(250, race.fog.transform.position.z);
		Assert.Equal(3, race.sky.transform.position.x);
		Assert.Equal(bike.transform.position, race.wind.transform.position);
	}

	[Fact]
	public void PauseMutesTheBike() {
		Start();
		Run(0.1f);
		Assert.False(bike.GetComponent<AudioSource>().mute);
		// Setting the menu state to Pause mutes the bike's audio within 0.1 s.
		NGameMenu.Instance.State = NGameMenu.NGameMenuState.Pause;
		Run(0.1f);
		Assert.True(bike.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void OrbitCameraTurnsWithADragAndZoomsWithinItsLimits() {
		Garage garage = Garage.Build();
		Engine.Play();
		// One frame of drag with Mouse X at 1 turns the orbit 0.8 degrees; 5 frames of scroll up
		// reach distance 4, and 5 of scroll down reach 2.
		Input.mouseButtons[0] = true;
		Input.axes["Mouse X"] = 1;
		Engine.Frame();
		Assert.Equal(0.8f, garage.orbit.transform.eulerAngles.y, 3);
		Input.axes["Mouse ScrollWheel"] = 1;
		Run(0.1f);
		Assert.Equal(4, garage.orbit.distance);
		Input.axes["Mouse ScrollWheel"] = -1;
		Run(0.1f);
		Assert.Equal(2, garage.orbit.distance);
		Input.axes["Mouse ScrollWheel"] = 0;
		// Two moving touches, the second closing from 100 to 60 in steps of 10 over 5 frames, must
		// leave the distance at 2.
		for (float apart = 100; apart > 50; apart -= 10) {
			Input.touches = new List<Touch> { new Touch { phase = TouchPhase.Moved },
				new Touch { phase = TouchPhase.Moved, position = new Vector2(apart, 0), deltaPosition = new Vector2(-10, 0) } };
			Engine.Frame();
		}
		Input.touches.Clear();
		Engine.Frame();
		Assert.Equal(2, garage.orbit.distance);
	}

	[Fact]
	public void NaturalSortOrdersDigitRunsAsNumbers() {
		// Digit runs compare as numbers and a name without digits sorts last: bike1, bike 2,
		// bike10, bike.
		var names = new List<string> { "bike10", "bike 2", "bike", "bike1" };
		names.Sort(new NaturalSortComparer<string>());
		Assert.Equal(new[] { "bike1", "bike 2", "bike10", "bike" }, names);
	}

	[Fact]
	public void NaturalSortDescendingReversesTheOrder() {
		var names = new List<string> { "a1", "a", "a10" };
		// Passing false gives the reverse order.
		names.Sort(new NaturalSortComparer<string>(false));
		Assert.Equal(new[] { "a", "a10", "a1" }, names);
	}

	[Fact]
	public void BonusTextsAreInRussianOnARussianSystem() {
		// The culture is process-wide, so finally puts it back even when an assertion fails.
		CultureInfo was = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		try {
			Start();
			Run(0.1f);
			Assert.Equal("+ 10$ (Максимальная скорость)", race.labPlusMaxSpeed.text);
		} finally {
			CultureInfo.CurrentUICulture = was;
		}
	}
}
