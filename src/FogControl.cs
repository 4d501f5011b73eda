/*
 * Keeps this object 200 units ahead of the player on z, with x and y held at 0.
 */
using UnityEngine;


public class FogControl : MonoBehaviour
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
        curPos.z = player.position.z + 200f;
        _tform.position = curPos;
    }



}
