/*
 * Keeps this trigger 8 units behind the player on z, at the player's x, and removes traffic cars
 * and money that fall behind.
 */
using UnityEngine;


public class Destroyer : MonoBehaviour
{

    public Transform player;
    private Transform _tform;
    
    private Vector3  curPos;

    
    void Start()
    {
        _tform = transform;
        curPos = Vector3.zero;
    }

    
    void Update()
    {
        curPos.z = player.position.z - 8f;
        curPos.x = player.position.x;

        _tform.position = curPos;
    }


    void OnTriggerEnter(Collider col){
        if(col.gameObject.tag == "enemy"){
            // Lowers SpawnEnemys' live traffic count before the car is destroyed.
            SpawnEnemys.Instance.SumTrafficCars --;
            Destroy(col.gameObject);
        }
        if(col.gameObject.tag == "money")
            Destroy(col.gameObject);
    }



}
