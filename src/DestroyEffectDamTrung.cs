/*
 * Destroys its whole object 0.15 seconds after Start, so the effect lives only briefly.
 */
using UnityEngine;
using System.Collections;

public class DestroyEffectDamTrung : MonoBehaviour {

	public tk2dSpriteAnimator newAnimator;

	// Use this for initialization
	void Start () {
		StartCoroutine(destroyMe());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator destroyMe(){
		yield return new WaitForSeconds(0.15f);
		Destroy(this.gameObject);
	}


}
