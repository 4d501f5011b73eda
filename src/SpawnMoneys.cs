using UnityEngine;

/// <summary>
/// Puts a random coin prefab ahead of Player in a random lane for each step of road it rides.
/// </summary>
public class SpawnMoneys : MonoBehaviour {

	public GameObject Player;
	public GameObject[] moneys;//m_50, m_100, m_500, m_1000, m_5000
	public float distance = 80f;
	public float step = 25f;

	private float nextZ;

	void Start () {
		nextZ = Player.transform.position.z;
	}

	void Update () {
		if(Player.transform.position.z >= nextZ){
			nextZ += step;
			Vector3 pos = new Vector3(SpawnEnemys.tracks[Random.Range(0,4)], 0, nextZ + distance);
			Instantiate(moneys[Random.Range(0,moneys.Length)], pos, Quaternion.identity);
		}
	}
}
