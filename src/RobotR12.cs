/*
 * Drives a Spine-animated robot enemy that only reacts to its ControlRobot. Each frame, when the
 * controller's state and the playing clip disagree, it returns the robot to idle and hides any
 * attack object. The public ske* methods play clips on track 0 and pass each track entry to
 * setTrackSke. Attack1 plays its clip whatever the weapon, and a ranged weapon fires 0.2 s later
 * from a coroutine that hit and death cancel. Death plays a sound, destroys a showing attack2
 * object and replaces the robot with the death prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;

public class RobotR12 : MonoBehaviour
{
    SkeletonAnimation skeletonAnimation;

    public GameObject objectAttack1;

    public GameObject objectAttack2;

    public GameObject componentDie;

    ControlRobot controlSke;

    /// <summary>
    /// Played once when a ranged attack1 is about to fire. It needs an AudioSource on this object.
    /// </summary>
    public AudioClip s_FireBullet;

    public AudioClip s_StepBullet;

    /// <summary>
    /// Animation names. An empty string makes the matching ske* method set no clip.
    /// </summary>
    string strHit = "hit";
    string strMove = "move";
    string strWalk = "";
    string strIdle = "stand";
    string strJump = "";

    string strAttack1 = "attack";
    string strAttack2 = "attack";

    string strDie = "";
    string strBlock = "";
    string strEmpty = "<none>";

    // Call this method so animations are able to be set.
    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        controlSke = GetComponent<ControlRobot>();
        controlSke.setupSke = true;
    }

    private void Update()
    {
        // State checks run once per rendered frame.
        updateTrangThaiSke();
    }

    private void updateTrangThaiSke()
    {
        // Both references stay null until Start, so any earlier frame skips the checks.
        if (skeletonAnimation != null && controlSke != null)
        {
            // AnimationState's string form names the clip on its track, so once something replaces
            // hit while the state is still HIT, the robot returns to idle.
            if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.HIT
            && !skeletonAnimation.state.ToString().Equals(strHit))
            {
                controlSke.robotIdle();
            }

            // strBlock is empty, so this comparison does not match and a BLOCK state falls back to
            // idle.
            if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.BLOCK
            && !skeletonAnimation.state.ToString().Equals(strBlock))
            {
                controlSke.robotIdle();
            }

            // No approach move comes before attack1 in this class, and skeAttack1 sets the clip
            // immediately, so this check needs no guard flag.
            if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK1
            && !skeletonAnimation.state.ToString().Equals(strAttack1))
            {
                controlSke.robotIdle();
                if (objectAttack1 != null)
                {
                    objectAttack1.SetActive(false);
                }
            }

            if (controlSke.type_state == ControlRobot.TYPE_STATE_ROBOT.ATTACK2
            && !skeletonAnimation.state.ToString().Equals(strAttack2))
            {
                controlSke.robotIdle();
                if (objectAttack2 != null)
                {
                    objectAttack2.SetActive(false);
                }
            }
        }

    }

    public void skeHit()
    {
        // Cancels a pending shot before the weapons are hidden and the hit clip plays.
        StopAllCoroutines();
        if (objectAttack1 != null && objectAttack1.activeSelf)
        {
            objectAttack1.SetActive(false);
        }
        if (objectAttack2 != null && objectAttack2.activeSelf)
        {
            objectAttack2.SetActive(false);
        }
        if (!strHit.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, false));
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
        StopAllCoroutines();

        // Uses the shared SoundManager instance rather than this object's AudioSource.
        SoundManager.Instance.enemyDie();

        // Destroyed only while it is showing. A hidden attack2 object is left in place.
        if (objectAttack2 != null && objectAttack2.activeSelf)
        {
            GameObject.Destroy(objectAttack2);
        }

        if (!strDie.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strDie, false));
        }

        // The copy takes this robot's position and parent, and only then is this robot
        // deactivated.
        if (componentDie != null)
        {
            GameObject objDie = Instantiate(componentDie);
            objDie.transform.position = transform.position;
            objDie.SetActive(true);

            objDie.transform.parent = transform.parent;

            gameObject.SetActive(false);
        }
    }

    private IEnumerator actionAttack1(InfoWeapon infoWeapon)
    {
        if (s_FireBullet != null)
        {
            GetComponent<AudioSource>().clip = s_FireBullet;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().Play();
        }
        // set še bắn
        yield return new WaitForSeconds(0.2f);
        objectAttack1.SetActive(true);
        infoWeapon.skeMain = gameObject;
        // Called without aim values, unlike a version that receives an angle and a direction.
        infoWeapon.AttackWeapon();
    }

    public void skeAttack1()
    {
        if (objectAttack1 != null)
        {
            var infoWeapon = objectAttack1.GetComponent<InfoWeapon>();
            // BAN_XA fires through the delayed coroutine, while TAY shows the weapon at once.
            if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.BAN_XA)
            {
                StartCoroutine(actionAttack1(infoWeapon));
            }
            else if (infoWeapon.type_weapon == InfoWeapon.TYPE_WEAPON.TAY)
            {
                objectAttack1.SetActive(true);
            }
            // This runs after StartCoroutine returns but still before the shot, since the
            // coroutine waits 0.2 s first.
            infoWeapon.indexDam = controlSke.damAttack1;
        }
        // The attack clip plays for every weapon type, and also when there is no weapon object.
        if (!strAttack1.Equals(""))
        {
            controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttack1, false));
        }
    }

    public void skeAttack2()
    {
        if (objectAttack2 != null)
        {
            // The weapon is shown at once, and damage is only set when it carries an InfoWeapon.
            objectAttack2.SetActive(true);
            var infoWeapon = objectAttack2.GetComponent<InfoWeapon>();
            if (infoWeapon != null)
            {
                infoWeapon.indexDam = controlSke.damAttack2;
            }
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
            // Facing follows the inverse of controlSke.checkFlip: when checkFlip is true, flipX is
            // false.
            skeletonAnimation.skeleton.flipX = !controlSke.checkFlip;
        }
    }
}
