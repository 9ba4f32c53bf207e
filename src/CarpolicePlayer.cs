/*
 * Plays named Spine clips on track 0 of the object's SkeletonAnimation and passes each track entry
 * to the ControlPlayer on the same object through setTrackSke. In physics steps it also stops the
 * body from moving toward negative x and limits its z tilt. Start fills both references, so the
 * ske methods rely on it having run first. A name left as string.Empty makes its method a no-op,
 * so hit, jump, die, block and the down attack do nothing here.
 */
using UnityEngine;

public class CarpolicePlayer : MonoBehaviour
{
	private SkeletonAnimation skeletonAnimation;

	private ControlPlayer controlSke;

	private string strHit = string.Empty;

	private string strMove = "move";

	private string strWalk = "move";

	private string strIdle = "stand";

	private string strJump = string.Empty;

	private string strAttackJump = string.Empty;

	private string strAttackThang = "attack1";

	private string strAttackThang2 = "attack2";

	private string strAttackThangJump = "attack1";

	private string strAttackThangJump2 = "attack2";

	private string strAttackXuong = string.Empty;

	private string strDie = string.Empty;

	private string strBlock = string.Empty;

	private string strEmpty = "<none>";

	private void Start()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		controlSke = GetComponent<ControlPlayer>();
	}

	private void FixedUpdate()
	{
		// Leftward velocity is zeroed while y and z are kept, e.g. (-2, 1, 0) becomes (0, 1, 0);
		// rightward motion passes through untouched.
		if (GetComponent<Rigidbody>().velocity.x < 0f) {
			GetComponent<Rigidbody>().velocity = new Vector3(0f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
		}
		updateTrangThaiSke();
		// eulerAngles.z reads 0 to 360, so this band is a tilt of -60 to -30 degrees; e.g. 315
		// snaps to 330. The bounds are exclusive, and values outside both bands, such as 290 or
		// 45, stay as they are.
		if (transform.eulerAngles.z > 300f && transform.eulerAngles.z < 330f) {
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 330f);
		}
		else if (transform.eulerAngles.z > 20f && transform.eulerAngles.z < 40f) {
			// A tilt between 20 and 40 degrees, e.g. 35, is pulled back to 20.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 20f);
		}
	}

	private void updateTrangThaiSke()
	{
		if (skeletonAnimation != null && controlSke != null) {
		}
	}

	public void skeHit()
	{
		if (!strHit.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, loop: false));
		}
	}

	public void skeMove()
	{
		if (!strMove.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strMove, loop: true));
		}
	}

	public void skeJump()
	{
		if (!strJump.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strJump, loop: false));
		}
	}

	public void skeDie()
	{
		if (!strDie.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strDie, loop: false));
		}
	}

	public void skeAttackJump()
	{
		if (!strAttackJump.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackJump, loop: false));
		}
	}

	public void skeAttackThang()
	{
		// Only combo steps 1 and 2 play anything. The jump names equal the ground names here, so
		// checkActionJump changes which field is read but not which clip plays.
		if (controlSke.indexCombo == 1) {
			if (!controlSke.checkActionJump) {
				if (!strAttackThangJump.Equals(string.Empty)) {
					// TimeScale belongs to the whole AnimationState, so half speed carries into
					// every later clip; no method in this class sets it back.
					skeletonAnimation.state.TimeScale = 0.5f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThangJump, loop: false), attack: true);
				}
			} else if (!strAttackThang.Equals(string.Empty)) {
				skeletonAnimation.state.TimeScale = 0.5f;
				controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThang, loop: false), attack: true);
			}
		} else if (controlSke.indexCombo == 2) {
			if (!controlSke.checkActionJump) {
				if (!strAttackThangJump2.Equals(string.Empty)) {
					skeletonAnimation.state.TimeScale = 0.5f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThangJump2, loop: false), attack: true);
				}
			} else if (!strAttackThang2.Equals(string.Empty)) {
				skeletonAnimation.state.TimeScale = 0.5f;
				controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThang2, loop: false), attack: true);
			}
		}
	}

	public void skeAttackXuong()
	{
		if (!strAttackXuong.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackXuong, loop: false));
		}
	}

	public void skeBlock()
	{
		if (!strBlock.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strBlock, loop: true));
		}
	}

	public void skeIdle()
	{
		if (!strIdle.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strIdle, loop: true));
		}
	}
}
