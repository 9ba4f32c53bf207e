using UnityEngine;

public class HealthScript : MonoBehaviour {

	public int hp = 2;
	public bool isEnemy = true;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter(Collider collider){
	}
}
