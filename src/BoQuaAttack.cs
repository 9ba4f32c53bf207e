using UnityEngine;

public class BoQuaAttack : MonoBehaviour {

	public GameObject attack1;
	public GameObject attack2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
