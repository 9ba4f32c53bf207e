/*
 * Removes this object's own Rigidbody when it hits an object that carries LandTideScript, has no
 * Rigidbody, and has checkDestroyRigidbody false.
 */
using UnityEngine;

public class CheckDestroyRigicbody : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
	
	}

    void OnCollisionEnter(Collision col){
        LandTideScript landTideScrip  = col.gameObject.GetComponent<LandTideScript>();
        if(landTideScrip != null){
          if(col.rigidbody == null && landTideScrip.checkDestroyRigidbody == false){
              Destroy(gameObject.GetComponent<Rigidbody>());
          }
        }
    }
}
