/*
 * Turns keyboard keys into player actions: J jumps, K attacks, and pressing both close together
 * blocks instead. isJump and isAttack latch on key down and clear on key up, so holding a key
 * never repeats the action. isBlock tells the key-up handlers to end the block through
 * boActionBlock. Two hint sprites pulse in alpha and are removed after five seconds.
 */
using UnityEngine;
using System.Collections;

public class BtnA : MonoBehaviour {

	public ControlPlayer controlPlayer;

	public tk2dSprite tk2dSprA;
	public tk2dSprite tk2dSprJ;


	public bool isJump;
	public bool isAttack;

	public bool isBlock;

	bool fadingOut = false;

	// Use this for initialization
	void Start () {
		StartCoroutine (hideBtn());

	}
	/// <summary>
	/// Destroying the components removes only the sprites and not their objects; FixedUpdate then
	/// stops because the references read as null.
	/// </summary>
	IEnumerator hideBtn(){
		if( tk2dSprA != null){
			yield return new WaitForSeconds(5f);
			Destroy (tk2dSprA);
			Destroy (tk2dSprJ);
		} else{
			yield return null;
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.J)){
			ActionBtnJump();
		}
		if(Input.GetKeyDown(KeyCode.K)){
			ActionBtnAttack();
		}

		if(Input.GetKeyUp(KeyCode.J)){
			upBtnJump();
		}
		if(Input.GetKeyUp(KeyCode.K)){
			upBtnAttack();
		}
	}

	bool pDie;
	void FixedUpdate(){
		if(tk2dSprA !=null && tk2dSprJ != null){
			Color colorA = tk2dSprA.color;
			Color colorJ = tk2dSprJ.color ;
			
			// fadingOut flips at each end, so alpha swings between 0.3 and 1 at about one unit per
			// second in each direction.
			if(colorA.a >=1){
				fadingOut = true;
			}else if(colorA.a<=0.3f ){
				fadingOut = false;
			}
			
			if(fadingOut == true){				
				colorA.a -= Time.deltaTime;
				colorJ.a -= Time.deltaTime;
			}else{
				colorA.a += Time.deltaTime;
				colorJ.a += Time.deltaTime;

			}
			tk2dSprA.color = colorA;
			tk2dSprJ.color = colorJ;
		}
	}
	//Btn Jump
	private void ActionBtnJump(){
		StartCoroutine( waitBtnJump());
	}
	IEnumerator waitBtnJump(){
		if(ControlCreate.stageGame!= ControlCreate.STAGE_GAME.PAUSE ){
			if(isJump == false){
				isJump = true;
				// The 0.08 s wait lets a K press arrive first. If attack is then held, the mode is
				// not COUNT_TIME and checkActionJump is set, the press becomes a block and isJump
				// is cleared.
				yield return new WaitForSeconds(0.08f);
				if(! controlPlayer.isThangMay){
					if(isAttack == true && CreateMapDuoiDat.modelGame!= CreateMapDuoiDat.MODEL_GAME.COUNT_TIME 
					   && controlPlayer.checkActionJump ==true ){
						isBlock = true;
						isJump = false;
						controlPlayer.actionBlock();
					}else if (controlPlayer.checkBlock == false){
						controlPlayer.actionJump();
					}
				}
			}
		}
	}

	IEnumerator waitBtnAttack(){
		yield return new WaitForSeconds(0.05f);
	}


	//BtnAttack
	private void ActionBtnAttack(){
		if(ControlCreate.stageGame!= ControlCreate.STAGE_GAME.PAUSE ){
			if(isAttack == false){
				if(controlPlayer.type_state != ControlPlayer.TYPE_STATE.DIE && ! controlPlayer.isThangMay){
					// Pressing K while J is still latched blocks instead of attacking.
					if(isJump == true && CreateMapDuoiDat.modelGame!= CreateMapDuoiDat.MODEL_GAME.COUNT_TIME && controlPlayer.checkActionJump == true){
						isBlock = true;
						controlPlayer.actionBlock();
					}else{
						isAttack = true;
						controlPlayer.actionAttack();
					}
				}
			}

		}
	}

	public void upBtnJump() {
		if(controlPlayer != null){
			isJump = false;
			if(isBlock == true){
				controlPlayer.boActionBlock();
				isBlock = false;
			}
		}
	}

	public void upBtnAttack(){
		if(controlPlayer != null){
			isAttack = false;
			if(isBlock == true){
				isBlock = false;
				controlPlayer.boActionBlock();
			}
		}
	}


	public void resetBtnNow(){
	}



	
}
