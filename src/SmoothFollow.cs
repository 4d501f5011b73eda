using UnityEngine;

/// <summary>
/// The race camera. cam 0 eases behind and above Target, 1 sits at SecondCam (first person), 2 at
/// ThirdCam.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform Target;
	public GameObject SecondCam;
	public GameObject ThirdCam;
	public int cam;

	public float distance = 6f;
	public float height = 2.5f;
	public float damping = 5f;

	void LateUpdate () {
		if(cam == 0){
			Vector3 behind = Target.position - Target.forward * distance + new Vector3(0,height,0);
			transform.position = Vector3.Lerp(transform.position, behind, damping * Time.deltaTime);
			transform.rotation = Target.rotation;
		}else{
			Transform view = (cam == 1 ? SecondCam : ThirdCam).transform;
			transform.position = view.position;
			transform.rotation = view.rotation;
		}
	}
}
