/*
 * Destroys its whole object timeTuHuy seconds after Start, one second by default.
 */
using UnityEngine;
using System.Collections;

public class AuToDestroy : MonoBehaviour {

	public float timeTuHuy =1;
	// Use this for initialization
	void Start () {
		StartCoroutine(tuHuy());
	}

	IEnumerator tuHuy(){
		yield return new WaitForSeconds(timeTuHuy);
		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
}
