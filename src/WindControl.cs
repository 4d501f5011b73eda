using UnityEngine;

/// <summary>
/// Keeps the wind at the player.
/// </summary>
public class WindControl : MonoBehaviour {

	public Transform player;

	void Update () {
		transform.position = player.position;
	}
}
