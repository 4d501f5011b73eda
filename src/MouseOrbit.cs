/*
 * Orbits the camera around target at a zoomable distance. One-finger drags turn it, pinches and
 * the scroll wheel zoom it, and left-mouse drags turn it when WorkOnPC is set. Yaw and pitch build
 * up in x and y, and pitch is clamped to yMinLimit..yMaxLimit. Each frame the camera position
 * eases toward the orbit point while its rotation snaps.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour {
	
	public bool WorkOnPC;
	
	public Transform target;
	public float distance = 4.0f;
	public int cameraSpeed = 1;
		
	public float xSpeed = 40.0f;
	public float ySpeed = 20.0f;
	public float pinchSpeed = 20.0f;
		   
	public int yMinLimit = 10;
	public int yMaxLimit = 80;
	
	public float minDistance = 2.0f;
	public float maxDistance = 4.0f;
	
	float lastDist;
	float curDist;
	
	/// <summary>
	/// Accumulated yaw (x) and pitch (y) in degrees, seeded from the starting rotation.
	/// </summary>
	private float x = 0.0f;
	private float y = 0.0f;
	
	Touch touch;
	
	// Use this for initialization
	void Start () 
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	
		// Make the rigid body not change rotation
   		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (target && camera)
		{
			// Scroll scales with the current distance, e.g. a distance of 4 with a 0.1 scroll
			// becomes 4.4, which the clamp then pulls back to maxDistance 4.
			distance += Input.GetAxis("Mouse ScrollWheel") * distance;
        
			// affect the desired Zoom distance if we roll the scrollwheel
			distance = Mathf.Clamp(distance, minDistance, maxDistance);
			
			//Touch screem
			
			
			// Для обоих
			if (Input.touchCount == 1)
			{
		    	if (Input.GetTouch(0).phase == TouchPhase.Moved)
		    	{
					touch = Input.GetTouch(0);
					
					// With xSpeed 40, the 0.02 factor turns a 10-pixel drag into 8 degrees of yaw.
					x += touch.deltaPosition.x * xSpeed * 0.02f;
            		y -= touch.deltaPosition.y * ySpeed * 0.02f;
				}
			}
			
			if (Input.touchCount > 1 )
			{
				// A new pinch starts from the spacing where its fingers touch down.
				if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
				{
					lastDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				}
				if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
				{
					Touch touchZero = Input.GetTouch(0);
					Touch touchOne = Input.GetTouch(1);
					
					//TouchPinch
      				curDist = Vector2.Distance(touchZero.position, touchOne.position);
	
      				// Pinch direction comes from finger spacing versus the last frame.
      				if(curDist > lastDist)
					{
						// Spreading the fingers zooms out and pinching zooms in; because this runs
						// after this frame's clamp, the distance range is enforced at the start of
						// the next Update.
						distance += (Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed / 10);
					}
		    		else
					{
						distance -= (Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed / 10);
					}
					
					lastDist = curDist;
				}
			}
			

				if(WorkOnPC)
				{
		    		if (Input.GetMouseButton(0))
					{
		        		x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		    		}
				}
		  		y = ClampAngle(y, yMinLimit, yMaxLimit);

	   			Quaternion rotation = Quaternion.Euler(y, x, 0);
	        	Vector3 polojenie = new Vector3(0.0f, 0.0f, -distance);
	        	Vector3 position = rotation * polojenie + target.position;

	        	// With cameraSpeed 1 and a 0.016 frame, about 1.6 percent of the gap closes per
	        	// frame.
	        	transform.position = Vector3.Lerp(transform.position, position, cameraSpeed * Time.deltaTime);
			    transform.rotation = rotation;
		
    	}
	}
	
	

    /// <summary>
    /// Wraps the angle by at most one turn, then clamps it, e.g. -370 becomes -10 and is then
    /// raised to the minimum.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
