/*
 * Runs the player character every frame. Update fades the hit and body flashes, drops enemy
 * contacts that went inactive, and advances the jump timer. FixedUpdate ticks the power-up timers,
 * picks the horizontal input from the current state, writes the Rigidbody velocity and moves the
 * camera after the player. Outside code calls actionJump, actionAttack, actionBlock and
 * useItenInGame, which change type_state through the robotX methods; each of those sends a named
 * message to sendMessageTarget. Collision and trigger callbacks set shared flags for landing,
 * walls, enemy and boss contact, and route damage through checkHitFromSke. setupElement must run
 * before Start, because it assigns skeletonAnimation, which Start dereferences.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class ControlPlayer : MonoBehaviour
{
	private WeaponScript[] weaponScriptOs;
	/// <summary>
	/// Current action of the player. The robotX methods write it, and updateRun, the collision
	/// handlers and the attack logic branch on it.
	/// </summary>
	public enum TYPE_STATE
	{
		RUN,
		DAM_LEN,
		DAM_XUONG,
		DAM_THANG,
		BLOCK,
		HIT,
		IDEL,
		DIE
	}
	public static List<string> listNgoaiLeSpine = new List<string>();
	private SkeletonAnimation skeletonAnimation;
	/// <summary>
	/// Multiplier on speed.x for the horizontal velocity. updateRun recomputes it each physics step
	/// from type_state and the contact flags, so values written from outside last only until then.
	/// </summary>
	public float inputX;
	float inputY;

	/// <summary>
	/// While true, checkHitFromSke plays the deflect sound instead of taking damage. robotBlock and
	/// pausePlayer set it, and boActionBlock clears it.
	/// </summary>
	public bool checkBlock;

	/// <summary>
	/// True while a jump is rising. updateJumpTrongLuc counts it up to timeJumpMax, and a hit, a
	/// block or an attack cancels it.
	/// </summary>
	bool checkNhayLen;
	public bool canDie = true;

	public int hp = 10;
	public int fullHp = 10;

	bool checkRoiXuong = true;
	/// <summary>
	/// Jump permission. actionJump clears it, and it comes back on landing (ground or the top of an
	/// enemy), on taking damage, or on boActionBlock, so there is no second jump in the air.
	/// </summary>
	public bool checkActionJump = true;
	bool checkMove = true;

	public GameObject attackJump;
	public GameObject attackThang;

	public GameObject objectCheckLandT;

	/// <summary>
	/// Damage written into the attack hitboxes. damAttackThuc is the value restored when the attack
	/// boost runs out.
	/// </summary>
	public int damAttack = 1;
	public int damAttackThuc = 1;
	public int indexCombo = 1;
	
	/// <summary>
	/// Lockout lengths in seconds. While countTimeFzzeHit or countTimeFzzeAttack is above zero,
	/// actionJump and actionAttack do nothing.
	/// </summary>
	public float timeFzzeHit = 2f;
	public float timeFzzeAttack = 2f;

	float positionXCamera;
	float positionYCamera;

	/// <summary>
	/// Height of the current map. The camera's Y is capped at this minus 4.8, so on maps 1 and 2 it
	/// tops out at 6.74.
	/// </summary>
	public float maxHeightScreen = 11.54f;
	public float timeNextEffectBoddy = 2f;

	public TrackEntry trackEntrySke;
	/// <summary>
	/// Starts at 1.2 on each jump and loses 0.2 every 0.2 s while the jump rises, then resets to 1
	/// when the jump ends or is cut short.
	/// </summary>
	float heTrongLuc = 1.2f;
	float timeChangeTrongLuc = 0.2f;

	/// <summary>
	/// Number of horizontal attack stages. indexCombo cycles 1, 2, 1, ... and picks the child named
	/// attackNgang1 or attackNgang2.
	/// </summary>
	int maxCombo = 2;
	bool checkAttackNgang;

	public float speedAttack;

	public float timeDelayAttack = 0.05f;
	public float timeJumpMax = 1f;

	bool canHit = true;
	public float timeNextHit = 1.5f;
	public int maxPow;

	public ControlUi controlUI;
	public ControlBg controlBg;

	public BoxRaycasting boxRaycasting;

	/// <summary>
	/// Contacts that currently block forward motion. Keeping the objects, not only a flag, lets
	/// checkVaChamQuai and checkVaChamBoss clear only when the last contact leaves or goes
	/// inactive.
	/// </summary>
	public List<GameObject> listCollEnemy = new List<GameObject>();
	public List<GameObject> listCollBoss = new List<GameObject>();
	public Transform objectMidGame;
	float countTimeFzzeHit;
	float countTimeFzzeAttack;

	public Vector2 speed = new Vector2 (90, 90);
	public Vector2 speedThuc = new Vector2 (90, 90);

	/// <summary>
	/// Set while the player rides a lift (and by pausePlayer at game end). updateRun then holds
	/// inputX at 0.
	/// </summary>
	public bool isThangMay;

	/// <summary>
	/// Escalator flag. updateRun turns it into indexThangCuon, an offset added to inputX; with
	/// inputX 1 and speed.x 90 the velocity becomes (1 − 0.9) × 90 = 9.
	/// </summary>
	public bool isThangCuonTien;
	/// <summary>
	/// Vehicle variants. They cannot block, keep inputX between 0.8 and 1 unless stopped, and
	/// destroy the vehicle instead of dying.
	/// </summary>
	public bool isNguoiMayBanXa;
	public bool isNguoiMayDanhGan;
	public GameObject objectDiemCanBang;

	public GameObject sendMessageTarget;

	/// <summary>
	/// Method names sent to sendMessageTarget on each state change. An empty name sends nothing.
	/// </summary>
	public string SendMessageAttackDamThangMethodName = string.Empty;
	public string SendMessageAttackDamXuongMethodName = string.Empty;
	public string SendMessageAttackDamLenMethodName = string.Empty;
	public string SendMessageIdleMethodName = string.Empty;
	public string SendMessageMoveMethodName = string.Empty;
	public string SendMessageHitMethodName = string.Empty;
	public string SendMessageBlockMethodName = string.Empty;
	public string SendMessageDieMethodName = string.Empty;

	public TYPE_STATE type_state;

	public GameObject objectEffectUseItem;
	public GameObject objectEffectUseSpeed;
	public GameObject objectEffectUseAttack1;
	public GameObject objectEffectUseAttack2;
	public GameObject objectEffectUseBlock;

	/// <summary>
	/// Offset of the camera behind and below the player before clamping.
	/// </summary>
	float rangeAfterCameraPX = 1.5f;
	float rangeAfterCameraPY = 0.7f;

	public bool isEffectBoddy;
	float countTimeNextEffectBoddy;
	bool checkEffectBoddy;
	float xR;
	float countTimeTrongLuc;
	public Camera camera;
	tk2dCamera tk2dCameraO;
	public bool isBoss;
	public bool checkVaChamQuai;
	public bool checkVaChamBoss;
	float indexThangCuon;

	public GameObject componentDie;

	float countTimeActiveAttack;
	bool isTangAttack;
	string strIdItem = "blood";

	float countTimeActiveSpeed;
	bool isTangSpeed;

	float countTimeActiveBlock;
	bool isTimeBlock;

	/// <summary>
	/// Power-up lengths in seconds. The FixedUpdate timers count them down and then undo the
	/// effect.
	/// </summary>
	float timeActiveTangAttack = 10f;
	float timeActiveTangSpeed = 10f;
	float timeActiveBlockNho = 5f;
	float timeActiveBlockTo = 10f;
	float timeActiveBlockHienTai = 4f;

	/// <summary>
	/// False for 0.2 s after a jump force is applied, so contacts that happen during take-off are
	/// not counted as a landing.
	/// </summary>
	bool checkStartJump;

	/// <summary>
	/// A press queued while a horizontal attack is playing. updateCheckAttackNgang uses it to chain
	/// the next combo stage.
	/// </summary>
	bool checkDaNhanCombo;

	public bool isWatting;
	float heightJumpNow;
	float countTimeJump;
	float countTimeNextHit;

	void Start ()
	{
		// Picks the map height used for the vertical camera clamp. Any index other than 1 to 5
		// keeps the inspector value.
		if (CreateMapDuoiDat.indexMap1 == 1 || CreateMapDuoiDat.indexMap1 == 2) {
			maxHeightScreen = 11.54f;
		} else if (CreateMapDuoiDat.indexMap1 == 3) {
			maxHeightScreen = 9.51f;
		} else if (CreateMapDuoiDat.indexMap1 == 4) {
			maxHeightScreen = 14.18f;
		} else if (CreateMapDuoiDat.indexMap1 == 5) {
			maxHeightScreen = 9.38f;
		}
		// Puts the camera on the player at once, so the first frame does not start from the
		// camera's old position.
		setupBeforCamera ();
		// Keeps the base speed, so updateTangSpeed can restore it after a speed boost.
		speedThuc = new Vector2 (speed.x, speed.y);
		if (ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P1) {
			timeDelayAttack = 0f;
		} else if (ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P2) {
			timeDelayAttack = 0.06f;
		}
		skeletonAnimation.skeleton.isPlayer = true;

	}

	public void setupElement ()
	{
		// Hit effects from the hitboxes are parented under this transform, except for the vehicle
		// variants.
		objectMidGame = transform.parent;
		if (attackJump != null) {
			attackJump.SetActive (false);
		}
		if (attackThang != null) {
			// Each child of attackThang, or the first InfoWeapon below it, gets the base damage.
			// Every combo stage therefore starts equal, and indexCombo starts at 1, so the first
			// press plays stage 2.
			foreach (Transform tr in attackThang.transform) {
				InfoWeapon infoWeapon = tr.GetComponent<InfoWeapon> ();
				if (infoWeapon == null) {
					infoWeapon = tr.GetComponentInChildren<InfoWeapon> ();

				}
				infoWeapon.indexDam = damAttack;
				if (!isNguoiMayBanXa && !isNguoiMayDanhGan) {
					infoWeapon.diemEffectVaCham.midGame = objectMidGame;
				}
			}
			indexCombo = 1;
			attackThang.SetActive (false);
		}
		tk2dCameraO = camera.GetComponent<tk2dCamera> ();
		weaponScriptOs = GetComponentsInChildren<WeaponScript> ();
		skeletonAnimation = GetComponent<SkeletonAnimation> ();
		trackEntrySke = skeletonAnimation.state.GetCurrent (0);
		if (objectCheckLandT != null) {
			objectCheckLandT.SetActive (false);
		}
		boxRaycasting = gameObject.GetComponent<BoxRaycasting> ();

	}

	void updateEffectBody ()
	{
		// For timeNextEffectBoddy seconds, alpha swings between 1 and 0.3 at 3 per second, which
		// is about 0.23 s per half cycle. Then alpha is set back to 1.
		if (isEffectBoddy) {
			if (countTimeNextEffectBoddy >= timeNextEffectBoddy) {
				countTimeNextEffectBoddy = 0;
				skeletonAnimation.skeleton.a = 1;
				isEffectBoddy = false;
			} else {
				countTimeNextEffectBoddy += Time.deltaTime;
			}
			if (skeletonAnimation.skeleton != null) {
				if (skeletonAnimation.skeleton.a >= 1f) {
					checkEffectBoddy = true;
				} else
				if (skeletonAnimation.skeleton.a <= 0.3f) {
					checkEffectBoddy = false;
				}
				if (checkEffectBoddy) {
					skeletonAnimation.skeleton.a -= Time.deltaTime * 3f;
				} else {
					skeletonAnimation.skeleton.a += Time.deltaTime * 3f;
				}
			}
		}
	}

	void Update ()
	{
		updateEffectBody ();
		// When the rotation quaternion's x component is above xR (0 unless set), rotation is reset
		// to identity, which keeps the body upright.
		if (gameObject.transform.rotation.x > xR) {
			transform.rotation = Quaternion.identity;
		}
		if (countTimeFzzeHit > 0) {
			countTimeFzzeHit -= Time.deltaTime;
		}
		if (countTimeFzzeAttack > 0) {
			countTimeFzzeAttack -= Time.deltaTime;
		}
		// Goes in reverse so removing items does not skip the next index. Deactivated enemies are
		// dropped here so the contact flags can clear.
		for (int i = listCollEnemy.Count - 1; i >= 0; i--) {
			if (!listCollEnemy [i].activeSelf) {
				listCollEnemy.Remove (listCollEnemy [i]);
				if (listCollEnemy.Count == 0) {
					checkVaChamQuai = false;
				}
			}
		}
		for (int i = listCollBoss.Count - 1; i >= 0; i--) {
			if (!listCollBoss [i].activeSelf) {
				listCollBoss.Remove (listCollBoss [i]);
				if (listCollBoss.Count == 0) {
					checkVaChamBoss = false;
				}
			}
		}

		updateJumpTrongLuc ();
	}

	public bool checkLandRight;
	bool checkDayLui;

	void updateVaChamBen ()
	{
		// Clears the wall stop once the right-side ray stops hitting, or once an enemy or boss
		// contact takes over the stopping.
		if (checkLandRight) {
			if (checkVaChamQuai || checkVaChamBoss || !boxRaycasting.collisionRight) {
				checkLandRight = false;
			}
		}
	}

	void updateJumpTrongLuc ()
	{
		if (checkNhayLen) {
			// While the jump is within timeJumpMax, inputY stays 1 and the gravity factor drops by
			// 0.2 every 0.2 s. With timeJumpMax 1 that is five steps, 1.2 down to 0.2.
			if (countTimeJump < timeJumpMax) {
				countTimeJump += Time.deltaTime;
				inputY = 1f;
				if (countTimeTrongLuc < timeChangeTrongLuc) {
					countTimeTrongLuc += Time.deltaTime;
				} else {
					// Keeps the leftover time instead of zeroing it, so the steps stay 0.2 s apart
					// even when frame lengths vary.
					countTimeTrongLuc = countTimeTrongLuc - timeChangeTrongLuc;
					heTrongLuc -= timeChangeTrongLuc;
				}
			} else {
				heTrongLuc = 1f;
				countTimeTrongLuc = 0f;
				if (objectCheckLandT != null) {
					objectCheckLandT.SetActive (true);
				}
				// At the peak, switches to running unless a horizontal attack is playing,
				// re-enables the landing checker and hides the jump hitbox.
				if(type_state != TYPE_STATE.DAM_THANG)
				{
					robotMove();
				}
				if (attackJump != null) {
					
					attackJump.SetActive (false);
				}
				checkNhayLen = false;
				checkRoiXuong = true;
				countTimeJump = 0f;
				heightJumpNow = 0f;
			}
		}
	}

	bool checkLandNghiengLen;
	bool checkLandNghiengXuong;

	void updateXuongTrongLuc ()
	{
		// On an upward slope the downward input is reduced to −0.2 instead of −1.
		if (checkRoiXuong) {
			if (checkLandNghiengLen) {
				inputY = -0.2f;
			} else {
				inputY = -1f;
			}
		} else {
			if (checkNhayLen) {
				inputY = 0f;
				
			} else {
				inputY = 0f;
			}
		}
	}

	void FixedUpdate ()
	{
		// Unity returns the fixed step from Time.deltaTime inside FixedUpdate, so these timers
		// count in physics time.
		updateTangAttack ();
		updateTangSpeed ();
		updateTimeBlockItem ();
		// Wakes the body so velocity written below still reaches it while it is at rest.
		if (GetComponent<Rigidbody>().IsSleeping ()) {
			GetComponent<Rigidbody>().WakeUp ();
		}
		updateRun ();
		// Caps the fall speed. Once downward speed reaches 8 it is set to 7, and horizontal speed
		// is always rebuilt from inputX.
		if (GetComponent<Rigidbody>().velocity.y <= -8f) {
			GetComponent<Rigidbody>().velocity =
				new Vector2 ((inputX + indexThangCuon) * speed.x, -7f);

		} else {
			GetComponent<Rigidbody>().velocity =
				new Vector2 ((inputX + indexThangCuon) * speed.x, GetComponent<Rigidbody>().velocity.y);

		}
		// Publishes the horizontal speed for the background scrolling.
		ControlBg.speed = GetComponent<Rigidbody>().velocity.x;

		// In boss fights, map 4 follows X only with Y at 0. Map 5 fixes the camera at the origin
		// and keeps the player between x 0.8 and 7.2.
		if (isBoss) {
			if (CreateMapDuoiDat.indexMap1 == 4) {
				positionXCamera = transform.position.x - rangeAfterCameraPX;
				positionYCamera = 0;
			} else if (CreateMapDuoiDat.indexMap1 == 5) {
				positionXCamera = 0;
				positionYCamera = 0;
				if(transform.position.x < 0.8f){
					transform.position = new Vector3 (0.8f, transform.position.y, transform.position.z);
				}else
				if(transform.position.x > 7.2f){
					transform.position = new Vector3 (7.2f, transform.position.y, transform.position.z);
				}
			}
		} else {
			positionXCamera = transform.position.x - rangeAfterCameraPX;
			positionYCamera = transform.position.y - rangeAfterCameraPY;
		}

		// Clamps the camera to the level. For example, the player at (1.0, 9.0) on a map with
		// height 11.54 gives (−0.5, 8.3), which becomes (0, 6.74).
		if (positionXCamera < 0f) {
			positionXCamera = 0f;
		}
		if (positionYCamera < 0f) {
			positionYCamera = 0f;
		}
		if (positionYCamera > maxHeightScreen - 4.8f) {
			positionYCamera = maxHeightScreen - 4.8f;
		}
		updateCheckAttackNgang ();
		updateHit ();
		updateHitAnim ();
		updateVaChamBen();


		camera.gameObject.transform.position = new Vector3 (positionXCamera, positionYCamera, camera.gameObject.transform.position.z);
		updateCheckVaChamBoss();
	}
	/// <summary>
	/// Same follow and clamp as the non-boss branch of FixedUpdate, applied once to snap the camera
	/// into place.
	/// </summary>
	public void setupBeforCamera(){
		positionXCamera = transform.position.x - rangeAfterCameraPX;
		positionYCamera = transform.position.y - rangeAfterCameraPY;

		if (positionXCamera < 0f) {
			positionXCamera = 0f;
		}
		if (positionYCamera < 0f) {
			positionYCamera = 0f;
		}
		if (positionYCamera > maxHeightScreen - 4.8f) {
			positionYCamera = maxHeightScreen - 4.8f;
		}
		camera.gameObject.transform.position = new Vector3 (positionXCamera, positionYCamera, camera.gameObject.transform.position.z);
	}
	void UpdateRoiXuong ()
	{
		if (checkRoiXuong) {
			inputY = -1f;
		} else {
			if (checkNhayLen) {
				inputY = 0;
				
			} else {
				inputY = 0;
			}
		}
	}



	/// <summary>
	/// For attacks, the new track plays at speedAttack. Either way it becomes the tracked entry.
	/// </summary>
	public void setTrackSke (TrackEntry trackEntryNew, bool attack)
	{
		if (attack) {
			trackEntryNew.timeScale = speedAttack;
			trackEntrySke = trackEntryNew;
		} else {
			trackEntrySke = trackEntryNew;
		}
	}

	public void setTrackSke (TrackEntry trackEntryNew)
	{
		trackEntrySke = trackEntryNew;
	}


	bool fadingOut;

	float timeDayLui=1f;

	public void actionJump ()
	{
		// Needs no jump in progress, jump permission, and no hit lockout. A horizontal attack in
		// progress is cancelled before the jump.
		if (!checkNhayLen && checkActionJump && countTimeFzzeHit <= 0) {
			heTrongLuc = 1.2f;
			countTimeTrongLuc = 0f;
			checkActionJump = false;
			checkNhayLen = true;
			checkRoiXuong = false;
			if (type_state == TYPE_STATE.DAM_THANG) {
				checkAttackNgang = false;
				attackThang.SetActive (false);
			}
			robotAttackJump ();
			if (objectCheckLandT != null) {
				objectCheckLandT.SetActive (false);
			}
			if (attackJump != null) {
				// Only melee jump weapons show their hitbox. Ranged ones stay hidden.
				if (attackJump.GetComponent<InfoWeapon> ().type_weapon != InfoWeapon.TYPE_WEAPON.BAN_XA) {
					if (attackJump.GetComponent<InfoWeapon> ().type_weapon == InfoWeapon.TYPE_WEAPON.DANH_GAN) {
						attackJump.SetActive (true);
					}
				}
			}
			StartCoroutine (addForceJump ());
		}
	}

	void updateRun ()
	{
		// The first matching case wins: lift, hit (knock-back at −0.5), block, horizontal attack,
		// wall, boss, enemy, then plain running.
		if (isThangMay) {
			inputX = 0f;
		} else if (type_state == TYPE_STATE.HIT) {
			inputX = -0.5f;
		} else if (type_state == TYPE_STATE.BLOCK) {
			inputX = 0f;
		} else if (type_state == TYPE_STATE.DAM_THANG) {
			// The horizontal attack lunges forward, speeding up by 2 per second to a cap of 1.6,
			// and stops dead against a wall or an enemy.
			if (!checkLandRight && !checkVaChamBoss && !checkVaChamQuai) {

				if (inputX < 1.6f) {
					inputX += Time.deltaTime * 2;
				} else {
					inputX = 1.6f;
				}
			} else {
				inputX = 0f;
			}
		}
		else if (checkLandRight) {
			if (inputX > 0f) {
				inputX = 0f;
			}
		}
		else if (checkVaChamBoss) {
			// Against a boss, the player keeps a slight push of 0.1 instead of stopping.
			inputX = 0.1f;
		} else if (checkVaChamQuai) {
			// Against an ordinary enemy, forward input drains by 1 per second down to 0.
			if (inputX > 0f) {
				inputX -= Time.deltaTime;				
			} else {
				inputX = 0f;	
			}
		} else
		if (inputX < 1f) {
			inputX += Time.deltaTime;
		} else if (inputX > 1f) {
			inputX -= Time.deltaTime * 3;
			if (inputX < 1f) {
				inputX = 1f;
			}
		} else {
			inputX = 1f;
		}
		// For vehicles, any nonzero value is clamped to 0.8–1, so the hit knock-back of −0.5
		// becomes 0.8 forward.
		if (isNguoiMayBanXa || isNguoiMayDanhGan) {
			if (inputX == 0) {
				inputX = 0;
			} else if (inputX > 1f) {
				inputX = 1f;
			} else if (inputX < 0.8f) {
				inputX = 0.8f;
			}
		}
		if (isThangCuonTien) {
			if (isNguoiMayBanXa || isNguoiMayDanhGan) {
				indexThangCuon = -1.5f;
			} else {
				indexThangCuon = -0.9f;
			}
		} else {
			indexThangCuon = 0f;
		}
	}


	IEnumerator addForceJump ()
	{
		// Velocity is zeroed first, so the jump height does not depend on any fall already in
		// progress.
		gameObject.GetComponent<CapsuleCollider>().enabled = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		SoundManager.Instance.playerJump ();
		GetComponent<Rigidbody>().AddForce (0f, 15000f, 0f);
		gameObject.GetComponent<CapsuleCollider>().enabled = true;
		// Landing detection in OnCollisionEnter ignores contacts until this turns true 0.2 s
		// later.
		checkStartJump = false;
		yield return new WaitForSeconds (0.2f);
		checkStartJump = true;
	}

	public void actionAttack ()
	{
		StopCoroutine ("actionAttackThat");
		StartCoroutine (actionAttackThat ());
	}

	IEnumerator actionAttackThat ()
	{
		// Does nothing while dead or during either lockout. Each successful press starts the
		// attack lockout of timeFzzeAttack.
		if (type_state != TYPE_STATE.DIE && countTimeFzzeHit <= 0 && countTimeFzzeAttack <= 0) {
				
			if (type_state != TYPE_STATE.DAM_THANG) {
				// An attack during a jump ends the rise at once and hands control back to falling.
				if (type_state == TYPE_STATE.DAM_LEN) {
					if (attackJump != null) {
						attackJump.SetActive (false);
					}
					checkNhayLen = false;
					checkRoiXuong = true;
					countTimeJump = 0f;
					heightJumpNow = 0f;
					if (objectCheckLandT != null) {
						objectCheckLandT.SetActive (true);
					}
				}
				checkAttackNgang = true;

				// Advances the combo before choosing the hitbox. With maxCombo 2, indexCombo goes
				// 1 → 2 → 1.
				indexCombo++;
				if (indexCombo > maxCombo) {
					indexCombo = 1;
				}
				SoundManager.Instance.attackPlayer();
				robotAttackThang ();
				if (attackThang != null) {
					
					if (indexCombo == 1) {
						
						// Turns on the child named attackNgang1 and turns off the others, waiting
						// timeDelayAttack before each change. Ranged children fire through
						// InfoWeapon, depending on the vehicle, instead of being switched on.
						foreach (Transform tr in attackThang.transform) {
							if (tr.gameObject.name.Equals ("attackNgang1")) {
								if (!tr.gameObject.activeSelf) {
									yield return new WaitForSeconds (timeDelayAttack);
									if (tr.GetComponent<InfoWeapon> () != null && tr.GetComponent<InfoWeapon> ().type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA) {
										if (ControlCreate.idVehicle == ControlCreate.ID_VEHICLES.CAR_POLICLE) {
											tr.GetComponent<InfoWeapon> ().skeMain = gameObject;
											tr.GetComponent<InfoWeapon> ().lvParen = 1;
											tr.GetComponent<InfoWeapon> ().AttackCarPolicePlayer ();
										} else if (ControlCreate.idVehicle == ControlCreate.ID_VEHICLES.MONSTER1) {
											tr.GetComponent<InfoWeapon> ().skeMain = gameObject;
											tr.GetComponent<InfoWeapon> ().lvParen = 1;
											tr.GetComponent<InfoWeapon> ().AttackWeapon (3);
										}
									} else {
										
										tr.gameObject.SetActive (true);
									}
								}
							} else {
								if (tr.gameObject.activeSelf) {
									yield return new WaitForSeconds (timeDelayAttack);
									tr.gameObject.SetActive (false);
								}
							}
						}
					} else {
						// Same as the stage 1 branch, but for attackNgang2.
						foreach (Transform tr in attackThang.transform) {
							if (tr.gameObject.name.Equals ("attackNgang2")) {
								if (!tr.gameObject.activeSelf) {
									yield return new WaitForSeconds (timeDelayAttack);
									if (tr.GetComponent<InfoWeapon> () != null && tr.GetComponent<InfoWeapon> ().type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA) {
										if (ControlCreate.idVehicle == ControlCreate.ID_VEHICLES.CAR_POLICLE) {
											tr.GetComponent<InfoWeapon> ().skeMain = gameObject;
											tr.GetComponent<InfoWeapon> ().lvParen = 1;
											tr.GetComponent<InfoWeapon> ().AttackCarPolicePlayer ();
										} else if (ControlCreate.idVehicle == ControlCreate.ID_VEHICLES.MONSTER1) {
											
											tr.GetComponent<InfoWeapon> ().skeMain = gameObject;
											tr.GetComponent<InfoWeapon> ().lvParen = 1;
											tr.GetComponent<InfoWeapon> ().AttackWeapon (3);
										}
									} else {
										
										tr.gameObject.SetActive (true);
									}
								}
							} else {
								if (tr.gameObject.activeSelf) {
									yield return new WaitForSeconds (timeDelayAttack);
									tr.gameObject.SetActive (false);
								}
							}
						}
					}
					attackThang.SetActive (true);
					countTimeFzzeAttack = timeFzzeAttack;
				}
			} else if (!checkDaNhanCombo) {
				indexCombo++;
				if (indexCombo > maxCombo) {
					indexCombo = 1;
				}
				checkDaNhanCombo = true;
				countTimeFzzeAttack = timeFzzeAttack;
			}
		}
	}

	public void actionBlock ()
	{
		// Blocking is refused while waiting, dead, or in a vehicle. It cancels a rising jump or a
		// horizontal attack first.
		if (!isWatting && type_state != TYPE_STATE.DIE && !isNguoiMayBanXa && !isNguoiMayDanhGan) {
			if (type_state == TYPE_STATE.DAM_LEN) {
				if (attackJump != null) {
					attackJump.SetActive (false);
				}
				checkNhayLen = false;
				checkRoiXuong = true;
				countTimeJump = 0f;
				heightJumpNow = 0f;
				if (objectCheckLandT != null) {
					objectCheckLandT.SetActive (true);
				}
			}else 
			if(type_state == TYPE_STATE.DAM_THANG)
			{
				checkAttackNgang = false;
				attackThang.SetActive (false);
			}
			robotBlock ();

		}
	}

	public void boActionBlock ()
	{
		checkActionJump = true;
		checkBlock = false;
		// Returns to running only if still blocking, so a hit or death that came in between is not
		// overwritten.
		if (type_state == TYPE_STATE.BLOCK) {
			robotMove (	);
		}
	}

	void updateCheckAttackNgang () {
		if (type_state == TYPE_STATE.DAM_THANG) {
			if (skeletonAnimation.state.ToString ().Equals ("<none>")) {
				skeletonAnimation.state.TimeScale = 1;
				// With no queued press the player returns to running. Otherwise the queued stage
				// from indexCombo plays right away, without the timeDelayAttack wait.
				if (!checkDaNhanCombo) {
					robotMove();
					checkAttackNgang = false;
					attackThang.SetActive (false);
				}else {
					SoundManager.Instance.attackPlayer();
					robotAttackThang();
					if (indexCombo == 2) {
						foreach (Transform tr in attackThang.transform) {
							if (tr.gameObject.name.Equals ("attackNgang2")) {
								if (!tr.gameObject.activeSelf) {
									tr.gameObject.SetActive (true);
								}
							} else {
								if (tr.gameObject.activeSelf) {
									tr.gameObject.SetActive (false);
								}
							}
						}
					} else if (indexCombo == 1) {
						foreach (Transform tr in attackThang.transform) {
							if (tr.gameObject.name.Equals ("attackNgang1")) {
								if (!tr.gameObject.activeSelf) {
									tr.gameObject.SetActive (true);
								}
							} else {
								if (tr.gameObject.activeSelf) {
									tr.gameObject.SetActive (false);
								}
							}
						}
					}

					attackThang.SetActive (true);
					checkDaNhanCombo = false;
				}
			}
		}
	}

	void updateHitAnim ()
	{
		if (type_state == TYPE_STATE.HIT) {
			// When the hit animation ends, the player returns to running.
			if (skeletonAnimation.state.ToString ().Equals ("<none>")) {
				robotMove ();
			}
		}
	}

	void updateNhayLen ()
	{
		if (checkNhayLen) {
			if (countTimeJump < timeJumpMax) {
				countTimeJump += Time.deltaTime;
				inputY = 1f;
			} else {
				if (objectCheckLandT != null) {
					objectCheckLandT.SetActive (true);
				}
				robotMove ();
				if (attackJump != null) {
					
					attackJump.SetActive (false);
				}
				checkNhayLen = false;
				checkRoiXuong = true;
				countTimeJump = 0f;
				heightJumpNow = 0f;
			}
		}
	}

	void updateHit ()
	{
		if (!canHit) {
			// While hits are disabled, green and blue swing between 1 and 0.1 at 5 per second,
			// which tints the body red. After timeNextHit seconds the colour resets and hits are
			// allowed again.
			if (countTimeNextHit >= timeNextHit) {
				countTimeNextHit = 0;
				skeletonAnimation.skeleton.r = 1;
				skeletonAnimation.skeleton.g = 1;
				skeletonAnimation.skeleton.b = 1;
				canHit = true;
			} else {
				countTimeNextHit += Time.deltaTime;
			}
			if (skeletonAnimation.skeleton != null) {
				
				if (skeletonAnimation.skeleton.g >= 1f) {
					fadingOut = true;
				} else
				if (skeletonAnimation.skeleton.g <= 0.1f) {
					fadingOut = false;
				}
				if (fadingOut) {
					skeletonAnimation.skeleton.g -= Time.deltaTime * 5f;
					skeletonAnimation.skeleton.b -= Time.deltaTime * 5f;
				} else {
					skeletonAnimation.skeleton.g += Time.deltaTime * 5f;
					skeletonAnimation.skeleton.b += Time.deltaTime * 5f;
				}
			}
		}
	}


	void checkHitFromSke (Collider col)
	{
		
		// canHit makes this run once per invulnerability window, even though it is called from
		// trigger and collision enter and stay every step.
		if (canHit && canDie) {
			MoTaVatThe moTaVatThe = col.gameObject.GetComponent<MoTaVatThe> ();
			if (moTaVatThe != null) {
				if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.AttackEnemy 
					|| moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.AttackBossEnemy
					|| moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Bay_min
					|| moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Cot_set) {
						InfoWeapon infoWeapon = col.gameObject.GetComponent<InfoWeapon> ();
					if (infoWeapon != null) {
						// A block or a shield item absorbs the hit completely. Weapons with
						// indexDam of 0 or less still cause the hit reaction without lowering hp.
						if (!checkBlock && !isTimeBlock) {
							if(infoWeapon.indexDam>0){
								hp -= infoWeapon.indexDam;
								SoundManager.Instance.playerHit ();
								checkActionJump = true;
								if (controlUI != null) {
									controlUI.setHP (hp);
								}	
							}
								// At 0 hp a vehicle is destroyed and the player enters the die
								// state. Otherwise the hit reaction starts, and boss attacks also
								// start the push-back timer.
								if (hp <= 0) {
									if (isNguoiMayBanXa || isNguoiMayDanhGan) {
										ControlCreate.Instance.destroyVehicle ();
									} else {
										robotDie ();
									}
								}
								else {
									robotHit (moTaVatThe.scrollTypeVatThe);
									if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.AttackBossEnemy) {
										StartCoroutine (SetHitOrBlockDayLui ());
									}
							}
						} else {
							SoundManager.Instance.playerDoThanhCong ();
						}
						// A TU_SAT weapon makes its parent robot die, whether or not the hit was
						// blocked.
						if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.TU_SAT) {
							col.transform.parent.GetComponent<ControlRobot> ().robotDie();
						}
					} 
				}
			}
		}
	}

	void OnTriggerEnter (Collider col)
	{
		
		checkHitFromSke (col);
		MoTaVatThe moTaVatThe = col.gameObject.GetComponent<MoTaVatThe> ();
		if (moTaVatThe != null) {
			if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Item_MuaBom) {
				// A bomb pickup triggers its parent MuaBom. A lift trigger that is neither active
				// nor used up is started with this player as rider, and the player is put in
				// block.
				MuaBom muaBom = col.transform.parent.GetComponent<MuaBom> ();
				muaBom.goiBoom ();
			} else
			if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.ThangMayMap5) {
				ThangMayMap5 thangMay = col.gameObject.GetComponent<ThangMayMap5> ();
				if (!thangMay.koHoatDongNua && !thangMay.active) {
					thangMay.controlPlayer = this;
					thangMay.startThangMay ();
					robotBlock ();
				}
			}
		}
	}

	void OnTriggerStay (Collider col)
	{
		
		checkHitFromSke (col);

	}

	void OnCollisionStay (Collision col)
	{
		checkHitFromSke (col.collider);

	}

	void OnCollisionEnter (Collision col)
	{
		MoTaVatThe moTaVatThe = col.gameObject.GetComponent<MoTaVatThe> ();
		if (moTaVatThe != null) {
			// Enemy and boss contacts count as blocking only when the right-side ray also hits, so
			// landing on top does not stop forward motion.
			if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy) {
				if (boxRaycasting.collisionRight) {
					checkVaChamBoss = true;
					inputX = 0;
					if (!listCollBoss.Contains (col.gameObject)) {
						listCollBoss.Add (col.gameObject);
					}
				}
			} else
			if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Enemy) {
				if (boxRaycasting.collisionRight) {
					checkVaChamQuai = true;
					if (!listCollEnemy.Contains (col.gameObject)) {
						listCollEnemy.Add (col.gameObject);
					}
				}
			}
			if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Enemy) {
				// Landing on an enemy from above restores the jump. The state returns to running
				// only if no attack, block or hit is playing.
				if (boxRaycasting.collisionDown && checkStartJump && !checkActionJump) {
					checkActionJump = true;
					if (type_state != TYPE_STATE.DAM_THANG &&
					    type_state != TYPE_STATE.DAM_LEN &&
					    type_state != TYPE_STATE.BLOCK &&
					    type_state != TYPE_STATE.HIT) {
						robotMove ();
					}
				}
			}
			if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.ThangMay) {
				ThangMay thangMay = col.gameObject.GetComponent<ThangMay> ();
				if (!thangMay.koHoatDongNua && !thangMay.active) {
					thangMay.controlPlayer = this;
					thangMay.startThangMay ();
					robotBlock ();
				}
			}
		}
		LandTideScript land = col.gameObject.GetComponent<LandTideScript> ();
		if (land != null) {
			// Remembers the slope type. updateXuongTrongLuc uses it to soften the fall on upward
			// slopes.
			if (land.typeLand == LandTideScript.TYPE_LAND.DOC_LEN) {
				checkLandNghiengLen = true;
				checkLandNghiengXuong = false;
			} else if (land.typeLand == LandTideScript.TYPE_LAND.DOC_XUONG) {
				checkLandNghiengXuong = true;
				checkLandNghiengLen = false;
			} else {
				checkLandNghiengXuong = false;
				checkLandNghiengLen = false;
			}
			// Any ground contact after take-off counts as a landing and restores the jump.
			if (checkStartJump && !checkActionJump) {
				checkActionJump = true;
				if (type_state != TYPE_STATE.DAM_THANG &&
				    type_state != TYPE_STATE.DAM_LEN &&
				    type_state != TYPE_STATE.BLOCK &&
				    type_state != TYPE_STATE.HIT) {
					robotMove ();
				}
			}
			if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Land
				|| moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Hom_sat 
				|| moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Cua_chan
				|| moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Cot_set) {
				// A wall-type object in front sets the wall stop, but only when no enemy or boss
				// contact is already stopping the player.
				if (!checkLandRight && !checkVaChamQuai && !checkVaChamBoss && boxRaycasting.collisionRight) {
					checkLandRight = true;
				}
			}
		}
		checkHitFromSke (col.collider);
	}

	void OnCollisionExit (Collision collisionInfo)
	{
		MoTaVatThe moTaVatThe = collisionInfo.gameObject.GetComponent<MoTaVatThe> ();
		// Removes the contact that is leaving, and clears the matching flag when its list becomes
		// empty.
		if (checkVaChamQuai || checkVaChamBoss) {
			if (moTaVatThe != null) {
				if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Enemy) {
					listCollEnemy.Remove (collisionInfo.gameObject);
					if (listCollEnemy.Count == 0) {
						checkVaChamQuai = false;
					}
				} else
				if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy) {
					listCollBoss.Remove (collisionInfo.gameObject);
					if (listCollBoss.Count == 0) {
						checkVaChamBoss = false;
					}
				}
			}
		}
		LandTideScript land = collisionInfo.gameObject.GetComponent<LandTideScript> ();
		// Slope flags clear on exit only while jumping. On foot, the next ground contact replaces
		// them.
		if (checkNhayLen && land != null) {
			if (land.typeLand == LandTideScript.TYPE_LAND.DOC_LEN) {
				checkLandNghiengLen = false;
			} else if (land.typeLand == LandTideScript.TYPE_LAND.DOC_XUONG) {
				checkLandNghiengXuong = false;
			}
		}
	}

	/// <summary>
	/// Refills hp and the UI bar, then puts the player in block.
	/// </summary>
	public void resetHPPlayer(){
		hp = fullHp;
		ControlCreate.Instance.controlUI.setHP (fullHp);
		robotBlock ();
	}
	public void pausePlayer(){
		// At game end the player is frozen like on a lift. Otherwise the finish sequence starts
		// and checkBlock makes further hits harmless.
		if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.END_GAME) {
			isThangMay = true;
			robotBlock ();
			ControlCreate.Instance.stopActionBtn ();
		} else {
			CreateMapDuoiDat.Instance.setupFinishGame ();
			ControlCreate.Instance.stopActionBtn ();
			checkBlock = true;
		}
	}
	void updateCheckVaChamBoss(){
		// Drops all boss contacts once nothing is in front, because bosses can move away without a
		// collision exit.
		if (listCollBoss.Count > 0) {
			if (!boxRaycasting.collisionRight) {
				listCollBoss.Clear ();
				checkVaChamBoss = false;
			}
		}
	}

	IEnumerator SetHitOrBlockDayLui ()
	{
		// Raises checkDayLui for timeDayLui seconds after a boss hit.
		checkDayLui = true;
		yield return new WaitForSeconds (timeDayLui);
		checkDayLui = false;

	}

	void DoSendMessage (string methodName)
	{
		// Sends only with a target, an active target and a non-empty name. After sending, the
		// skeleton is reset to its setup pose so the new animation starts from a clean pose.
		if (sendMessageTarget != null && methodName.Length > 0) {			
			if (sendMessageTarget.activeSelf) {
				sendMessageTarget.SendMessage (methodName);
				skeletonAnimation.skeleton.SetToSetupPose ();
			}
		}
	}

	void robotAttackThang ()
	{
		DoSendMessage (SendMessageAttackDamThangMethodName);
		type_state = TYPE_STATE.DAM_THANG;
		// Enables the LandBac effect during the horizontal attack, except for ranged vehicles.
		if (!isNguoiMayBanXa && gameObject.GetComponent<LandBac> () != null) {
			gameObject.GetComponent<LandBac> ().setupBong ();
		}
	}

	void robotAttackJump ()
	{
		DoSendMessage (SendMessageAttackDamLenMethodName);
		type_state = TYPE_STATE.DAM_LEN;
	}

	void robotAttackDamXuong ()
	{
		DoSendMessage (SendMessageAttackDamXuongMethodName);
		type_state = TYPE_STATE.DAM_XUONG;
	}

	void robotIdle ()
	{
		DoSendMessage (SendMessageIdleMethodName);
		type_state = TYPE_STATE.IDEL;
	}

	void robotMove ()
	{
		DoSendMessage (SendMessageMoveMethodName);
		type_state = TYPE_STATE.RUN;
	}

	void robotHit (MoTaVatThe.TYPE_VATTHE typeAttack)
	{
		if (isNguoiMayBanXa || isNguoiMayDanhGan) {
			ControlCreate.Instance.stopAllAction ();						
		}
		// Starts the hit lockout, cancels any rising jump and zeroes velocity. For vehicles it
		// also stops all actions and cancels attacks.
		countTimeFzzeHit = timeFzzeHit;
		if (checkNhayLen) {
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			heTrongLuc = 1f;
			countTimeTrongLuc = 0f;

			if (objectCheckLandT != null) {
				objectCheckLandT.SetActive (true);
			}
			checkNhayLen = false;
			checkRoiXuong = true;
			countTimeJump = 0f;
			heightJumpNow = 0f;
		}
		if (isNguoiMayBanXa || isNguoiMayDanhGan) {
			if (type_state == TYPE_STATE.DAM_THANG) {
				indexCombo = 1;
				checkAttackNgang = false;
				attackThang.SetActive (false);
			} else if (type_state == TYPE_STATE.DAM_LEN) {
				if (attackJump != null) {
					attackJump.SetActive (false);
				}
			}
		}
		if (!isNguoiMayBanXa && gameObject.GetComponent<LandBac> () != null) {
			gameObject.GetComponent<LandBac> ().stopBong ();
		}
		DoSendMessage (SendMessageHitMethodName);
		type_state = TYPE_STATE.HIT;
		// Starts the invulnerability window handled in updateHit.
		canHit = false;
	}


	public void robotBlock ()
	{

		DoSendMessage (SendMessageBlockMethodName);
		type_state = TYPE_STATE.BLOCK;
		checkBlock = true;

	}

	void robotDie ()
	{
		// Runs only on the first death, so repeated lethal hits report once. ControlCreate then
		// decides between revival and dieContinue.
		if (type_state != TYPE_STATE.DIE) {
			type_state = TYPE_STATE.DIE;
			ControlCreate.Instance.setRobotDie_BeforeSaveMe ();
			ControlCreate.Instance.sendAnalyticGamePlay (2);
		}

	}

	/// <summary>
	/// Final death. Stops coroutines, shows game over, spawns componentDie 0.4 below the player
	/// under the same parent, then hides the player.
	/// </summary>
	public void dieContinue ()
	{
		type_state = TYPE_STATE.DIE;
		StopAllCoroutines ();
		ControlCreate.Instance.stopAllAction ();
		ControlCreate.Instance.setPopupGameOver ();
		ControlCreate.Instance.sendAnalyticGamePlay (2);
		if(componentDie != null){
			GameObject objectCom = GameObject.Instantiate (componentDie);
			objectCom.transform.position = new Vector3 
				(transform.position.x, transform.position.y - 0.4f, 
					transform.position.z);
			objectCom.SetActive (true);
			objectCom.transform.parent = transform.parent;
		}
		gameObject.SetActive (false);
	}

	void updateTangAttack ()
	{
		// When the attack boost runs out, each hitbox gets damAttackThuc back, taken from its
		// first child with an InfoWeapon if there is one, and the glow objects are hidden.
		if (isTangAttack) {
			if (countTimeActiveAttack > 0f) {
				countTimeActiveAttack -= Time.deltaTime;
			} else {
				foreach (Transform tr in attackThang.transform) {
					InfoWeapon infoWeapon = tr.GetComponent<InfoWeapon> ();
					foreach (Transform tr2 in tr) {
						InfoWeapon childWeapon = tr2.GetComponent<InfoWeapon> ();
						if (childWeapon != null) {
							infoWeapon = childWeapon;
							break;
						}
					}
					infoWeapon.indexDam = damAttackThuc;
				}
				objectEffectUseAttack1.SetActive (false);
				objectEffectUseAttack2.SetActive (false);
				isTangAttack = false;
			}
		}
	}

	void updateTangSpeed ()
	{
		if (isTangSpeed) {
			if (countTimeActiveSpeed > 0f) {
				countTimeActiveSpeed -= Time.deltaTime;
			} else {
				// Resets speed to the value saved in Start, undoing every stacked speed boost at
				// once.
				speed = new Vector2 (speedThuc.x, speedThuc.y);
				isTangSpeed = false;
				if (objectEffectUseSpeed != null) {
					objectEffectUseSpeed.SetActive (false);
				}
			}
		}
	}

	void updateTimeBlockItem ()
	{
		if (isTimeBlock) {
			if (countTimeActiveBlock > 0) {
				countTimeActiveBlock -= Time.deltaTime;
			} else {
				isTimeBlock = false;
				objectEffectUseBlock.SetActive (false);
			}
		}
	}

	public void useItenInGame (int idItem)
	{
		// Items work only while ControlCreate.isPause is 1. Analytics are sent for every id,
		// unknown ones included.
		if (ControlCreate.isPause == 1) {
			switch (idItem) {
			case 1:
				strIdItem = "blood";
				StopCoroutine ("CallAnim");
				StartCoroutine (CallAnim ());

				// Integer heal of a share of fullHp. With fullHp 10, item 1 adds 2 and item 2 adds
				// 5, with no cap at fullHp here.
				hp += (int)(0.2f * fullHp);
				if (controlUI != null) {
					controlUI.setHP (hp);
				}
				break;
			case 2:
				strIdItem = "blood";
				StopCoroutine ("CallAnim");
				StartCoroutine (CallAnim ());

				hp += (int)(0.5f * fullHp);
				if (controlUI != null) {
					controlUI.setHP (hp);
				}
				break;
			case 3:
				strIdItem = "attack";
				StopCoroutine ("CallAnim");
				StartCoroutine (CallAnim ());
				objectEffectUseAttack1.SetActive (true);
				objectEffectUseAttack2.SetActive (true);
				// Restarts the 10 s timer. Damage becomes damAttack plus 20% rounded down: 10
				// gives 12, while 1 stays 1.
				countTimeActiveAttack = timeActiveTangAttack;
				isTangAttack = true;
				if (attackThang != null) {
					foreach (Transform tr in attackThang.transform) {
						InfoWeapon infoWeapon = tr.GetComponent<InfoWeapon> ();
						if (infoWeapon == null) {
							foreach (Transform tr2 in tr) {
								InfoWeapon childWeapon = tr2.GetComponent<InfoWeapon> ();
								if (childWeapon != null) {
									infoWeapon = childWeapon;
									break;
								}
							}
						}
						infoWeapon.indexDam = damAttack + (int)(0.2f * damAttack);
					}
				}
				break;
			case 4:
				strIdItem = "attack";
				StopCoroutine ("CallAnim");
				StartCoroutine (CallAnim ());
				objectEffectUseAttack1.SetActive (true);
				objectEffectUseAttack2.SetActive (true);
				countTimeActiveAttack = timeActiveTangAttack;
				isTangAttack = true;
				if (attackThang != null) {
					foreach (Transform tr in attackThang.transform) {
						InfoWeapon infoWeapon = tr.GetComponent<InfoWeapon> ();
						if (infoWeapon == null) {
							foreach (Transform tr2 in tr) {
								InfoWeapon childWeapon = tr2.GetComponent<InfoWeapon> ();
								if (childWeapon != null) {
									infoWeapon = childWeapon;
									break;
								}
							}
						}
						// 40% version: damAttack 10 gives 14, and 2 gives 2.
						infoWeapon.indexDam = damAttack + (int)(0.4f * damAttack);
					}
				}
				break;
			case 5:
				if (objectEffectUseSpeed != null) {
					objectEffectUseSpeed.SetActive (true);
				}
				countTimeActiveSpeed = timeActiveTangSpeed;
				isTangSpeed = true;
				// Adds 20% of the base speed to the current speed. 90 becomes 108, and a second
				// use before expiry gives 126, because the boost adds on top of the current speed.
				speed = new Vector2 (speedThuc.x * 0.2f + speed.x, speed.y);
				break;
			case 6:
				if (objectEffectUseSpeed != null) {
					objectEffectUseSpeed.SetActive (true);
				}
				countTimeActiveSpeed = timeActiveTangSpeed;
				isTangSpeed = true;
				speed = new Vector2 (speedThuc.x * 0.4f + speed.x, speed.y);
				break;
			case 7:
				strIdItem = "shield";
				StopCoroutine ("CallAnim");
				StartCoroutine (CallAnim ());
				objectEffectUseBlock.SetActive (true);
				// The shield makes checkHitFromSke deflect hits for 5 s (item 8: 10 s).
				countTimeActiveBlock = timeActiveBlockNho;
				isTimeBlock = true;
				SoundManager.Instance.playerEffectKhien ();
				break;
			case 8:
				strIdItem = "shield";
				StopCoroutine ("CallAnim");
				StartCoroutine (CallAnim ());
				objectEffectUseBlock.SetActive (true);
				countTimeActiveBlock = timeActiveBlockTo;
				isTimeBlock = true;
				SoundManager.Instance.playerEffectKhien ();
				break;
			case 9:
				// Bomb items hand off to ControlCreate. They differ only in the second argument.
				ControlCreate.Instance.setupGoiBomUseItemBom (2000, 0);
				break;
			case 10:
				ControlCreate.Instance.setupGoiBomUseItemBom (2000, 1);
				break;
			default:
				break;
			}
			ControlCreate.Instance.sendAnalyticItemUse(idItem);
		}
	}

	/// <summary>
	/// Shows the item effect, plays the clip named by strIdItem, waits a frame at a time until it
	/// stops, then hides the effect.
	/// </summary>
	IEnumerator CallAnim ()
	{
		if (objectEffectUseItem != null) {
			tk2dSpriteAnimator newAnimator = objectEffectUseItem.GetComponent<tk2dSpriteAnimator> ();
			newAnimator.gameObject.SetActive (true);
			newAnimator.Play (strIdItem);
			while (newAnimator.IsPlaying (strIdItem))
				yield return null;
			newAnimator.gameObject.SetActive (false);
		}
	}
}
