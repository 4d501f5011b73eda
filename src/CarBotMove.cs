/*
 * Moves a traffic car along +z every physics step and slows it when anything is within 4 units
 * ahead. Some cars also ease sideways into a neighbouring lane after a random delay. The lane x
 * positions are held in tracks and the current lane comes from polosa. A side raycast stops the
 * shift while an enemy is alongside, and PovorotControl's migR or migL flag is set for the chosen
 * side. Setting reverse makes the car drive along -z with a fixed rotation and no lane changes.
 */
using UnityEngine;

public class CarBotMove : MonoBehaviour {

	private Transform _tform;
	/// <summary>
	/// Start overwrites this with a random value between 5 and 15.
	/// </summary>
	private float speed=2f;
	public int polosa;
	/// <summary>
	/// Target lane index into tracks; -1 means no lane change has been chosen yet, which is what
	/// Perestroisa checks.
	/// </summary>
	private int sledPolosa=-1;


	private Ray ray;
	private Ray rayPerestr;
	private RaycastHit hit;

	private float[] tracks;
	private bool budemPerestraivatsa;
	private float timePerestr;
	private PovorotControl PovorotContr;
	public bool reverse;

	private Vector3 reverseRotation;

	private bool curDvig;

	public MeshRenderer rendBody;
	public int numMainMat;

	void Start () {
		_tform = transform;
		PovorotContr = GetComponent<PovorotControl>();

		speed = Random.Range(5f,15f);



		tracks = new float[4];
		tracks[0] = -7.44f;
		tracks[1] = -2.6f;
		tracks[2] = 2.5f;
		tracks[3] = 7.4f;

		// Integer Random.Range excludes 3, so the result is 0, 1 or 2, and roughly one car in
		// three plans a lane change.
		if(Random.Range(0,3) == 0)
			budemPerestraivatsa = true;
		else budemPerestraivatsa = false;

		if(budemPerestraivatsa)
		timePerestr = Random.Range(1f,3f);


		// When CurrentDvig is false, reversed cars face 180 degrees about y; otherwise
		// reverseRotation stays zero.
		curDvig = PlayerPrefsX.GetBool("CurrentDvig");

		if(!curDvig)
			reverseRotation = new Vector3(0,180,0);
	}

	
	void FixedUpdate () {
		if(!reverse)
		{
		// Aiming 5 units ahead just advances the car by speed times the step along +z; inside
		// FixedUpdate, Time.deltaTime is the fixed step.
		_tform.position=Vector3.MoveTowards(_tform.position, _tform.position + new Vector3(0,0,5), speed*Time.deltaTime);
		if(Application.isEditor)
			Debug.DrawRay(_tform.position,_tform.forward*4f, Color.green);
			ray = new Ray(_tform.position ,_tform.forward);
			// Any hit within 4 units replaces the random speed with 4 for enemy traffic or 5 for
			// anything else, and nothing here raises it again.
			if(Physics.Raycast(ray, out hit , 4f)){
				if(hit.transform.tag == "enemy")
					speed = 4f;
				else speed = 5f;
			}

			if(budemPerestraivatsa){
				timePerestr -= Time.deltaTime;
				// Once the timer runs out, this block runs every step; polosa is not changed here,
				// so the same branch keeps easing x toward the target lane.
				if(timePerestr <= 0){
					if(polosa==0){
						if(Application.isEditor)
							Debug.DrawRay(_tform.position,_tform.right*3f, Color.red);
						rayPerestr = new Ray(_tform.position ,_tform.right);
						if(Physics.Raycast(rayPerestr, out hit , 3f)){
							if(hit.transform.tag == "enemy"){
								// An enemy within 3 units on that side cancels only this step; the
								// check repeats on the next step.
								return;
							}else{
								// Lerp by the step time closes a small share of the gap each step,
								// e.g. with a 0.02 step, 2 percent of the remaining x distance.
								_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[1],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
							}
						}else{
							_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[1],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
						}
						PovorotContr.migR = true;
						sledPolosa = 1;
					}
					if(polosa==1){
						if(Application.isEditor)
							Debug.DrawRay(_tform.position,_tform.right*3f, Color.red);
						rayPerestr = new Ray(_tform.position ,_tform.right);
						if(Physics.Raycast(rayPerestr, out hit , 3f)){
							if(hit.transform.tag == "enemy"){
								return;
							}else{
								_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[2],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
							}
						}else{
							_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[2],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
						}
						PovorotContr.migR = true;
						sledPolosa = 2;
					}
					if(polosa==2){
						if(Application.isEditor){
							Debug.DrawRay(_tform.position,_tform.right*-3f, Color.red);
						}
						// From lane 2 the direction depends on CurrentDvig: left to lane 1 when it
						// is true, right to lane 3 when it is false.
						if(curDvig){
							rayPerestr = new Ray(_tform.position ,-_tform.right);
							if(Physics.Raycast(rayPerestr, out hit , 3f)){
								if(hit.transform.tag == "enemy"){
									return;
								}else{
									_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[1],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
								}
							}else{
								_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[1],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
							}
							PovorotContr.migL = true;
							sledPolosa = 1;
						}else{
							rayPerestr = new Ray(_tform.position ,_tform.right);
							if(Physics.Raycast(rayPerestr, out hit , 3f)){
								if(hit.transform.tag == "enemy"){
									return;
								}else{
									_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[3],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
								}
							}else{
								_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[3],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
							}
							PovorotContr.migR = true;
							sledPolosa = 3;
						}
					}
					if(polosa==3){
						if(Application.isEditor){
							Debug.DrawRay(_tform.position,_tform.right*-3f, Color.red);
						}
						rayPerestr = new Ray(_tform.position ,-_tform.right);
						if(Physics.Raycast(rayPerestr, out hit , 3f)){
							if(hit.transform.tag == "enemy"){
								return;
							}else{
								_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[2],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
							}
						}else{
							_tform.position  = Vector3.Lerp(_tform.position,new Vector3(tracks[2],_tform.position.y,_tform.position.z),1f*Time.deltaTime);
						}
						PovorotContr.migL = true;
						sledPolosa =2;
					}
				}


			}
		}else{//--------------------------Едет в другую сторону по встречке--------------------
			// Cancels any pending lane change and reapplies the fixed rotation every step before
			// moving along -z.
			budemPerestraivatsa = false;
			_tform.eulerAngles = reverseRotation;
			_tform.position=Vector3.MoveTowards(_tform.position, _tform.position - new Vector3(0,0,5), speed*Time.deltaTime);
			ray = new Ray(_tform.position ,_tform.forward);
			if(Physics.Raycast(ray, out hit , 4f)){
				if(hit.transform.tag == "enemy")
					speed = 4f;
				else speed = 5f;
			}
		}
	}
	//---------------------------PUBLIC  methods
	public void Perestroisa()
	{
		// Takes effect only before a target lane is chosen, and arms the lane change with a short
		// random delay.
		if(sledPolosa == -1){
			budemPerestraivatsa = true;
			timePerestr = Random.Range(0.3f,0.1f);
		}
	}


}
