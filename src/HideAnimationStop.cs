/*
 * Keeps its own renderer hidden except while a tk2d animation plays. playAnimationSet moves the
 * animator under this object's parent, places it at a random spot near the player and above the
 * camera, plays the clip named by idStr, and hides the renderer again once that clip stops.
 */
using UnityEngine;
using System.Collections;

public class HideAnimationStop : MonoBehaviour {

	public tk2dSpriteAnimator newAnimator;
	public string idStr = "Set1";
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playAnimationSet(){
		StartCoroutine(CallAnim());
	}

	IEnumerator CallAnim(){
		if(newAnimator != null){
			newAnimator.transform.parent = this.transform.parent;
			// X falls from 0.5 left to 6 right of the player, Y is 4 above the camera plus or
			// minus 0.7, and Z keeps this object's depth.
			newAnimator.transform.position = new Vector3(ControlCreate.player.transform.position.x + Random.Range(-0.5f,6f)
			                                             , CreateMapDuoiDat.Instance.camera.transform.position.y + 4 + Random.Range(-0.7f,0.7f)
			                                             , this.transform.position.z);
			gameObject.GetComponent<Renderer>().enabled = true;
			newAnimator.Play(idStr);
			// Polls once per frame; with no animator assigned, nothing plays and the renderer
			// stays hidden.
			while (newAnimator.IsPlaying(idStr))
			{
				yield return null;
			}

			gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
}
