/*
 * Drives a Spine-animated robot for a ControlRobot on the same object. The controller calls the
 * ske* methods to start each state's animation, and every track entry played this way is handed
 * back through setTrackSke. Each frame the state check sends the robot back to idle, hiding that
 * attack's object, once the current state's animation is no longer playing. The first attack runs
 * as a coroutine that can first slide toward the target, then aims and fires the weapon object;
 * checkMoveAttack1 keeps the idle fallback away until it fires. Death stops the coroutine and
 * hides the weapon objects, and hit does the same when an attack object is set.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
public class RobotN3 : MonoBehaviour
{
    /// <summary>
    /// Cached in Start; updateTrangThaiSke and skeFlip do nothing while it is null.
    /// </summary>
    private SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// Weapon object for the first attack. Its InfoWeapon type picks the ranged or the melee
    /// coroutine, and it stays shown only while that attack is live.
    /// </summary>
    public GameObject objectAttack1;
    public GameObject objectAttack2;
    /// <summary>
    /// Template cloned at the robot's position on death; when it is set, the robot itself is
    /// deactivated.
    /// </summary>
    public GameObject componentDie;
    private ControlRobot controlSke;
    /// <summary>
    /// Animation names per state; an empty name makes the matching ske* method play nothing.
    /// </summary>
    private string strHit = "hit";
    private string strMove = "move";
    private string strWalk = "";
    private string strIdle = "stand";
    private string strJump = "";
    private string strAttack1 = "attack";
    private string strAttack2 = "attack";
    private string strDie = "";
    private string strBlock = "";
    private string strEmpty = "<none>";
    /// <summary>
    /// Only the value 3 changes behavior here: it adds a move up to the target before the first
    /// attack.
    /// </summary>
    public int indexThongMinh = 1;
    /// <summary>
    /// Seconds the pre-attack tween lasts, and how long the coroutine waits for it to finish.
    /// </summary>
    private float timeMoveAttack1 = 1;
    /// <summary>
    /// True from the start of an attack coroutine until it fires, so the per-frame check does not
    /// end the attack early; skeHit also clears it.
    /// </summary>
    private bool checkMoveAttack1 = false;
   
    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        controlSke = GetComponent<ControlRobot>();
        // Raises the controller's setupSke flag once both components are cached.
        controlSke.setupSke = true;
    }
    private void moveBeforePlayer()
    {
        // Keeps its own x, lines up 0.8 above the player's y and keeps the controller's z,
        // tweening there linearly over 0.5 s.
        Vector3 vectorMove = new Vector3(transform.position.x, ControlCreate.player.transform.position.y + 0.8f, controlSke.transform.position.z);
        iTween.MoveTo(controlSke.gameObject, iTween.Hash("position", vectorMove, "time", 0.5f, "easetype", iTween.EaseType.linear));
        controlSke.robotMove();
    }

    public void UpdateBones(SkeletonAnimation skeletonAnimation)
    {
    }

    void Update()
    {
        if (objectAttack1 != null)
        {
        }

        updateTrangThaiSke();
    }
    private void updateTrangThaiSke()
    {

       
        if (skeletonAnimation != null && controlSke != null)
        {
            // For each timed state, a state text that no longer equals that state's animation name
            // means the one-shot animation has ended or been replaced, so the robot returns to
            // idle.
            if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.HIT)
            {
                if (!skeletonAnimation.state.ToString().Equals(strHit))
                {
                    controlSke.robotIdle();
                }

            }
            if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.BLOCK)
            {
                if (!skeletonAnimation.state.ToString().Equals(strBlock))
                {
                    controlSke.robotIdle();
                }

            }
            if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK1)
            {
                // During the approach and the 0.2 s wind-up, idle or move is playing rather than
                // attack; without this guard the robot would be forced to idle and its weapon
                // hidden before it fires.
                if (!checkMoveAttack1)
                {
                    if (!skeletonAnimation.state.ToString().Equals(strAttack1))
                    {
                        controlSke.robotIdle();
                        if (objectAttack1 != null)
                        {
                            objectAttack1.SetActive(false);
                        }
                    }
                }
            }
            if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK2)
            {
                if (!skeletonAnimation.state.ToString().Equals(strAttack2))
                {
                    controlSke.robotIdle();

                    if (objectAttack2 != null)
                    {
                        objectAttack2.SetActive(false);
                    }
                }
            }

        }

    }


    public void skeHit()
    {
        // An interrupted attack stops its pending coroutine, clears the flag, turns back on the
        // flip checks the approach switched off, and hides the weapon.
        if (objectAttack1 != null)
        {
            InfoWeapon infoWeapon = objectAttack1.GetComponent<InfoWeapon>();
            if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA)
            {
            }
            else if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.CAN_CHIEN)
            {
            }
            StopAllCoroutines();
            checkMoveAttack1 = false;
            controlSke.canCheckFlipSke = true;
            objectAttack1.SetActive(false);
        }
        if (!strHit.Equals(""))
        {
            // Plays once, and the new track entry goes to the controller.
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, false));
        }
    }
    public void skeMove()
    {
        if (!strMove.Equals(""))
        {
            // Move loops, unlike the one-shot states.
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strMove, true));
        }
    }
 
    public void skeJump()
    {
        if (!strJump.Equals(""))
        {
            controlSke.setTrackSke( skeletonAnimation.state.SetAnimation(0, strJump, false));
        }
    }
    public void skeDie()
    {
        // Stopping coroutines first keeps a pending attack from showing a weapon after death.
        StopAllCoroutines();
        SoundManager.Instance.enemyDie();
        if (objectAttack1 != null  && objectAttack1.activeSelf)
        {
            objectAttack1.SetActive(false);
        }

        if (objectAttack2 != null && objectAttack2.activeSelf)
        {
            objectAttack2.SetActive(false);
        }
        if (!strDie.Equals(""))
        {
            controlSke.setTrackSke( skeletonAnimation.state.SetAnimation(0, strDie, false));
        }

        // The clone takes the robot's position and parent, then the robot is hidden; without
        // componentDie the robot stays active.
        if (componentDie != null) {
            GameObject objDie =  Instantiate(componentDie);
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
                // Ranged weapons are aimed and fired at the target; melee weapons are only shown.
                StartCoroutine(actionAttack1(infoWeapon));
            }
            else if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.CAN_CHIEN)
            {
                StartCoroutine(actionAttack1CanChien(infoWeapon));
            }

            // The coroutine runs up to its first wait before this line, so the damage is set
            // before the weapon is shown.
            infoWeapon.indexDam = controlSke.damAttack1;
        }
    }

    private float changeGocBan(float kc2Object, float kcDoCao2Object)
    {
        // Angle in degrees of the vector (kc2Object, kcDoCao2Object); for (-3, 3), Atan2(3, -3)
        // gives 135°.
        return Mathf.Atan2(kcDoCao2Object, kc2Object) * Mathf.Rad2Deg;
    }

    private IEnumerator actionAttack1(InfoWeapon infoWeapon)
    {
        checkMoveAttack1 = true;
        if (indexThongMinh == 3)
        {
            // The integer Random.Range excludes 10, so the extra height is 0.0 to 0.9 in tenths;
            // the target spot is the enemy's x + 6, y + 0.1 + that offset.
            float indexRd = UnityEngine.Random.Range(0, 10) / 10.0f;
            Vector3 vectorMove = new Vector3(controlSke.enemyTarget.transform.position.x + 6f, controlSke.enemyTarget.transform.position.y + 0.1f + indexRd, controlSke.enemyTarget.transform.position.z);
            iTween.MoveTo(controlSke.gameObject, iTween.Hash("position", vectorMove, "time",timeMoveAttack1, "easetype", iTween.EaseType.linear));
            // Flip checks are off and the skeleton unflipped so the robot keeps one facing while
            // it slides.
            controlSke.canCheckFlipSke = false;
            skeletonAnimation.skeleton.flipX = false;
            controlSke.robotMove();
            yield return new WaitForSeconds(timeMoveAttack1);
        }

        if (!strAttack1.Equals(""))
        {
            // Resetting to the idle setup pose and applying it at once gives the attack a clean
            // start; robotFlip then turns the robot before the 0.2 s wind-up.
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

        // Clearing the flag lets the per-frame check end the attack once its animation stops.
        checkMoveAttack1 = false;
        objectAttack1.SetActive(true);
        infoWeapon.skeMain = this.gameObject;
        if (controlSke.enemyTarget != null)
        {
            // Angle of the vector from target to weapon; weapon at (10, 2) and target at (4, 2)
            // give Atan2(0, 6) = 0°.
            float gocBan = changeGocBan(objectAttack1.transform.position.x - controlSke.enemyTarget.transform.position.x,
                objectAttack1.transform.position.y - controlSke.enemyTarget.transform.position.y);
            // Aims 0.5 left of the target's x: weapon x 10, target x 4 gives distX = 10 - 3.5 =
            // 6.5.
            float distX = objectAttack1.transform.position.x - (controlSke.enemyTarget.transform.position.x - 0.5f);
            float distY = objectAttack1.transform.position.y - controlSke.enemyTarget.transform.position.y;
            float dirX = 0;
            float dirY = 0;
            // Scales the vector so its larger component has size 1: distX 6.5, distY 3 gives dirX
            // 1, dirY about 0.46, passed negated as (-1, -0.46), pointing from weapon to target;
            // distX 0 gives (0, 1).
            if (distX == 0)
            {
                dirX = 0;
                dirY = 1;
            }
            else if (distY == 0)
            {
                dirX = distX / Mathf.Abs(distX);
                dirY = 0;
            }
            else if (Mathf.Abs(distX) > Mathf.Abs(distY))
            {
                dirY = distY / Mathf.Abs(distX);
                dirX = distX / Mathf.Abs(distX);
            }
            else
            {
                dirX = (distX / Mathf.Abs(distY));
                dirY = distY / Mathf.Abs(distY);
            }
            infoWeapon.AttackWeapon(gocBan,-dirX,-dirY);
        }
      

    }
    /// <summary>
    /// Melee variant: the same approach and wind-up, then it only shows the weapon and sets its
    /// owner, with no aim or fire call.
    /// </summary>
    private IEnumerator actionAttack1CanChien(InfoWeapon infoWeapon)
    {
        checkMoveAttack1 = true;
        if (indexThongMinh == 3)
        {
            float indexRd = UnityEngine.Random.Range(0, 10) / 10.0f;
            Vector3 vectorMove = new Vector3(controlSke.enemyTarget.transform.position.x + 6f, controlSke.enemyTarget.transform.position.y + 0.1f + indexRd, controlSke.enemyTarget.transform.position.z);
            iTween.MoveTo(controlSke.gameObject, iTween.Hash("position", vectorMove, "time", timeMoveAttack1, "easetype", iTween.EaseType.linear));
            controlSke.canCheckFlipSke = false;
            skeletonAnimation.skeleton.flipX = false;
            controlSke.robotMove();
            yield return new WaitForSeconds(timeMoveAttack1);
        }

        if (!strAttack1.Equals(""))
        {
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
        objectAttack1.SetActive(true);

        infoWeapon.skeMain = this.gameObject;
    }

    public void skeAttack2()
    {
        if (objectAttack2 != null)
        {
            // Shown at once with the controller's second damage; the per-frame check hides it when
            // the second attack animation ends.
            objectAttack2.SetActive(true);
            InfoWeapon infoWeapon = objectAttack2.GetComponent<InfoWeapon>();

            infoWeapon.indexDam = controlSke.damAttack2;
        }
        if (!strAttack2.Equals(""))
        {
            controlSke.setTrackSke( skeletonAnimation.state.SetAnimation(0, strAttack2, false));
        }
    }
    public void skeBlock()
    {
        if (!strBlock.Equals(""))
        {
            controlSke.setTrackSke( skeletonAnimation.state.SetAnimation(0, strBlock, false));
        }
    }
    public void skeIdle()
    {
        if (!strIdle.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strIdle, true));
        }
    }
    public void skeFlip()
    {
        if (skeletonAnimation != null)
        {
            // Mirrors the skeleton to match the controller's checkFlip flag.
            skeletonAnimation.skeleton.flipX = controlSke.checkFlip;
        }
    }
}
