/*
 * Animates a collected coin toward a spot near the ControlUi object and then credits it.
 * setMoveEnd starts a coroutine with two iTween stages. The last stage's onComplete deactivates
 * the coin rather than destroying it, and passes indexCoin to ControlCreate.Instance.addCoint.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {
	
	public float xPotion;
	public float yPotion;
	float endX=1.6f;
	float endY=4;
	public int indexCoin=1;//x con
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void setMoveEnd()
	{
		StartCoroutine(setupMove());
	}
	IEnumerator setupMove()
	{
		// The first hop is relative to xPotion/yPotion, not to the current position: with xPotion
		// 3 and yPotion 1 the coin goes to (5, 2) and keeps its own z.
		Vector3 v3New = new Vector3(xPotion+2,yPotion+1,transform.position.z);	
		iTween.MoveTo(gameObject,iTween.Hash("position",v3New,
		                                 "time",0.5f,
		                                 "easetype",iTween.EaseType.linear));
		
		
		// Waiting 0.6 s, longer than the 0.5 s move, lets the first tween finish before the second
		// MoveTo starts.
		yield return new WaitForSeconds(0.6f);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0.3f,0.3f,transform.localScale.z),
		                                 "time",0.3f,
		                                 "easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("position",
		                                     new Vector3(ControlUi.Instance.transform.position.x+endX,
		                                                 ControlUi.Instance.transform.position.y+endY,
		                                                 transform.position.z),
		                                 "time",0.3f,
		                                 "easetype",iTween.EaseType.linear,
		                                 "onComplete","moveCompl"
		                                 ));
	}
	void moveCompl()
	{
		gameObject.SetActive(false);
		ControlCreate.Instance.addCoint(indexCoin);
	}
	
}
