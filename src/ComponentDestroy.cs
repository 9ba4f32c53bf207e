using UnityEngine;

public class ComponentDestroy : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		if(gameObject.transform.childCount == 0){
			Destroy (gameObject);
		}
	}
}
