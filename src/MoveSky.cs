/*
 * Places the sky at y -111 with x equal to how far the player has moved sideways from the start,
 * in either direction; z stays 0.
 */
using UnityEngine;

public class MoveSky : MonoBehaviour {

	public Transform player;
	private Transform tform;
	float pointA;
	float pointB;
	float dis;
	
	Vector3 curVect;
	
	void Start(){
		tform = transform;
		
		pointA = player.position.x;
		
		curVect = new Vector3(0,-111,0);
	}
	
	void Update(){
		pointB = player.position.x;
		
		dis = Mathf.Abs( pointA - pointB );

		curVect.x = dis;
		tform.position = curVect;
	}


}
