using UnityEngine;

/// <summary>
/// Keeps traffic alive ahead of Player: while fewer than maxCars live, a random car prefab appears
/// ahead in a random lane. With two-way traffic the two left lanes are oncoming.
/// </summary>
public class SpawnEnemys : MonoBehaviour {

	public static SpawnEnemys Instance;
	// Lane X centres, as CarBotMove's tracks: polosa 0 is the far left, 3 the far right.
	public static readonly float[] tracks = {-7.44f, -2.6f, 2.5f, 7.4f};

	public GameObject Player;
	public GameObject[] cars;
	public int maxCars = 6;
	public float distance = 60f;
	public int SumTrafficCars;//машин на дороге, Destroyer уменьшает

	private bool curDvig;

	void Awake(){
		Instance = this;
	}

	void Start () {
		curDvig = PlayerPrefsX.GetBool("CurrentDvig");
	}

	void Update () {
		if(SumTrafficCars < maxCars){
			int polosa = Random.Range(0,4);
			Vector3 pos = new Vector3(tracks[polosa], 0, Player.transform.position.z + distance + Random.Range(0f,40f));
			GameObject car = (GameObject)Instantiate(cars[Random.Range(0,cars.Length)], pos, Quaternion.identity);
			CarBotMove bot = car.GetComponent<CarBotMove>();
			bot.polosa = polosa;
			bot.reverse = !curDvig && polosa < 2;
			SumTrafficCars++;
		}
	}
}
