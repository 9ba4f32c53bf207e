/*
 * Drives a Spine skeleton drawn with the bongM material. Start assigns that material. setMoBong
 * sets the skeleton's alpha, waits a frame, stops the SkeletonAnimation from updating, reapplies
 * the material and deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class BongPlayerControll : MonoBehaviour {
	public SkeletonAnimation skeAnimation;
	public Material bongM;
	// Use this for initialization
	void Start () {
		skeAnimation.GetComponent<Renderer>().material = bongM;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setMoBong(float doMo){
		StartCoroutine(chuyenAlpha(doMo));
	}
	IEnumerator chuyenAlpha(float doMo){
		skeAnimation.skeleton.a = doMo;
		// WaitForSeconds(0) still yields, so the alpha change gets a frame to take effect before
		// the animation is switched off.
		yield return new WaitForSeconds(0);
		skeAnimation.gameObject.GetComponent<SkeletonAnimation>().enabled = false;
		skeAnimation.GetComponent<Renderer>().material = bongM;
		this.gameObject.SetActive(false);
	}

	public void tuHuy(){
		StartCoroutine(tuHuyBong());
	}


	IEnumerator tuHuyBong(){
		yield return new WaitForSeconds(0.2f);

	}
}
