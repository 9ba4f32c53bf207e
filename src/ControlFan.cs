/*
 * resetQuat picks one of two obstacles with even odds. It shows either candk at local (1, 0.85,
 * -0.1) or fan at (1, 4.23, -0.1) and hides the other.
 */
using UnityEngine;

public class ControlFan : MonoBehaviour {

    public GameObject fan;
    public GameObject candk;
    // Use this for initialization
    void Start () {
	
	}


public void resetQuat(){
		int kiem = Random.Range(0,2);
        if(kiem == 0){
			fan.SetActive(false);
			candk.SetActive(true);
			int vitri = Random.Range(0,3);
			candk.transform.localPosition = new Vector3(1,0.85f,-0.1f);
		}
		else{
			fan.SetActive(true);
			candk.SetActive(false);
			int vitri1 = Random.Range(0,3);
			fan.transform.localPosition = new Vector3(1,4.23f,-0.1f);
		}       
	}
    // Update is called once per frame
    void Update () {
	
	}
}
