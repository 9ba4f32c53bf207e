/*
 * Drives a boss's Spine skeleton animations and attack objects from the state, HP and timers held
 * in its ControlRobot component. Start caches both components and hides the three attack objects.
 * The public ske* methods start animations and pass each resulting track entry to
 * controlSke.setTrackSke. Each frame, updateTrangThaiSke recomputes checkGian from HP and returns
 * the robot to idle once the current state's animation ends. While checkGian is true, the _2
 * animation set is used instead of the _1 set.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Boss1 : MonoBehaviour {
	private SkeletonAnimation skeletonAnimation;
	string strHit_1 = "hit_1";
	string strMove_1 = "", strWalk_1 = "";
	string strIdle_1 = "stand_1";
	string strJump_1 = "";
	string strAttack1_1 = "attack_1_1";
	string strAttack2_1 = "";
	string strAttack3_1 = "spawn_enemy";
	string strDie = "death";
	string strBlock_1 = "block_1";

	string strHit_2 = "hit_2";
	string strMove_2 = "", strWalk_2 = "";
	string strIdle_2 = "stand_2";
	string strJump_2 = "";
	string strAttack1_2 = "attack_1_2";
	string strAttack2_2 = "";
	string strAttack3_2 = "spawn_enemy2";
	string strBlock_2 = "block_2";
	/// <summary>
	/// In the DIE state, updateTrangThaiSke compares state.ToString() with this value and
	/// deactivates the boss when they match.
	/// </summary>
	string strEmpty = "<none>";

	public GameObject objectAttack1;
	public GameObject objectAttack2;
	public GameObject objectAttack3;
	public GameObject componentR1Die;
	private ControlRobot controlSke;
	public AudioClip s_jump, s_TiepDat, s_FireBullet, s_StepBullet;
	private bool checkGian, checkAtting1;
	public float rangeNhay = 2.5f;
	// Use this for initialization
	void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation> ();
		controlSke = GetComponent<ControlRobot> ();
		controlSke.setupSke = true;
		// Attack objects start hidden; the attack coroutines show them, and updateTrangThaiSke,
		// skeHit, skeBlock and skeDie hide them again.
		if (objectAttack1 != null) {
			objectAttack1.SetActive(false);
		}
		if (objectAttack2 != null) {
			objectAttack2.SetActive(false);
		}
		if (objectAttack3 != null) {
			objectAttack3.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		updateTrangThaiSke ();
		if (checkAtting1) {
			// While attack1 runs, the boss's x is clamped to camera x + 8, keeping y and z; e.g.
			// camera at 20 and boss at 30 moves the boss to 28.
			if (gameObject.transform.position.x > CreateMapDuoiDat.Instance.camera.transform.position.x + 8f) {
				gameObject.transform.position = new Vector3 (CreateMapDuoiDat.Instance.camera.transform.position.x + 8f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
	}
	void updateTrangThaiSke(){
		if (skeletonAnimation != null && controlSke != null) {
			// checkGian is true once hp is at or below tileHpGian percent of fullHp; e.g. fullHp
			// 1000 and tileHpGian 30 give 300, so hp 300 selects the _2 animations.
			checkGian = controlSke.hp <= (controlSke.fullHp * controlSke.tileHpGian) / 100;
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.HIT) {
				// The current animation is identified by comparing state.ToString() with the
				// animation names, so a hit animation that is no longer current means the hit has
				// ended.
				if (!skeletonAnimation.state.ToString ().Equals (strHit_1) && !skeletonAnimation.state.ToString ().Equals (strHit_2)) {
					controlSke.robotIdle ();
				}
			}
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.BLOCK) {
				// Block ends when countTimeBlock reaches zero or below, not when an animation
				// finishes, because the block animation loops.
				if (controlSke.countTimeBlock <= 0) {
					controlSke.robotIdle ();
				}
			}
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK1) {
				if (!skeletonAnimation.state.ToString ().Equals (strAttack1_1) && !skeletonAnimation.state.ToString ().Equals (strAttack1_2)) {
					controlSke.robotIdle ();
					if (objectAttack1 != null) {
						objectAttack1.SetActive(false);
					}
				}
			}
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK2) {
				// ATTACK2 is paired with the spawn_enemy animations and objectAttack3, because
				// skeAttack2 runs the skeAttack3 coroutine.
				if (!skeletonAnimation.state.ToString ().Equals (strAttack3_1) && !skeletonAnimation.state.ToString ().Equals (strAttack3_2)) {
					controlSke.robotIdle ();
					if(objectAttack3 != null){
						objectAttack3.SetActive(false);
					}
				}
			}
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.DIE) {
				// Deactivation waits until the non-looping death animation has finished and the
				// state reports strEmpty.
				if (skeletonAnimation.state.ToString ().Equals (strEmpty)) {
					gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Hit animations are non-looping, so updateTrangThaiSke returns to idle when they end; attack
	/// objects 1 and 2 are hidden, which cancels any visible attack, but objectAttack3 is left as
	/// is.
	/// </summary>
	public void skeHit(){
		if (!checkGian) {
			if (!strHit_1.Equals (""))
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strHit_1, false));
		} else {
			if (!strHit_2.Equals (""))
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strHit_2, false));
		}
		if (objectAttack2 != null) {
			if (objectAttack2.activeSelf)
				objectAttack2.SetActive (false);
		}
		if (objectAttack1 != null) {
			if (objectAttack1.activeSelf)
				objectAttack1.SetActive (false);
		}
	}
	public void skeMove(){
		if (!strMove_1.Equals ("")) {
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strMove_1, true));
		}
	}
	public void skeJump(){
		if (!strJump_1.Equals ("")) {
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strJump_1, false));
		}
		if (s_jump != null) {
			GetComponent<AudioSource>().clip = s_jump;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
		}
	}
	/// <summary>
	/// StopAllCoroutines keeps a pending attack coroutine from showing an attack object later.
	/// checkAtting1 is cleared by hand because the stopped attack1 never reaches its own reset.
	/// </summary>
	public void skeDie(){
		SoundManager.Instance.enemyDie ();
		StopAllCoroutines ();
		checkAtting1 = false;
		if (objectAttack1 != null) {
			if (objectAttack1.activeSelf)
				objectAttack1.SetActive (false);
		}
		if (objectAttack2 != null) {
			if (objectAttack2.activeSelf)
				objectAttack2.SetActive (false);
		}
		if (objectAttack3 != null) {
			if (objectAttack3.activeSelf)
				objectAttack3.SetActive (false);
		}
		if (!strDie.Equals ("")) {
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strDie, false));
		}
		// The death effect is placed at the boss's position and parented to the boss's parent, so
		// it stays visible after the boss deactivates itself.
		if (componentR1Die != null) {
			GameObject objDie = Instantiate (componentR1Die);
			objDie.transform.position = transform.position;
			objDie.SetActive (true);
			objDie.transform.parent = transform.parent;
		}
		ControlCreate.Instance.setupEndGameWhileBossDie ();
	}
	public void skeAttack1(){
		StartCoroutine (attack1());
	}
	/// <summary>
	/// The sequence is: loop the idle animation, jump if the enemy is close, play the step sound,
	/// play the attack animation, then after 0.75 s play the fire sound and activate the weapons.
	/// checkAtting1 stays true throughout, which keeps Update's camera clamp active.
	/// </summary>
	IEnumerator attack1(){
		checkAtting1 = true;
		if (!checkGian) {
			if (!strAttack1_1.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strIdle_1, true));
			}
		} else {
			if (!strAttack1_2.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strIdle_2, true));
			}
		}
		// The jump happens only when rangeToEnemy is at most rangeNhay (2.5 by default). The
		// collider is off for 0.3 s and the attack waits 1.3 s more, so a jump delays it by 1.6 s.
		if (controlSke.rangeToEnemy <= rangeNhay) {
			this.gameObject.GetComponent<CapsuleCollider> ().enabled = false;
			this.gameObject.GetComponent<Rigidbody>().AddForce(26000f, 30000f, 0);
			yield return new WaitForSeconds (.3f);
			this.gameObject.GetComponent<CapsuleCollider> ().enabled = true;
			yield return new WaitForSeconds (1.3f);
		}
		if (s_StepBullet != null) {
			GetComponent<AudioSource>().clip = s_StepBullet;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
		}
		// type_state becomes ATTACK1 only now; setting it earlier, while the idle animation plays,
		// would let updateTrangThaiSke call robotIdle straight away.
		controlSke.type_state = ControlRobot.TYPE_STATE_ROBOT.ATTACK1;
		if (!checkGian) {
			if (!strAttack1_1.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strAttack1_1, false));
			}
		} else {
			if (!strAttack1_2.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strAttack1_2, false));
			}
		}
		yield return new WaitForSeconds (.75f);
		if (s_FireBullet != null) {
			GetComponent<AudioSource>().clip = s_FireBullet;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
		}
		if (objectAttack1 != null) {
			objectAttack1.SetActive(true);
			// Each child must carry InfoWeapon. BAN_XA children get skeMain and fire at once; the
			// first other child ends the loop, leaving the object active, and any children after
			// it are not given damage values.
			if(objectAttack1.transform.childCount > 0)
				foreach(Transform child in objectAttack1.transform){
					InfoWeapon infoWeapon = child.GetComponent<InfoWeapon>();
					infoWeapon.lvParen = 1;
					infoWeapon.indexDam = controlSke.damAttack1;
					if(infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA){
						infoWeapon.skeMain = gameObject;
						infoWeapon.AttackWeapon();
					}else{
						objectAttack1.SetActive(true);
						break;
					}
				}
		}
		checkAtting1 = false;
	}
	public void skeAttack2(){
		StartCoroutine (skeAttack3 ());
	}
	/// <summary>
	/// After 0.75 s, objectAttack3 is shown and thaEnemy receives points offset from its position;
	/// e.g. an object at (10, 2) gives (11, 2) and (13, 2.4), plus 0.5.
	/// </summary>
	IEnumerator skeAttack3(){
		if (!checkGian) {
			if (!strAttack3_1.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strAttack3_1, false));
			}
		} else {
			if (!strAttack3_2.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strAttack3_2, false));
			}
		}
		controlSke.type_state = ControlRobot.TYPE_STATE_ROBOT.ATTACK2;
		yield return new WaitForSeconds (.75f);
		if(objectAttack3 != null){
			objectAttack3.SetActive(true);
			InfoWeapon infoWeapon = objectAttack3.GetComponent<InfoWeapon>();
			infoWeapon.thaEnemy(objectAttack3.transform.position.x + 1f, objectAttack3.transform.position.y, 
			               objectAttack3.transform.position.x + 3f, objectAttack3.transform.position.y + 0.4f, .5f);
		}
	}
	/// <summary>
	/// The block animation loops; updateTrangThaiSke ends the block through countTimeBlock.
	/// </summary>
	public void skeBlock(){
		if (!checkGian) {
			if (!strBlock_1.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strBlock_1, true));
			}
		} else {
			if (!strBlock_2.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strBlock_2, true));
			}
		}
		if (objectAttack2 != null) {
			if (objectAttack2.activeSelf)
				objectAttack2.SetActive (false);
		}
		if (objectAttack1 != null) {
			if (objectAttack1.activeSelf)
				objectAttack1.SetActive (false);
		}
	}
	public void skeIdle(){
		if (!checkGian) {
			if (!strIdle_1.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strIdle_1, true));
			}
		} else {
			if (!strIdle_2.Equals ("")) {
				controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strIdle_2, true));
			}
		}
	}
	/// <summary>
	/// flipX is set to the inverse of checkFlip; whenever that makes flipX true, nhayNguocLai
	/// pushes the body.
	/// </summary>
	public void skeFlip(){
		if (skeletonAnimation != null) {
			skeletonAnimation.skeleton.flipX = !controlSke.checkFlip;
			if (skeletonAnimation.skeleton.flipX) {
				StartCoroutine (nhayNguocLai ());
			}
		}
	}
	/// <summary>
	/// Uses a larger force than the attack jump, with the collider disabled for 0.3 s.
	/// </summary>
	IEnumerator nhayNguocLai(){
		this.gameObject.GetComponent<CapsuleCollider> ().enabled = false;
		this.gameObject.GetComponent<Rigidbody>().AddForce(34000f, 40000f, 0);
		yield return new WaitForSeconds (.3f);
		this.gameObject.GetComponent<CapsuleCollider> ().enabled = true;
	}
}
