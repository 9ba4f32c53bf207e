/*
 * Drives the Spine animations and attack objects of one robot for the ControlRobot on the same
 * object. ControlRobot calls the ske* actions; each one starts a named animation and passes the
 * resulting track to setTrackSke. Every frame, updateTrangThaiSke compares the animation state
 * text with the animation expected for the current hit, block or attack state, and returns the
 * robot to idle once they differ. A BAN_XA first attack runs as a coroutine that may first fly the
 * robot beside its target, then aims and fires. checkMoveAttack1 is shared between that coroutine,
 * the frame check and skeHit.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class RobotR13 : MonoBehaviour {

  #region Variable

  SkeletonAnimation skeletonAnimation;

  public GameObject objectAttack1;
  public GameObject objectAttack2;
  public GameObject componentDie;

  ControlRobot controlSke;

  /// <summary>
  /// Animation names per action. An action whose name is empty plays nothing, and both attacks use
  /// the same animation here.
  /// </summary>
  string strHit = "hit";
  string strMove = "move";
  string strWalk = string.Empty;
  string strIdle = "stand";
  string strJump = string.Empty;
  string strAttack1 = "attack";
  string strAttack2 = "attack";
  string strDie = string.Empty;
  string strBlock = string.Empty;
  string strEmpty = "<none>";

  public AudioClip s_FireBullet;
  public AudioClip s_StepBullet;

  /// <summary>
  /// True while actionAttack1 is approaching or winding up, so the per-frame check does not send
  /// the robot back to idle before the attack animation has started.
  /// </summary>
  bool checkMoveAttack1 = false;
  /// <summary>
  /// Seconds used both for the iTween move toward the target and for the wait after it, so the
  /// wind-up begins as the move ends.
  /// </summary>
  float timeMoveAttack1 = 1.0f;

  /// <summary>
  /// Below 3, the robot moves level with the player on start. Exactly 3 makes actionAttack1 fly it
  /// beside the target before each shot. Any other value does neither.
  /// </summary>
  public int indexThongMinh = 1;
  #endregion

  // Use this for initialization
  void Start () {
    // Both components are fetched before moveBeforePlayer, which reads controlSke.
    skeletonAnimation = GetComponent<SkeletonAnimation>();
    controlSke = GetComponent<ControlRobot>();
    controlSke.setupSke = true;
    if (indexThongMinh < 3) {
        moveBeforePlayer();
    }
  }

  public void UpdateBones (SkeletonAnimation skeletonAnimation) {}

  // Update is called once per frame
  void Update () {
    updateTrangThaiSke();
  }

  /// <summary>
  /// Each block tests one ControlRobot state. When the animation state text no longer equals that
  /// state's animation name, the action counts as finished: robotIdle is called and, for attacks,
  /// the attack object is hidden.
  /// </summary>
  void updateTrangThaiSke() {
    if (skeletonAnimation != null && controlSke != null) {
      if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.HIT) {
        if (!skeletonAnimation.state.ToString().Equals(strHit)) {
          controlSke.robotIdle();
        }
      }
      if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.BLOCK) {
        if (!skeletonAnimation.state.ToString().Equals(strBlock)) {
          controlSke.robotIdle();
        }
      }
      if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK1) {
        // During the approach the move or idle animation is playing, so without the flag this
        // check would cancel the attack at once.
        if (!checkMoveAttack1 && !skeletonAnimation.state.ToString().Equals(strAttack1)) {
          controlSke.robotIdle();
          if (objectAttack1 != null) {
              objectAttack1.SetActive(false);
          }
        }
      }
      if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK2) {
        if (!skeletonAnimation.state.ToString().Equals(strAttack2)) {
          controlSke.robotIdle();
          if (objectAttack2 != null) {
              objectAttack2.SetActive(false);
          }
        }
      }
    }
  }

  /// <summary>
  /// Tweens the robot over one second to one unit above the player's y, keeping its own x and z,
  /// and plays the move animation meanwhile.
  /// </summary>
  void moveBeforePlayer() {
        Vector3 vectorMove = new Vector3(transform.position.x, ControlCreate.player.transform.position.y + 1.0f, controlSke.transform.position.z);
        iTween.MoveTo(controlSke.gameObject, iTween.Hash("position", vectorMove, "time", 1.0f, "easetype", iTween.EaseType.linear));
        controlSke.robotMove();
  }

  #region Action
  // R13
  public void skeHit() {
    if (!strHit.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, false));
    }
    // Cancels a running actionAttack1, then restores the flag and the flip permission that it may
    // have left changed.
    StopAllCoroutines();
    checkMoveAttack1 = false;
    controlSke.canCheckFlipSke = true;
    if (objectAttack1 != null && objectAttack1.activeSelf) {
        objectAttack1.SetActive(false);
    }
    if (objectAttack2 != null && objectAttack2.activeSelf) {
        objectAttack2.SetActive(false);
    }
  }

  public void skeMove() {
    if (!strMove.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strMove, true));
    }
  }

  public void skeJump() {
    if (!strJump.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strJump, false));
    }
  }

  public void skeDie() {
    StopAllCoroutines();
    if (!strDie.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strDie, false));
    }
    // The robot is deactivated only when a death object exists. That object is placed at the
    // robot's position under the same parent, and Unity keeps its world position when the parent
    // is set.
    if (componentDie != null) {
      GameObject objDie = Instantiate(componentDie);
      objDie.transform.position = this.transform.position;
      objDie.SetActive(true);
      objDie.transform.parent = this.transform.parent;
      gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// BAN_XA weapons go through actionAttack1. Y_TE weapons are shown at once with the attack
  /// animation. Other types only receive the damage value.
  /// </summary>
  public void skeAttack1() {
    if (objectAttack1 != null) {
      InfoWeapon infoWeapon = objectAttack1.GetComponent<InfoWeapon>();
      if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA) {
        StartCoroutine(actionAttack1(infoWeapon));
      } else if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.Y_TE) {
        objectAttack1.SetActive(true);
        if (!strAttack1.Equals(string.Empty)) {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack1, false));
        }
      }
      // StartCoroutine returns at the coroutine's first wait, so this damage value is in place
      // before the weapon object is activated.
      infoWeapon.indexDam = controlSke.damAttack1;
    }
  }

  /// <summary>
  /// Angle in degrees of the vector (kc2Object, kcDoCao2Object). For example, differences of -3 and
  /// 3 give 135.
  /// </summary>
  float changeGocBan(float kc2Object, float kcDoCao2Object) {
      return Mathf.Atan2(kcDoCao2Object, kc2Object) * Mathf.Rad2Deg;
  }

  IEnumerator actionAttack1(InfoWeapon infoWeapon) {
    checkMoveAttack1 = true;
    if (indexThongMinh == 3) {
        // Integer Random.Range excludes its upper bound, so indexRd is 0.0 to 0.9. The robot
        // therefore ends 6 units right of the target and 0.1 to 1.0 units above it.
        float indexRd = Random.Range(0, 10) / 10.0f;
        Vector3 v3New = new Vector3(controlSke.enemyTarget.transform.position.x + 6.0f, controlSke.enemyTarget.transform.position.y + 0.1f + indexRd, controlSke.enemyTarget.transform.position.z);
        iTween.MoveTo(controlSke.gameObject, iTween.Hash("position", v3New, "time", timeMoveAttack1, "easetype", iTween.EaseType.linear));
        controlSke.canCheckFlipSke = false;
        skeletonAnimation.skeleton.flipX = true;
        controlSke.robotMove();
        yield return new WaitForSeconds(timeMoveAttack1);
    }
    if (!strAttack1.Equals(string.Empty)) {
      // Idle plus setup pose and an immediate Update clear the move pose. Then flip checks are
      // re-enabled and robotFlip is called, replacing the forced flipX.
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

    if (s_FireBullet != null) {
      GetComponent<AudioSource>().clip = s_FireBullet;
      GetComponent<AudioSource>().loop = false;
      GetComponent<AudioSource>().Play();
    }
    // The weapon appears 0.2 seconds after the fire sound starts.
    yield return new WaitForSeconds(0.2f);
    objectAttack1.SetActive(true);
    infoWeapon.skeMain = this.gameObject;

    if (controlSke.enemyTarget != null) {
      float gocBan = changeGocBan((objectAttack1.transform.position.x - controlSke.enemyTarget.transform.position.x), (objectAttack1.transform.position.y - controlSke.enemyTarget.transform.position.y));
      // The angle above uses the raw offset, while this direction aims at a point 0.5 left of the
      // target.
      float distX = objectAttack1.transform.position.x - (controlSke.enemyTarget.transform.position.x - 0.5f);
      float distY = objectAttack1.transform.position.y - controlSke.enemyTarget.transform.position.y;
      float dirX = 0; float dirY = 0;
      // The direction is scaled so that its larger component has size 1. distX 4 and distY 2 give
      // (1, 0.5), negated to (-1, -0.5), so it points from the weapon toward the target.
      if (distX == 0) {
          dirX = 0; dirY = 1;
      } else if (distY == 0) {
          dirX = distX / Mathf.Abs(distX); dirY = 0;
      } else if (Mathf.Abs(distX) > Mathf.Abs(distY)) {
          dirY = distY / Mathf.Abs(distX);
          dirX = distX / Mathf.Abs(distX);
      } else {
          dirX = distX / Mathf.Abs(distY);
          dirY = distY / Mathf.Abs(distY);
      }
      infoWeapon.AttackWeapon(gocBan, -dirX, -dirY);
    }
  }

  /// <summary>
  /// The second attack is shown and given its damage immediately, with no coroutine.
  /// </summary>
  public void skeAttack2() {
    if (objectAttack2 != null) {
        objectAttack2.SetActive(true);
        InfoWeapon infoWeapon = objectAttack2.GetComponent<InfoWeapon>();
        infoWeapon.indexDam = controlSke.damAttack2;
    }
    if (!strAttack2.Equals(string.Empty)) {
        controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack2, false));
    }
  }

  public void skeBlock() {
    if (!strBlock.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strBlock, false));
    }
  }

  public void skeIdle() {
    if (!strIdle.Equals(string.Empty)) {
      controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strIdle, true));
    }
  }

  /// <summary>
  /// For this robot, flipX is the inverse of ControlRobot.checkFlip.
  /// </summary>
  public void skeFlip() {
    if (skeletonAnimation != null) {
      skeletonAnimation.skeleton.flipX = !controlSke.checkFlip;
    }
  }
  #endregion
}
