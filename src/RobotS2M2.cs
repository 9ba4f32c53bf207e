/*
 * Maps the states of a ControlRobot on the same GameObject onto Spine skeleton animations. Start
 * caches the SkeletonAnimation and the controller and marks the controller's setupSke flag. Every
 * public ske method sets one animation on track 0 and reports the returned track entry through
 * setTrackSke. Update checks each frame whether the state's string form still equals the animation
 * expected for the HIT, BLOCK, ATTACK1 or ATTACK2 state; when it does not, robotIdle is called,
 * and for either attack state the matching attack object is hidden.
 */
using UnityEngine;
public class RobotS2M2 : MonoBehaviour {
	SkeletonAnimation skeletonAnimation;
	public GameObject objectAttack1;
	public GameObject objectAttack2;
	public GameObject componentDie;
	ControlRobot controlSke;
	string strHit="hit";
	string strMove="run";
	string strWalk="run";
	string strIdle="stand";
	/// <summary>
	/// Empty names are checked in each ske method, which then sets no animation; here that applies
	/// to jump, die and block.
	/// </summary>
	string strJump=string.Empty;
	string strAttack1="attack";
	string strAttack2="attack";
	string strDie=string.Empty;
	string strBlock=string.Empty;
	string strEmpty="<none>";
	void Start () {
		skeletonAnimation=GetComponent<SkeletonAnimation>();
		controlSke=GetComponent<ControlRobot>();
		// This throws if no ControlRobot sits on this GameObject, since GetComponent then returns
		// null.
		controlSke.setupSke=true;
	}
	void Update () {
		updateTrangThaiSke();
	}
	void updateTrangThaiSke(){
		// Until Start has assigned both fields, this guard skips the whole check.
		if(skeletonAnimation!=null && controlSke!=null){
			if(controlSke.type_state==ControlRobot.TYPE_STATE_ROBOT.HIT &&
			   !skeletonAnimation.state.ToString().Equals(strHit))
				controlSke.robotIdle();
			if(controlSke.type_state==ControlRobot.TYPE_STATE_ROBOT.BLOCK &&
			   !skeletonAnimation.state.ToString().Equals(strBlock))
				controlSke.robotIdle();
			if(controlSke.type_state==ControlRobot.TYPE_STATE_ROBOT.ATTACK1 &&
			   !skeletonAnimation.state.ToString().Equals(strAttack1)){
				// The idle call is paired with hiding objectAttack1 so the weapon goes away with
				// the attack.
				controlSke.robotIdle();
				if(objectAttack1!=null)
					objectAttack1.SetActive(false);
			}
			if(controlSke.type_state==ControlRobot.TYPE_STATE_ROBOT.ATTACK2 &&
			   !skeletonAnimation.state.ToString().Equals(strAttack2)){
				controlSke.robotIdle();
				if(objectAttack2!=null)
					objectAttack2.SetActive(false);
			}
		}
	}
	public void skeHit(){
		if(!strHit.Equals(string.Empty))
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0,strHit,false));
		// Called after the non-looping hit animation is set; halts this component's coroutines,
		// then deactivates whichever attack objects are active.
		StopAllCoroutines();
		if(objectAttack1!=null && objectAttack1.activeSelf)
			objectAttack1.SetActive(false);
		if(objectAttack2!=null && objectAttack2.activeSelf)
			objectAttack2.SetActive(false);
	}
	public void skeMove(){
		if(!strMove.Equals(string.Empty))
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0,strMove,true));
	}
	public void skeJump(){
		if(!strJump.Equals(string.Empty))
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0,strJump,false));
	}
	public void skeDie(){
		StopAllCoroutines();
		SoundManager.Instance.enemyDie();
		if(!strDie.Equals(string.Empty))
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0,strDie,false));
		if(componentDie!=null){
			// The clone copies the robot's position and parent and is activated before the robot
			// itself is deactivated; without componentDie nothing is spawned and the robot stays
			// active.
			GameObject objDie=Instantiate(componentDie);
			objDie.transform.position=transform.position;
			objDie.SetActive(true);
			objDie.transform.parent=transform.parent;
			gameObject.SetActive(false);
		}
	}
	public void skeAttack1(){
		if(objectAttack1!=null){
			InfoWeapon infoWeapon=objectAttack1.GetComponent<InfoWeapon>();
			infoWeapon.indexDam=controlSke.damAttack1;
			// For BAN_XA the object is activated, linked back through skeMain and told to
			// AttackWeapon. For VU_KHI it is only activated. Other types keep their active state
			// but still get the damage value.
			if(infoWeapon.type_weapon==InfoWeapon.TYPE_WEAPON.BAN_XA){
				objectAttack1.SetActive(true);
				infoWeapon.skeMain=gameObject;
				infoWeapon.AttackWeapon();
			}else if(infoWeapon.type_weapon==InfoWeapon.TYPE_WEAPON.VU_KHI){
				objectAttack1.SetActive(true);
			}
		}
		if(!strAttack1.Equals(string.Empty))
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0,strAttack1,false));
	}
	public void skeAttack2(){
		if(objectAttack2!=null){
			// Activation here does not depend on the InfoWeapon type, unlike skeAttack1; damage
			// comes from damAttack2.
			objectAttack2.SetActive(true);
			InfoWeapon infoWeapon=objectAttack2.GetComponent<InfoWeapon>();
			infoWeapon.indexDam=controlSke.damAttack2;
		}
		if(!strAttack2.Equals(string.Empty))
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0,strAttack2,false));
	}
	public void skeBlock(){
		if(!strBlock.Equals(string.Empty))
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0,strBlock,false));
	}
	public void skeIdle(){
		if(!strIdle.Equals(string.Empty))
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0,strIdle,true));
	}
	public void skeFlip(){
		// Inverted mapping: checkFlip false mirrors the skeleton, and checkFlip true does not.
		if(skeletonAnimation!=null)
			skeletonAnimation.skeleton.flipX=!controlSke.checkFlip;
	}
}
