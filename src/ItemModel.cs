/*
 * Flings a picked-up item toward a spot near ControlUi and then credits it. setupMove pushes the
 * item, waits 1 s and removes its BoxCollider. It then shrinks the item to 0.3 and tweens it to
 * ControlUi plus (1, 3.5) over 0.3 s. iTween's onComplete calls moveCompl, which passes indexItem
 * to ControlCreate.Instance.setCountItem and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ItemModel : MonoBehaviour {

	float endX=1;
	float endY=3.5f;
	public int indexItem=1;
	// Use this for initialization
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
		// Zeroing velocity first makes the (700, 350, 0) push independent of any earlier motion.
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		GetComponent<Rigidbody>().AddForce(700,350,0);
		yield return new WaitForSeconds(1);
		Destroy(gameObject.GetComponent<BoxCollider>());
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
		ControlCreate.Instance.setCountItem(indexItem);
		Destroy(gameObject);
	}
}
