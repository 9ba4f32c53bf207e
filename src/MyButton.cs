/*
 * Lifts its object 0.05 world units on touch down and lowers it by the same amount on touch up, so
 * the two calls must come in pairs.
 */
using UnityEngine;

public class MyButton : MonoBehaviour {
	public GameObject[] button;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void touchDown()
	{
        Debug.Log("touch Down he he");
		transform.position = new Vector3(transform.position.x,transform.position.y+0.05f,transform.position.z);
    }
	
	public void touchUp()
	{
        Debug.Log("touch up he he");
		transform.position = new Vector3(transform.position.x,transform.position.y-0.05f,transform.position.z);
    }
	public void click(){}

}
