/*
 * Flashes a sliced sprite like lightning. setupChop restarts the chop coroutine, which shows the
 * renderer, steps the sprite's alpha through a fixed sequence every 0.07 s, then hides the
 * renderer again. The renderer starts hidden in Start. Seventeen waits make one flash last about
 * 1.19 s.
 */
using UnityEngine;
using System.Collections;

public class SamChop : MonoBehaviour {

	/// <summary>
	/// Seconds between alpha steps; changing it scales the whole flash.
	/// </summary>
	private float delayTime = 0.07f;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setupChop(){
		// Stopping by name first means a repeated call restarts the sequence from the top instead
		// of running two copies at once. StopCoroutine with a string only stops coroutines that
		// were started with a string, so both calls use the name.
		StopCoroutine("chop");
		StartCoroutine("chop");
	}
	
	IEnumerator chop(){
		gameObject.GetComponent<Renderer>().enabled = true;
		
        // Alpha runs 0.8, 0, 0, 0.3, 0.8, 0.4, 0, 0.4, 0.8, then fades 0.7, 0.5, 0.45, 0.4, 0.35,
        // 0.3, 0.2, 0.1 before hiding.
        Color color = GetComponent<tk2dSlicedSprite>().color;
        color.a = 0.8f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        // Color is read again from the sprite here and at the 0.4 step, while the other steps
        // reuse the local copy; only the alpha is changed either way.
        color = GetComponent<tk2dSlicedSprite>().color;
        color.a = 0f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.3f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.8f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color = GetComponent<tk2dSlicedSprite>().color;
        color.a = 0.4f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.4f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.8f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.7f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.5f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.45f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.4f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.35f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.3f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.2f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        color.a = 0.1f;
        GetComponent<tk2dSlicedSprite>().color = color;
        yield return new WaitForSeconds(delayTime);
        
        // Alpha stays at 0.1 after hiding; the next run sets 0.8 in the same frame it turns the
        // renderer back on.
        gameObject.GetComponent<Renderer>().enabled = false;
	}
}
