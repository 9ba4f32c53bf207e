using UnityEngine;

public class TuDestroy : MonoBehaviour {

	public float timeDestroy = 2;
	private float countTimeDestroy = 2;

	// Use this for initialization
	void Start () {
		countTimeDestroy = timeDestroy;
	}
	
	// Update is called once per frame
	void Update () {
		if(countTimeDestroy > 0){
			countTimeDestroy -= Time.deltaTime;
		}else{
			Destroy(gameObject);
		}
	}
}
