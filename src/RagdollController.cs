using UnityEngine;

/*  This script must be plased at the Ragdoll hierarchy top level (Hips in this demo)
 */ 

public class RagdollController : MonoBehaviour
{

  private RealisticMotorcycleController bikeScript;

  public GameObject vehicle;
  public bool death;

  private Rigidbody[] joints;
  private BoxCollider[] boxColliders;
  private SphereCollider[] sphereColliders;
  private CapsuleCollider[] capsuleColliders;

  /// <summary>
  /// The ragdoll starts frozen, kinematic and without colliders, so it rides with the bike and does
  /// not hit it.
  /// </summary>
  void Start ()
  {
    joints = GetComponentsInChildren<Rigidbody> ();
    boxColliders = GetComponentsInChildren<BoxCollider> ();
    sphereColliders = GetComponentsInChildren<SphereCollider> ();
    capsuleColliders = GetComponentsInChildren<CapsuleCollider> ();

    bikeScript = vehicle.GetComponent<RealisticMotorcycleController> ();

    //Disable all the physics settings 
    foreach(Rigidbody joint in joints)
    {
      joint.isKinematic = true;
      // This keeps limbs from spinning fast once physics takes over.
      joint.maxAngularVelocity = 1;
      joint.angularDrag = 0.1f;
      joint.drag = 0.1f;
    }
    foreach(BoxCollider joint in boxColliders)
    {
      joint.enabled = false;
    }
    foreach (SphereCollider joint in sphereColliders)
    {
      joint.enabled = false;
    }
    foreach (CapsuleCollider joint in capsuleColliders)
    {
      joint.enabled = false;
    }
  }

  void Update()
  {
    //check if the player fall off or hit a barrier and the camera will track it
    if(!bikeScript.canControl || death)
    {
      // Detaching stops the body from following the bike. This runs every frame while control is
      // off, and the null check means it detaches once.
      if (transform.parent != null) {
        transform.parent = null;
      }

      // Physics and colliders are turned on only after detaching, so the body falls on its own.
      foreach (Rigidbody joint in joints) {
        joint.isKinematic = false;
      }
      foreach (BoxCollider joint in boxColliders) {
        joint.enabled = true;
      }
      foreach (SphereCollider joint in sphereColliders) {
        joint.enabled = true;
      }
      foreach (CapsuleCollider joint in capsuleColliders) {
        joint.enabled = true;
      }
    }
  }

}
