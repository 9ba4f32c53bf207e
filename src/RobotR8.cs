/*
 * Drives one robot's Spine skeleton and weapon objects for a ControlRobot on the same GameObject,
 * which calls the public ske* methods and receives each new track entry through setTrackSke. Every
 * frame updateTrangThaiSke sends the robot back to idle once a hit, block or attack animation has
 * stopped, and hides the matching attack object. skeAttack1 either shows a GAS weapon at once or
 * runs actionAttack1, which may first glide beside enemyTarget, then plays the attack and fires
 * objectAttack1 in a direction aimed at the target. When indexThongMinh is below 3, Start glides
 * the robot to the player's height.
 */
using System.Collections;
using UnityEngine;

public class RobotR8 : MonoBehaviour
{
	private SkeletonAnimation skeletonAnimation;

	public GameObject objectAttack1;

	public GameObject objectAttack2;

	public GameObject componentDie;

	private ControlRobot controlSke;

	public AudioClip s_FireBullet;

	public AudioClip s_StepBullet;

	private string strHit = "hit";

	private string strMove = "move";

	private string strWalk = string.Empty;

	private string strIdle = "stand";

	private string strJump = string.Empty;

	private string strAttack1 = "attack";

	private string strAttack2 = "attack";

	private string strDie = string.Empty;

	private string strBlock = string.Empty;

	private string strEmpty = "<none>";

	/// <summary>
	/// Set while actionAttack1 is gliding or winding up, so updateTrangThaiSke does not return the
	/// robot to idle before the attack animation starts; skeHit clears it because StopAllCoroutines
	/// would otherwise leave it set.
	/// </summary>
	private bool checkMoveAttack1;

	private float timeMoveAttack1 = 1f;

	public int indexThongMinh = 1;

