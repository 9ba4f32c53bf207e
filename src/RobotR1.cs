/*
 * Drives a Spine-animated robot for a ControlRobot on the same object: the controller calls the
 * ske* methods to start each state's animation and gets the track entry back through setTrackSke.
 * Each frame the state check returns the robot to idle once a hit, block or attack animation has
 * stopped playing, and hides that attack's object. Attacks fire in the same call that starts their
 * animation, with no approach move or waiting.
 */
using UnityEngine;
using Spine.Unity;
public class RobotR1 : MonoBehaviour
{
    /// <summary>
    /// Cached in Start; the state check and skeFlip do nothing while it is null.
    /// </summary>
    private SkeletonAnimation skeletonAnimation;
    public GameObject objectAttack1;
    public GameObject objectAttack2;
    public GameObject componentDie;
    private ControlRobot controlSke;
    /// <summary>
    /// Animation names per state; an empty name makes the matching ske* method play nothing, so
    /// death and block play no animation.
    /// </summary>
    private string strHit = "hit";
    private string strMove = "run";
    private string strWalk = "walk";
    private string strIdle = "stand";
    private string strJump = "jump";
    private string strAttack1 = "attack";
    private string strAttack2 = "attack";
    private string strDie = "";
    private string strBlock = "";
    private string strEmpty = "<none>";


    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        controlSke = GetComponent<ControlRobot>();
        // Raises the controller's setupSke flag once both components are cached.
        controlSke.setupSke = true;
    }
    void Update()
    {

        updateTrangThaiSke();
    }

    private void updateTrangThaiSke()
    {


        if (skeletonAnimation != null && controlSke != null)
        {
            // The same idle fallback as the state check in RobotN3, but the first attack needs no
            // guard flag because its animation starts in the same call as its weapon.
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
                if (!skeletonAnimation.state.ToString().Equals(strAttack1))
                {
                    controlSke.robotIdle();
                    if (objectAttack1 != null)
                    {
                        objectAttack1.SetActive(false);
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
        if (!strHit.Equals(""))
        {
            controlSke.setTrackSke( skeletonAnimation.state.SetAnimation(0, strHit, false));
        }
    }
    public void skeMove()
    {
        if (!strMove.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strMove, true));
        }
    }
  
    public void skeJump()
    {
        if (!strJump.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strJump, false));
        }
    }
    public void skeDie()
    {
        // Stops coroutines and hides any shown weapon objects before the death animation and
        // clone.
        StopAllCoroutines();
        if (objectAttack1 != null && objectAttack1.activeSelf)
        {
            objectAttack1.SetActive(false);
        }

        if (objectAttack2 != null && objectAttack2.activeSelf)
        {
            objectAttack2.SetActive(false);
        }
        if (!strDie.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strDie, false));
        }

        // The clone takes the robot's position and parent, then the robot is hidden; without
        // componentDie it stays active.
        if (componentDie != null)
        {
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
            // Damage is copied before the weapon is shown or fired.
            infoWeapon.indexDam = controlSke.damAttack1;
            if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA)
            {
                // Ranged weapons are shown, given this robot as owner and fired with no aim
                // arguments; melee weapons are only shown.
                objectAttack1.SetActive(true);
                infoWeapon.skeMain = this.gameObject;
                infoWeapon.AttackWeapon();
            }
            else if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.CAN_CHIEN)
            {
                objectAttack1.SetActive(true);
            }
        }
        if (!strAttack1.Equals(""))
        {
            // The attack animation starts after the weapon; the per-frame check hides the weapon
            // once this animation stops.
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack1, false));
        }
    }
    public void skeAttack2()
    {
        if (objectAttack2 != null)
        {
            // Shown at once with the controller's second damage, and hidden by the state check
            // when the second attack ends.
            objectAttack2.SetActive(true);
            InfoWeapon infoWeapon = objectAttack2.GetComponent<InfoWeapon>();

            infoWeapon.indexDam = controlSke.damAttack2;
        }
        if (!strAttack2.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack2, false));
        }
    }
    public void skeBlock()
    {
        if (!strBlock.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strBlock, false));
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
