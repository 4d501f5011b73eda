/*
 * Activates the motorcycle chosen by the saved ChoosenCar index and passes it to the spawners,
 * destroyer, wind control and camera so they all follow one object.
 */
using UnityEngine;

public class ChosenMotoControl : MonoBehaviour {

	public GameObject[] playerMoto;
	
	int num_Moto;


	private SpawnEnemys spawnCar;
	private SpawnMoneys spawnMoney;
	
	public SmoothFollow smoothCamera;
	public Destroyer destr;
	public WindControl windContr;
	void Awake(){
		
		
		// The stored index must fall within playerMoto's bounds.
		num_Moto = PlayerPrefs.GetInt("ChoosenCar");
		playerMoto[num_Moto].SetActive(true);



		spawnCar = GetComponent<SpawnEnemys>();
		spawnMoney = GetComponent<SpawnMoneys>();
		spawnCar.Player = playerMoto[num_Moto];
		spawnMoney.Player = playerMoto[num_Moto];


		destr.player = playerMoto[num_Moto].transform;
		windContr.player = playerMoto[num_Moto].transform;
		
		
		
		// The chosen model needs children named pivotForCam, View2 and View3 for these lookups.
		smoothCamera.Target = playerMoto[num_Moto].transform.FindChild("pivotForCam");
		smoothCamera.SecondCam = playerMoto[num_Moto].transform.FindChild("View2").gameObject;
		smoothCamera.ThirdCam = playerMoto[num_Moto].transform.FindChild("View3").gameObject;
		
	}

}