	private void Start()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		controlSke = GetComponent<ControlRobot>();
		controlSke.setupSke = true;
		if (indexThongMinh < 3)
		{
			moveBeforePlayer();
		}
	}

	public void UpdateBones(SkeletonAnimation skeletonAnimation)
	{
	}

	private void Update()
	{
		updateTrangThaiSke();
	}

	private void updateTrangThaiSke()
	{
		if (skeletonAnimation != null && controlSke != null)
		{
			// The state's text form is compared with the expected animation name; once the
			// one-shot animation is over and the text no longer matches, the robot goes back to
			// idle.
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.HIT && !skeletonAnimation.state.ToString().Equals(strHit))
			{
				controlSke.robotIdle();
			}
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.BLOCK && !skeletonAnimation.state.ToString().Equals(strBlock))
			{
				controlSke.robotIdle();
			}
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK1 && !checkMoveAttack1 && !skeletonAnimation.state.ToString().Equals(strAttack1))
			{
				controlSke.robotIdle();
				if (objectAttack1 != null)
				{
					objectAttack1.SetActive(false);
				}
			}
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK2 && !skeletonAnimation.state.ToString().Equals(strAttack2))
			{
				controlSke.robotIdle();
				if (objectAttack2 != null)
				{
					objectAttack2.SetActive(false);
				}
			}
		}
	}

	private void moveBeforePlayer()
	{
		// Keeps x and z and targets 1 unit above the player's y, reached linearly in 1 second
		// while the move animation plays.
		Vector3 vectorMove = new Vector3(transform.position.x, ControlCreate.player.transform.position.y + 1f, controlSke.transform.position.z);
		iTween.MoveTo(controlSke.gameObject, iTween.Hash("position", vectorMove, "time", 1f, "easetype", iTween.EaseType.linear));
		controlSke.robotMove();
	}

	public void skeHit()
	{
		if (!strHit.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, false));
		}
		StopAllCoroutines();
		checkMoveAttack1 = false;
		controlSke.canCheckFlipSke = true;
		if (objectAttack1 != null && objectAttack1.activeSelf)
		{
			objectAttack1.SetActive(false);
		}
		if (objectAttack2 != null && objectAttack2.activeSelf)
		{
			objectAttack2.SetActive(false);
		}
	}

	public void skeMove()
	{
		if (!strMove.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strMove, true));
		}
	}

	public void skeJump()
	{
		if (!strJump.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strJump, false));
		}
	}

	public void skeDie()
	{
		StopAllCoroutines();
		if (!strDie.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strDie, false));
		}
		if (componentDie != null)
		{
			// A copy of componentDie takes this position and parent, then the robot is hidden;
			// without componentDie the robot stays active, and with strDie empty no die animation
			// plays.
			GameObject objDie = Instantiate(componentDie);
			objDie.transform.position = transform.position;
			objDie.SetActive(true);
			objDie.transform.parent = transform.parent;
			gameObject.SetActive(false);
		}
	}

	public void skeAttack1()
	{
		if (objectAttack1 != null)
		{
			InfoWeapon infoWeapon = objectAttack1.GetComponent<InfoWeapon>();
			if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA)
			{
				StartCoroutine(actionAttack1(infoWeapon));
			}
			else if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.GAS)
			{
				objectAttack1.SetActive(true);
				if (!strAttack1.Equals(string.Empty))
				{
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack1, false));
				}
			}
			// Set after StartCoroutine returns, yet every path in actionAttack1 yields before
			// AttackWeapon, so the damage is in place when the shot fires.
			infoWeapon.indexDam = controlSke.damAttack1;
		}
	}

	private float changeGocBan(float kc2Object, float kcDoCao2Object)
	{
		return Mathf.Atan2(kcDoCao2Object, kc2Object) * Mathf.Rad2Deg;
	}

	private IEnumerator actionAttack1(InfoWeapon infoWeapon)
	{
		checkMoveAttack1 = true;
		if (indexThongMinh == 3)
		{
			// Integer Random.Range excludes 10, so indexRd runs 0.0 to 0.9 and the robot stops 6
			// units right of the target and 0.1 to 1.0 above it, with flip checks held off during
			// the glide.
			float indexRd = Random.Range(0, 10) / 10f;
			Vector3 v3New = new Vector3(controlSke.enemyTarget.transform.position.x + 6f, controlSke.enemyTarget.transform.position.y + 0.1f + indexRd, controlSke.enemyTarget.transform.position.z);
			iTween.MoveTo(controlSke.gameObject, iTween.Hash("position", v3New, "time", timeMoveAttack1, "easetype", iTween.EaseType.linear));
			controlSke.canCheckFlipSke = false;
			skeletonAnimation.skeleton.flipX = true;
			controlSke.robotMove();
			yield return new WaitForSeconds(timeMoveAttack1);
		}
		if (!strAttack1.Equals(string.Empty))
		{
			// Snaps to the idle pose at once (setup pose plus a manual Update), re-enables
			// flipping and turns toward the target, then 0.2 s later starts the attack animation
			// and snaps it the same way.
			skeletonAnimation.state.SetAnimation(0, strIdle, false);
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.Update();
			controlSke.canCheckFlipSke = true;
			controlSke.robotFlip();
			yield return new WaitForSeconds(0.2f);
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack1, false));
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.Update();
		}
		checkMoveAttack1 = false;
		if (s_FireBullet != null)
		{
			GetComponent<AudioSource>().clip = s_FireBullet;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds(0.2f);
		objectAttack1.SetActive(true);
		infoWeapon.skeMain = gameObject;
		if (controlSke.enemyTarget != null)
		{
			// gocBan is the angle in degrees (-180 to 180) of the raw offset from target to
			// weapon, while distX below aims 0.5 units left of the target's x.
			float gocBan = changeGocBan(objectAttack1.transform.position.x - controlSke.enemyTarget.transform.position.x, objectAttack1.transform.position.y - controlSke.enemyTarget.transform.position.y);
			float distX = objectAttack1.transform.position.x - (controlSke.enemyTarget.transform.position.x - 0.5f);
			float distY = objectAttack1.transform.position.y - controlSke.enemyTarget.transform.position.y;
			float dirX = 0f;
			float dirY = 0f;
			// The larger of |distX| and |distY| is scaled to 1 and the other in proportion: weapon
			// at (10, 3), target at (6.5, 5) gives distX 4 and distY -2, so dirX 1 and dirY -0.5,
			// and AttackWeapon gets a gocBan of about -29.7 with (-1, 0.5), pointing toward the
			// target. A distX of exactly 0 always yields (0, -1).
			if (distX == 0f)
			{
				dirX = 0f;
				dirY = 1f;
			}
			else if (distY == 0f)
			{
				dirX = distX / Mathf.Abs(distX);
				dirY = 0f;
			}
			else if (Mathf.Abs(distX) > Mathf.Abs(distY))
			{
				dirY = distY / Mathf.Abs(distX);
				dirX = distX / Mathf.Abs(distX);
			}
			else
			{
				dirX = distX / Mathf.Abs(distY);
				dirY = distY / Mathf.Abs(distY);
			}
			infoWeapon.AttackWeapon(gocBan, -dirX, -dirY);
		}
	}

	public void skeAttack2()
	{
		if (objectAttack2 != null)
		{
			objectAttack2.SetActive(true);
			InfoWeapon infoWeapon = objectAttack2.GetComponent<InfoWeapon>();
			infoWeapon.indexDam = controlSke.damAttack2;
		}
		if (!strAttack2.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack2, false));
		}
	}

	public void skeBlock()
	{
		if (!strBlock.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strBlock, false));
		}
	}

	public void skeIdle()
	{
		if (!strIdle.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strIdle, true));
		}
	}

	public void skeFlip()
	{
		if (skeletonAnimation != null)
		{
			skeletonAnimation.skeleton.flipX = !controlSke.checkFlip;
		}
	}
}
