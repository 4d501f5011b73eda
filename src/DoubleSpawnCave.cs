/*
 * Asks GenerationLocation to move a map section forward when this trigger meets an object tagged
 * seredina.
 */
using UnityEngine;

public class DoubleSpawnCave : MonoBehaviour {

   

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "seredina")
        {
            // Retagging first makes each marker fire only once, even though both the enter and
            // stay handlers check it.
            col.gameObject.tag = "Untagged";
            GenerationLocation.Instanse.ReplacePartOfMap();
        }
    }
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "seredina")
        {
            col.gameObject.tag = "Untagged";
            GenerationLocation.Instanse.ReplacePartOfMap();
        }
    }
}
