/*
 * Runs the game without a host engine. It builds the race, or the garage when the first argument
 * is "garage", and calls Engine.Play so Awake is sent. It then steps Engine.Frame itself with
 * scripted input and prints what the labels show. Each frame is 0.02 s, so 50 frames make a
 * second, and the race printout comes once a second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scene and plays it as a rider would, printing what the labels
/// show. With "garage" it plays the garage instead.
/// </summary>
static class Program {

	static void Main(string[] args) {
		if (args.Length > 0 && args[0] == "garage")
			PlayGarage();
		else
			PlayRace();
	}

	static void PlayRace() {
		Race race = Race.Build();
		Engine.Play();
		// Build emptied PlayerPrefs, so this index reads 0 unless a script saved "ChoosenCar"
		// during Play.
		RealisticMotorcycleController moto = race.bikes[PlayerPrefs.GetInt("ChoosenCar")].GetComponent<RealisticMotorcycleController>();
		var shown = new HashSet<UILabel>();
		Input.axes["Vertical"] = 1;
		for (int frame = 1; NGameMenu.Instance.State != NGameMenu.NGameMenuState.Lost; frame++) {
			if (frame == 100)
				ButtonsControl.Instance.clickFara = true;
			if (frame == 50 * 30)
				Input.axes["Horizontal"] = -1;
			// Read before the frame, so a bike disabled during this frame prints exactly one crash
			// line.
			bool riding = moto.enabled;
			Engine.Frame();
			if (frame % 50 == 0)
				Console.WriteLine("{0,3} s  {1,-7} {2,4} km/h  {3} $", frame / 50, race.labScores.text, race.labSpeed.text, race.labMoney.text);
			// shown makes each bonus print once per showing: Add fails while the label stays
			// enabled, and removing it once hidden lets its next showing print again.
			foreach (UILabel bonus in new[] { race.labPlusMaxSpeed, race.labPlusSblizhenie, race.labPlusVilli })
				if (bonus.enabled && shown.Add(bonus))
					Console.WriteLine("      " + bonus.text);
				else if (!bonus.enabled)
					shown.Remove(bonus);
			if (riding && !moto.enabled)
				Console.WriteLine("Crash at " + race.labScores.text);
		}
		// One more frame after Lost lets ResultRaundControl's Update fill the result labels, even
		// if OnLost ran after that Update in the last frame.
		Engine.Frame();
		Console.WriteLine("Round lost. Seconds at top speed: {0}, in the oncoming lanes: {1}, close overtakings: {2}",
			race.labResMaxSpeed.text, race.labResVstrechka.text, race.labResObgons.text);
		Console.WriteLine("Best distance: " + PlayerPrefs.GetInt("best_dists") + " m");
	}

	static void PlayGarage() {
		Garage garage = Garage.Build();
		Engine.Play();
		// Frames 1 to 50 drag with the left button held at X +2 and Y -1, frames 51 to 60 scroll
		// -0.1, and frame 100 presses the headlight button.
		for (int frame = 1; frame <= 200; frame++) {
			Input.mouseButtons[0] = frame <= 50;
			Input.axes["Mouse X"] = frame <= 50 ? 2 : 0;
			Input.axes["Mouse Y"] = frame <= 50 ? -1 : 0;
			Input.axes["Mouse ScrollWheel"] = frame > 50 && frame <= 60 ? -0.1f : 0;
			if (frame == 100)
				ButtonsControl.Instance.clickFara = true;
			Engine.Frame();
			if (frame % 10 == 0)
				Console.WriteLine("{0,3}  camera angles {1}  distance {2:F2}  headlight {3}", frame,
					garage.orbit.transform.eulerAngles, garage.orbit.distance, garage.bike.front_Fara.enabled ? "on" : "off");
		}
	}
}
