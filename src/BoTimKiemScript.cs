/*
 * Gives a robot its target through this object's trigger. A collider whose MoTaVatThe type is
 * Player becomes the ControlRobot's enemyTarget when it enters, is set again while it stays if the
 * target was cleared, and is cleared when it leaves. Start caches ControlRobot from objectRobot,
 * so objectRobot must be assigned before play.
 */
using UnityEngine;

public class BoTimKiemScript : MonoBehaviour {

	private ControlRobot controllRobot;
	public GameObject objectRobot;
	
	// Use this for initialization
	void Start () {

		controllRobot = objectRobot.GetComponent<ControlRobot>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		MoTaVatThe vatThe = col.gameObject.GetComponent<MoTaVatThe>();
		if(controllRobot != null && vatThe != null && vatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Player){
			controllRobot.enemyTarget = col.gameObject;
		}
	}

	void OnTriggerStay(Collider col){
		MoTaVatThe vatThe = col.gameObject.GetComponent<MoTaVatThe>();
		if(controllRobot != null && controllRobot.enemyTarget == null && vatThe != null && vatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Player){
			controllRobot.enemyTarget = col.gameObject;
		}
	}

	void OnTriggerExit( Collider collisionInfo  ){
		MoTaVatThe vatThe = collisionInfo.gameObject.GetComponent<MoTaVatThe>();
		if(vatThe != null && vatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Player){
			controllRobot.enemyTarget = null;
		}
	}


}
