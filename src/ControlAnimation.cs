/*
 * Plays the tk2d sprite animator from frame 0, and when isDestroy is set, destroys the object once
 * its current clip stops playing.
 */
using UnityEngine;


public class ControlAnimation : MonoBehaviour {

    tk2dSpriteAnimator anim;
	public bool isDestroy = false;
    // Use this for initialization
	void Start () {
		anim = 	gameObject.GetComponent<tk2dSpriteAnimator>();
		anim.PlayFromFrame(0);
	}

    // Update is called once per frame
    void Update() {
        if(isDestroy){
            if(!anim.IsPlaying(anim.CurrentClip)){
             
                Destroy(gameObject);
        }}
    }
}
