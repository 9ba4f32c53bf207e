/*
 * Marks the player as touching this object while they are in physics contact. A collision with an
 * object whose MoTaVatThe type is Player sets isThangCuonTien, and ending that collision clears
 * it. ControlPlayer is taken from ControlCreate.player, not from the colliding object.
 */
using UnityEngine;

public class ThangCuon : MonoBehaviour {

	private ControlPlayer controlPlayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){
		MoTaVatThe moTa = col.gameObject.GetComponent<MoTaVatThe>();
		if(moTa != null && moTa.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Player){
			controlPlayer = ControlCreate.player.GetComponent<ControlPlayer>();
			if(controlPlayer.isThangCuonTien == false){
				controlPlayer.isThangCuonTien = true;
			}

		}
	}

	void OnCollisionExit(Collision collisionInfo){
		MoTaVatThe moTa = collisionInfo.gameObject.GetComponent<MoTaVatThe>();
		if(moTa != null && moTa.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Player){
			// Looked up here too, in case an exit arrives with no enter recorded.
			if(controlPlayer == null){
				controlPlayer = ControlCreate.player.GetComponent<ControlPlayer>();
			}

			if(controlPlayer.isThangCuonTien == true){
				controlPlayer.isThangCuonTien = false;
			}
			
		}
	}


}
