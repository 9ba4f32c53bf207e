/*
 * Drives a robot that pushes itself left at a fixed speed while its weapon stays active from the
 * start, with a Spine skeleton controlled by the ControlRobot on the same GameObject. Start copies
 * attack-1 damage into the weapon and switches it on, and FixedUpdate sets the horizontal velocity
 * every physics step. Update runs the idle-return check on ControlRobot's state. Only the move and
 * stand animations are named, so hit, jump, block and attack 2 set no animation. Death plays a
 * sound, calls cameraShake.Shake and swaps the robot for a copy of componentDie.
 */
using UnityEngine;
using Spine;

public class RobotSU1 : MonoBehaviour
{
	private SkeletonAnimation skeletonAnimation;

	public GameObject objectAttack1;
	public GameObject objectAttack2;
	public GameObject componentDie;

	private ControlRobot controlSke;

	/// <summary>
	/// Only move and stand are non-empty. Every other ske method that reads an empty name sets no
	/// animation.
	/// </summary>
	private string strHit = string.Empty;
	private string strMove = "move";
	private string strWalk = string.Empty;
	private string strIdle = "stand";
	private string strJump = string.Empty;
	private string strAttack1 = string.Empty;
	private string strAttack2 = string.Empty;
	private string strDie = string.Empty;
	private string strBlock = string.Empty;
	private string strEmpty = "<none>";

	// Use this for initialization
	void Start ()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		controlSke = GetComponent<ControlRobot> ();
		controlSke.setupSke = true;

		if (objectAttack1 != null && objectAttack1.GetComponent<InfoWeapon> () != null)
			objectAttack1.GetComponent<InfoWeapon> ().indexDam = controlSke.damAttack1;
		// The weapon is switched on whether or not damage was set above, and it stays on because
		// the ATTACK1 branch below does not hide it.
		objectAttack1.SetActive (true);
	}

	// Update is called once per frame
	void Update ()
	{
		updateTrangThaiSke ();
	}

	void FixedUpdate ()
	{
		// Wakes the body if physics has put it to sleep, then sets its velocity.
		if (GetComponent<Rigidbody>().IsSleeping()) {
			GetComponent<Rigidbody>().WakeUp();
		}
		// x velocity is held at -1.5 units per second while y keeps what gravity and collisions
		// gave it; the Vector2 converts to a Vector3 with z of 0.
		GetComponent<Rigidbody> ().velocity = new Vector2 (-1.5f, GetComponent<Rigidbody> ().velocity.y);	
	}

	void updateTrangThaiSke ()
	{
		if (skeletonAnimation != null && controlSke != null) {
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.HIT && !skeletonAnimation.state.ToString ().Equals (strHit))
				controlSke.robotIdle ();
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.BLOCK && !skeletonAnimation.state.ToString ().Equals (strBlock))
				controlSke.robotIdle ();
			// For ATTACK1 only the state returns to idle, and objectAttack1 is left active.
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK1 && !skeletonAnimation.state.ToString ().Equals (strAttack1)) {
				controlSke.robotIdle ();
				if (objectAttack1 != null) {
				}
			}
			if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK2 && !skeletonAnimation.state.ToString ().Equals (strAttack2)) {
				controlSke.robotIdle ();
				if (objectAttack2 != null)
					objectAttack2.SetActive (false);
			}
		}
	}

	public void skeHit ()
	{
		// strHit is empty, so a hit sets no animation and leaves the weapons as they are.
		if (!strHit.Equals (string.Empty))
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strHit, false));
	}

	public void skeMove ()
	{
		if (!strMove.Equals (string.Empty))
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strMove, true));
	}

	public void skeJump ()
	{
		if (!strJump.Equals (string.Empty))
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strJump, false));
	}

	public void skeDie ()
	{
		StopAllCoroutines ();
		SoundManager.Instance.enemyDie ();
		cameraShake.Shake ();

		if (!strDie.Equals (string.Empty))
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strDie, false));

		// The copy takes this robot's position and parent, and then the robot is deactivated.
		if (componentDie != null) {
			GameObject objDie = Instantiate (componentDie);
			objDie.transform.position = transform.position;
			objDie.SetActive (true);
			objDie.transform.parent = transform.parent;
			gameObject.SetActive (false);
		}
	}

	public void skeAttack1 ()
	{
		// Re-enables the weapon and plays move once, non-looping, as the attack animation.
		objectAttack1.SetActive (true);

		if (!strMove.Equals (string.Empty))
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strMove, false));
	}

	public void skeAttack2 ()
	{
		if (objectAttack2 != null) {
			objectAttack2.SetActive (true);
			InfoWeapon infoWeapon = objectAttack2.GetComponent<InfoWeapon> ();
			if (infoWeapon != null)
				infoWeapon.indexDam = controlSke.damAttack2;
		}
		if (!strAttack2.Equals (string.Empty))
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strAttack2, false));
	}

	public void skeBlock ()
	{
		if (!strBlock.Equals (string.Empty))
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strBlock, false));
	}

	public void skeIdle ()
	{
		if (!strIdle.Equals (string.Empty))
			controlSke.setTrackSke (skeletonAnimation.state.SetAnimation (0, strIdle, true));
	}

	public void skeFlip ()
	{
		if (skeletonAnimation != null) {
			// flipX is the inverse of checkFlip.
			skeletonAnimation.skeleton.flipX = !controlSke.checkFlip;	
		}
	}
}
