// Stands in for the bike physics asset, which can't be had here: a small working bike. The Vertical
// axis speeds it up toward maxSpeed or brakes it, Horizontal moves it sideways, and each physics step
// it rides along +Z at Speed. Disabled, it drives no more.
using UnityEngine;

public class RealisticMotorcycleController : MonoBehaviour {
	public float Speed;//km/h
	public float maxSpeed = 100f;
	const float acceleration = 20f;//km/h a second
	const float brake = 60f;
	const float sideSpeed = 8f;//m/s at full steer
	public bool brakingNow;
	public bool canControl = true;

	void FixedUpdate () {
		float gas = Input.GetAxis("Vertical");
		brakingNow = gas < 0;
		if(gas > 0)
			Speed = Mathf.Min(maxSpeed, Speed + gas * acceleration * Time.deltaTime);
		if(brakingNow)
			Speed = Mathf.Max(0, Speed + gas * brake * Time.deltaTime);
		transform.position += new Vector3(Input.GetAxis("Horizontal") * sideSpeed, 0, Speed / 3.6f) * Time.deltaTime;
	}
}
