using UnityEngine;

/// <summary>
/// Totals of the round: seconds at top speed, seconds in the oncoming lanes and close overtakings.
/// Once the round is lost the labels show them.
/// </summary>
public class ResultRaundControl : MonoBehaviour {

	public static ResultRaundControl Instance;

	public int sumMaxSpeed;
	public float sumEzdaVstrechka;
	public int sumObgons;

	public UILabel labMaxSpeed;
	public UILabel labEzdaVstrechka;
	public UILabel labObgons;

	void Awake(){
		Instance = this;
	}

	void Update () {
		if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Lost){
			labMaxSpeed.text = sumMaxSpeed + " s";
			labEzdaVstrechka.text = sumEzdaVstrechka.ToString("N1") + " s";
			labObgons.text = "" + sumObgons;
		}
	}
}
