/*
 * Pressing Q swaps the robot for its parts object, placing the parts at the robot's position, then
 * hiding the robot and showing the parts.
 */
using UnityEngine;

public class ControlExplosion : MonoBehaviour {
	public GameObject componentRobot;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("q"))
		{
			actionExplosion();
		}
	}
	public void actionExplosion()
	{
		componentRobot.transform.position=new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
		this.gameObject.SetActive(false);
		componentRobot.SetActive(true);
	}
}
