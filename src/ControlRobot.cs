/*
 * Runs one enemy robot's AI and damage handling. Each physics step it measures the horizontal
 * distance to ControlCreate.diemCanBang, turns attack permission on or off by range, rolls timed
 * random chances to attack, and turns the skeleton to face the target. Animations are played by
 * sending the configured method names to sendMessageTarget, and each robotX method also sets
 * type_state. Incoming weapons reach checkHitFromSke through the trigger and collision callbacks,
 * which may roll a block, subtract damage, update the health bars, push the robot back or kill it.
 * Robots whose typeMove is BAY_BAN first run an iTween ping-pong patrol, which stops once the
 * target comes within 2.6 units.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class ControlRobot : MonoBehaviour
{
    public enum ID_NAME_ROBOT
    {
        N1, N2, N3, R1, R2, R3, R4, D1, D2, D3, Boss1, S1, R5, R6, SU1, Boss2, R7, R8, S5, SU2, Boss3, S01, R9, R10, SU4, R11, R12,S6,SU5, Boss4,  R13, R14,S7,SU6, Boss5, S1M1, S1M2,S1M3,S1M4,S1M5,S2M1,S2M2,S2M3,S2M4,S2M5
       
    }

    public enum TYPE_STATE_ROBOT
    {
        RUN, WALD, JUMP, ATTACK1, ATTACK2, BLOCK, HIT, IDEL, DIE
    }

    public enum TYPE_WALL
    {
        DIBO, BAY_BAN, BOOS_DIBO, BOSS_BAY, BAY_SU
    }

    /// <summary>
    /// Its ToString() is the key every RobotPrefs lookup in setupRobotTuTA uses to load this
    /// robot's base stats.
    /// </summary>
    public ID_NAME_ROBOT idNameRobot = ID_NAME_ROBOT.R1;
    public TYPE_STATE_ROBOT type_state = TYPE_STATE_ROBOT.IDEL;
    public TYPE_WALL typeMove;
    /// <summary>
    /// The SendMessage method names are sent to sendMessageTarget by DoSendMessage; an empty name
    /// skips both the message and the skeleton pose reset.
    /// </summary>
    public string SendMessageAttack1MethodName = string.Empty;
    public string SendMessageAttack2MethodName = string.Empty;
    public string SendMessageJumpMethodName = string.Empty;
    public string SendMessageIdleMethodName = string.Empty;
    public string SendMessageMoveMethodName = string.Empty;
    public string SendMessageHitMethodName = string.Empty;
    public string SendMessageBlockMethodName = string.Empty;
    public string SendMessageDieMethodName = string.Empty;
    public string SendMessageFlipMethodName = string.Empty;
    public Vector2 speed = new Vector2(1, 1);
    public int tileHpGian = 20;
    /// <summary>
    /// fullHp is set to the scaled hp in setupRobotTuTA and is the denominator for the enemy bar
    /// fraction, so it must be set before the first hit.
    /// </summary>
    public int fullHp = 1;
    public int hp = 1;
    public GameObject sendMessageTarget;
    public GameObject enemyTarget;
    public GameObject objectMyRobot;
    public GameObject objectCheckLandT;
    private SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// The jump phase flags: checkNhayLen is true while the jump timer in updateNhayLen runs, and
    /// checkRoiXuong is true while falling, which makes UpdateRoiXuong set inputY to -1.
    /// </summary>
    private bool checkNhayLen = false;
    private bool checkRoiXuong = true;
    private float inputX = 0.0F;
    private float inputY = 0.0F;
    /// <summary>
    /// This is an absolute difference of x positions only; height is ignored. It is recomputed
    /// every FixedUpdate and compared against the three range fields below.
    /// </summary>
    public float rangeToEnemy;
    public float rangeBlock = 2.5f;
    public float rangeAttack1 = 2.5f;
    public float rangeAttack2 = 2.5f;
    /// <summary>
    /// This is the number of seconds countTimeProbabilityBlock must reach before updateCanBlock
    /// sets canBlock again.
    /// </summary>
    public float timeActiveBlockProbability = 3f;
    public float rangePushBackHit = 1.5f;
    public float rangePushBackBlock = 1f;
    public float timeBackPushBack = 0.5f;
    /// <summary>
    /// The serialized values of both attack timers are replaced by RobotPrefs.getSpeed and
    /// getSpeed2 in setupRobotTuTA.
    /// </summary>
    public float timeActiveAttack1Probability = 10;
    public float timeActiveAttack2Probability = 10;
    public float spaceLeoLenDc = 0.25f;
    /// <summary>
    /// robotBlock copies this into countTimeBlock, which updateTimeBlockActions counts down only
    /// while type_state is BLOCK.
    /// </summary>
    public float timeBlock = 3f;
    public int damAttack1 = 1;
    public int damAttack2 = 1;
    public int score = 1;
    //bool
    private bool canHit = true;
    private bool canBlock = false;
    private bool canIdle = false;
    private bool canJump = false;
    private bool canMove = false;
    private bool canAttack1 = false;
    private bool canAttack2 = false;
    /// <summary>
    /// actionJump clears this, and only landing on a LandTideScript collider sets it back, so the
    /// robot gets one jump per landing.
    /// </summary>
    private bool checkActionJump = true;
    /// <summary>
    /// probabilityBlock is a percent chance from 0 to 100 per incoming hit; 0 disables blocking
    /// entirely.
    /// </summary>
    public int probabilityBlock = 0;
    public float timeJumpMax = 1;
    private float countTimeJump = 0;
    public float timeNextHit;
    public int probabilityAttack1 = 0;
    public int probabilityAttack2 = 0;
    public Spine.TrackEntry trackEntrySke;
    public float countTimeBlock;
    public bool setupSke = false;
    public bool checkFlip = false;
    private float countTimeNextHit = 0;
    /// <summary>
    /// The block timer starts at 5, so with the default timeActiveBlockProbability of 3 the first
    /// updateCanBlock already enables blocking.
    /// </summary>
    private float countTimeProbabilityBlock = 5f;
    private float countTimeProbabilityAttack1 = 0;
    private float countTimeProbabilityAttack2 = 0;
    public bool canCheckFlipSke = true;
    /// <summary>
    /// robotDie clears canDie so later hits are ignored; setupRobotTuTA sets it again.
    /// </summary>
    bool canDie = true;
    public bool isTiepDat = false;
    public InfoEnemyBar infoBarEnemy;
    public AudioClip s_attackHit;
    /// <summary>
    /// This is cached in Start. SetHitOrBlockDayLui and robotDie read it without a null check, so
    /// they need the component to be present.
    /// </summary>
    MoTaVatThe moTaVatTheCuaMinh;

    /// <summary>
    /// isNhanRoi is true while the iTween patrol from actionNhanRoi runs; FixedUpdate then skips
    /// all AI and only watches the distance.
    /// </summary>
    bool isNhanRoi = false;
    float rangeNhanRoi = 1.3f;
    float timeMoveNhanRoi = 1;
    bool moveLui = true;
    float xStartMove;
    float xEndMove;
    float heightJumpNow;

    /// <summary>
    /// setupRobotTuTA runs before the skeleton is cached, and the block of lines after it caches
    /// the components that the hit and death code read.
    /// </summary>
    void Start()
    {
        setupRobotTuTA();
        skeletonAnimation = this.GetComponent<SkeletonAnimation>();
        trackEntrySke = skeletonAnimation.state.GetCurrent(0);
        moTaVatTheCuaMinh = this.gameObject.GetComponent<MoTaVatThe>();
        // The attack range checks do nothing while enemyTarget is null, so this assignment is what
        // enables attacking.
        enemyTarget = ControlCreate.player;
        if (typeMove==TYPE_WALL.BAY_BAN)
        {
            actionNhanRoi();
        }
        
    }

    public void setupRobotTuTA()
    {
        countTimeProbabilityAttack1 = 0;
        countTimeProbabilityAttack2 = 0;
        isTiepDat = false;
        hp = RobotPrefs.getHealth(idNameRobot.ToString());
        // Health is scaled by map index and level. Example: base 10, indexMap1 2, lvMap 3 gives 10
        // * (0.2 + 1) * 3 = 36. The cast truncates any fraction.
        hp =(int) (hp*((CreateMapDuoiDat.indexMap1*0.1f+1)*CreateMapDuoiDat.lvMap));
        score = RobotPrefs.getScore(idNameRobot.ToString());
        timeActiveAttack1Probability =RobotPrefs.getSpeed(idNameRobot.ToString());
        timeActiveAttack2Probability =RobotPrefs.getSpeed2(idNameRobot.ToString());
        int indexLvEnemy = 0;
        // Non-BOOS_DIBO robots get a random level; Random.Range with ints excludes its maximum.
        // For lvMap 5 the level is 2 to 5, for lvMap 2 it is 1 to 2, and BOOS_DIBO uses lvMap
        // exactly.
        if (typeMove!=TYPE_WALL.BOOS_DIBO)
        {
            if (CreateMapDuoiDat.lvMap > 3)
            {
                indexLvEnemy = Random.Range(CreateMapDuoiDat.lvMap - 3, CreateMapDuoiDat.lvMap + 1);
            }
            else
            {
                indexLvEnemy = Random.Range(1, CreateMapDuoiDat.lvMap + 1);
            }
        }
        else
        {
            indexLvEnemy = CreateMapDuoiDat.lvMap;
        }
        damAttack1 = RobotPrefs.getAttack(idNameRobot.ToString());
        // Damage grows 5% per level. Example: base 20 at level 4 gives 20 * 1.2 = 24.
        damAttack1 = (int)(damAttack1 * (indexLvEnemy*0.05f+1));
        damAttack2 = RobotPrefs.getAttack2(idNameRobot.ToString());
        damAttack2 = (int)(damAttack2 * (indexLvEnemy * 0.05f + 1));

        // This is copied after scaling so the enemy bar fraction hp / fullHp starts at exactly 1.
        fullHp = hp;
        if (objectCheckLandT != null)
        {
            objectCheckLandT.SetActive(false);
        }
        type_state = TYPE_STATE_ROBOT.IDEL;
        if (setupSke)
        {
            robotIdle();
        }
        canDie = true;
        // Only Boss_Enemy robots size the shared ControlUi heart bar, which setHeart later updates
        // from checkHitFromSke.
        if (this.GetComponent<MoTaVatThe>().scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
        {
            ControlUi.Instance.setUpHeartBar(fullHp);
        }
        if (infoBarEnemy != null)
        {
            infoBarEnemy.setupLvl(indexLvEnemy);
            infoBarEnemy.setupBlood(1);
        }
    }

    void FixedUpdate()
    {
      

        // In the tutorial, the first time any robot comes within 3 units of diemCanBang the flag
        // is set and the tutorial opens, so this fires only once.
        if (ControlCreate.isTutorial && !ControlCreate.thayMucTieuDauTien)
        {
            rangeToEnemy = Mathf.Abs(objectMyRobot.transform.position.x - ControlCreate.diemCanBang.transform.position.x);
            if (rangeToEnemy<3)
            {
                ControlCreate.thayMucTieuDauTien = true;
                ControlCreate.Instance.tutorialgamplay.gameObject.SetActive(true);
                ControlCreate.Instance.tutorialgamplay.setThaBom();
            }
        }
        if (!isNhanRoi)
        {
            inputX = 0;
            inputY = 0;
            if (ControlCreate.diemCanBang != null)
            {
                // A sleeping Rigidbody is woken each step so forces, such as the pushback from
                // SetHitOrBlockDayLui, keep acting on it.
                if (this.GetComponent<Rigidbody>() != null)
                {
                    if (this.GetComponent<Rigidbody>().IsSleeping())
                    {
                        this.GetComponent<Rigidbody>().WakeUp();
                    }
                }
                rangeToEnemy = Mathf.Abs(objectMyRobot.transform.position.x - ControlCreate.diemCanBang.transform.position.x);
            }
            if (ControlCreate.diemCanBang != null)
            {
                updateCanHit();
                updateHit();
                updateCheckDie();
                // The range permission is refreshed before each attack roll. Attack1 is checked
                // first, and when it rolls it also zeroes the attack2 timer, so attack2 must wait
                // a full interval again.
                if (type_state != TYPE_STATE_ROBOT.DIE)
                {
                    updateCanAttack1();
                    if (canAttack1)
                    {
                        updateAttack1();
                    }
                    updateCanAttack2();
                    if (canAttack2)
                    {
                        updateAttack2();
                    }
                    updateCanBlock();
                    updateFlipRobot();
                }
            }
            // The block countdown and jump phases run even when diemCanBang is missing.
            updateTimeBlockActions();
            //action Enemy
            UpdateRoiXuong();
            updateNhayLen();
        }else
        {
            rangeToEnemy = Mathf.Abs(objectMyRobot.transform.position.x - ControlCreate.diemCanBang.transform.position.x);
            // The patrol ends once the target is within 2.6 units. Clearing checkFlip makes the
            // next updateFlipRobot compare facing afresh, and iTween.Stop halts the ping-pong
            // movement.
            if (rangeToEnemy<2.6f)
            {
                isNhanRoi = false;
                checkFlip = false;
                iTween.Stop(gameObject);
            }
        }
    }

    public void setTrackSke(TrackEntry trackEntryNew)
    {
        trackEntrySke = trackEntryNew;
    }

    /// <summary>
    /// Only the countdown happens here, and it stops at zero or just below. Nothing in this method
    /// changes type_state, so BLOCK persists until another robotX call replaces it.
    /// </summary>
    void updateTimeBlockActions()
    {
        if (type_state == TYPE_STATE_ROBOT.BLOCK)
        {
            if (countTimeBlock > 0)
            {
                countTimeBlock -= Time.deltaTime;
            }
        }

    }

    void UpdateRoiXuong()
    {
        if (checkRoiXuong)
        {
            inputY = -1;
        }
        else
        {
            if (skeletonAnimation.state.ToString().Equals("<none>"))
            {
                robotIdle();
            }
            if (checkNhayLen)
            {
                inputY = 0;
            }
            else
            {
                inputY = 0;
            }
        }
    }

    /// <summary>
    /// The "jump" animation plays directly on track 0 without SendMessage, and type_state is left
    /// unchanged.
    /// </summary>
    public void actionJump()
    {
        if (!checkNhayLen && checkActionJump)
        {
            checkActionJump = false;
            checkNhayLen = true;
            checkRoiXuong = false;
            skeletonAnimation.state.SetAnimation(0, "jump", false);
        }
    }

    /// <summary>
    /// The rise lasts timeJumpMax seconds, then switches to falling. Example: timeJumpMax 1 with a
    /// 0.02 s step gives about 50 rising steps. heightJumpNow is the per-step rise, deltaTime *
    /// speed.y.
    /// </summary>
    void updateNhayLen()
    {
        if (checkNhayLen)
        {
            if (countTimeJump < timeJumpMax)
            {
                countTimeJump += Time.deltaTime;
                heightJumpNow = Time.deltaTime * speed.y;
            }
            else
            {
                checkNhayLen = false;
                checkRoiXuong = true;
                countTimeJump = 0;
                heightJumpNow = 0;
            }
        }
    }

    /// <summary>
    /// checkFlip records whether the target is to the left, so robotFlip is sent only when the
    /// target crosses sides. An equal x counts as right.
    /// </summary>
    public void updateFlipRobot()
    {
        if (ControlCreate.diemCanBang != null)
        {
            if (canCheckFlipSke && !checkFlip)
            {
                if (ControlCreate.diemCanBang.transform.position.x < this.transform.position.x)
                {
                    checkFlip = true;
                    robotFlip();
                }
            }
            else if (canCheckFlipSke && checkFlip)
            {
                if (ControlCreate.diemCanBang.transform.position.x >= this.transform.position.x)
                {
                    checkFlip = false;
                    robotFlip();
                }
            }
          
        }
    }



    /// <summary>
    /// The timer runs only while canBlock is false. Once it reaches the threshold it resets and
    /// enables blocking until robotBlock consumes it.
    /// </summary>
    void updateCanBlock()
    {
        if (!canBlock)
        {
            if (countTimeProbabilityBlock >= timeActiveBlockProbability)
            {
                countTimeProbabilityBlock = 0;
                canBlock = true;
            }
            else
            {
                countTimeProbabilityBlock += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// This is called only from checkHitFromSke when a hit arrives. A roll of 0..99 &lt;= p-1 gives
    /// p percent: p 30 passes on rolls 0..29. A failed roll resets the timer but leaves canBlock
    /// true, so the next hit rolls again.
    /// </summary>
    void updateBlock()
    {
        if (probabilityBlock != 0)
        {
            if (canBlock)
            {
                countTimeProbabilityBlock = 0;
                int roll = Random.Range(0, 100);
                if (roll <= probabilityBlock - 1)
                {
                    robotBlock();
                }
            }
        }
    }

    void updateCanHit()
    {

    }

    /// <summary>
    /// This is the hit cooldown: after robotHit, hits are ignored until timeNextHit seconds have
    /// accumulated.
    /// </summary>
    void updateHit()
    {
        if (!canHit)
        {
            if (countTimeNextHit < timeNextHit)
            {
                countTimeNextHit += Time.deltaTime;
            }
            else
            {
                countTimeNextHit = 0;
                canHit = true;
            }
        }
    }

    void updateCheckDie()
    {

    }


    /// <summary>
    /// While alive and targeting, both branches amount to canAttack1 = rangeToEnemy &lt;=
    /// rangeAttack1. A null enemyTarget, set by pauseAttack, freezes the current value.
    /// </summary>
    void updateCanAttack1()
    {
        if (enemyTarget != null)
        {
            if (type_state != TYPE_STATE_ROBOT.DIE)
            {
                if (canAttack1)
                {
                    if (rangeToEnemy > rangeAttack1)
                    {
                        canAttack1 = false;
                    }
                }
                else
                {
                    if (rangeToEnemy <= rangeAttack1)
                    {
                        canAttack1 = true;
                    }
                }
            }
            else
            {
                canAttack1 = false;
            }
        }
    }

    void updateCanAttack2()
    {
        if (enemyTarget != null)
        {
            if (type_state != TYPE_STATE_ROBOT.DIE)
            {
                if (canAttack2)
                {
                    if (rangeToEnemy > rangeAttack2)
                    {
                        canAttack2 = false;
                    }
                }
                else
                {
                    if (rangeToEnemy <= rangeAttack2)
                    {
                        canAttack2 = true;
                    }
                }
            }
            else
            {
                canAttack2 = false;
            }
        }
    }

    /// <summary>
    /// This is only called while canAttack1 is true, so the timer fills only while in range. After
    /// the interval it rolls once and resets. Example: interval 2 s, probabilityAttack1 50, gives a
    /// coin flip every 2 s in range.
    /// </summary>
    void updateAttack1()
    {
        if (probabilityAttack1 != 0)
        {
            if (countTimeProbabilityAttack1 >= timeActiveAttack1Probability)
            {
                if (canAttack1)
                {
                    countTimeProbabilityAttack1 = 0;
                    countTimeProbabilityAttack2 = 0;
                    int roll = Random.Range(0, 100);
                    if (roll <= probabilityAttack1 - 1)
                    {
                        robotAttack1();
                    }
                }
            }
            else
            {
                countTimeProbabilityAttack1 += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// This mirrors updateAttack1, and likewise resets both timers, so one attack roll always
    /// delays the other.
    /// </summary>
    void updateAttack2()
    {
        if (probabilityAttack2 != 0)
        {
            if (countTimeProbabilityAttack2 >= timeActiveAttack2Probability)
            {
                if (canAttack2)
                {
                    countTimeProbabilityAttack2 = 0;
                    countTimeProbabilityAttack1 = 0;
                    int roll = Random.Range(0, 100);
                    if (roll <= probabilityAttack2 - 1)
                    {
                        robotAttack2();
                    }
                }
            }
            else
            {
                countTimeProbabilityAttack2 += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// This is the single damage path. It takes only AttackPlayer objects carrying InfoWeapon, and
    /// only while canHit and canDie hold. It first may roll a block; then it either applies damage
    /// with a hit reaction or, when blocking, just shows the impact effect and pushes back.
    /// </summary>
    void checkHitFromSke(Collider col)
    {
        if (canHit && canDie)
        {
            MoTaVatThe moTaVatThe = col.gameObject.GetComponent<MoTaVatThe>();
            if (moTaVatThe != null)
            {
                if (moTaVatThe.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.AttackPlayer)
                {
                    InfoWeapon infoWeapon = col.gameObject.GetComponent<InfoWeapon>();
                    if (infoWeapon != null)
                    {
                        CompponenRobot robotPart = col.gameObject.GetComponent<CompponenRobot>();
                        //------check xử lý Block
                        if (moTaVatTheCuaMinh != null)
                        {
                            // A Boss_Enemy in the middle of an attack does not roll for a block.
                            if (moTaVatTheCuaMinh.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
                            {
                                if (type_state == TYPE_STATE_ROBOT.ATTACK2 || type_state == TYPE_STATE_ROBOT.ATTACK1)
                                {

                                }
                                else
                                {
                                    updateBlock();
                                }
                            }
                            else
                            {
                                updateBlock();
                            }
                        }
                        else
                        {
                            updateBlock();
                        }
                      
                        // Once type_state is BLOCK, every hit is absorbed without damage until
                        // some other state is set; the countdown alone does not end it.
                        if (type_state != TYPE_STATE_ROBOT.BLOCK)
                        {
                            if (infoWeapon.indexDam > 0)
                            {
                                hp -= infoWeapon.indexDam;
                                if (moTaVatTheCuaMinh != null)
                                {
                                    if (moTaVatTheCuaMinh.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
                                    {
                                        ControlUi.Instance.setHeart(hp);
                                    }
                                }
                                // Parts carrying CompponenRobot show no impact effect, and an
                                // effect that is already active is not restarted here.
                                if (robotPart == null)
                                {
                                    if (infoWeapon.diemEffectVaCham != null)
                                    {
                                        if (!infoWeapon.diemEffectVaCham.gameObject.activeSelf)
                                        {
                                            infoWeapon.diemEffectVaCham.activeDamTrung();
                                        }
                                    }
                                }
                            }

                            // Example: hp 3 hit for 5 becomes -2, so the robot dies and its score
                            // goes to the player's UI through enemyTarget.
                            if (hp <= 0)
                            {
                                robotDie();
                                if (enemyTarget != null)
                                {
                                    enemyTarget.GetComponent<ControlPlayer>().controlUI.addScore(score);
                                }
                            }
                            else
                            {
                                if (infoBarEnemy != null)
                                {
                                    // Example: hp 18 of fullHp 36 gives a bar fraction of 0.5; the
                                    // float cast avoids integer division to 0.
                                    infoBarEnemy.setupBlood((float)hp / fullHp);
                                }

                                if (col.GetComponent<MoveScript>() != null)
                                {

                                }
                                else
                                {
                                    if (robotPart == null)
                                    {
                                        if (infoWeapon.diemEffectVaCham != null)
                                        {
                                            infoWeapon.diemEffectVaCham.activeDamTrung();
                                        }
                                        // For players P1, P3 and P4, a weapon without MoveScript
                                        // is hidden after hitting; haveParent hides its parent
                                        // instead.
                                        if (ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P1 || ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P3 || ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P4)
                                        {
                                            if (infoWeapon.haveParent)
                                            {
                                                col.transform.parent.gameObject.SetActive(false);
                                            }
                                            else {
                                                col.gameObject.SetActive(false);
                                            }
                                        }
                                    }
                                }
                                if (moTaVatTheCuaMinh != null)
                                {
                                    if (moTaVatTheCuaMinh.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
                                    {
                                        if (type_state == TYPE_STATE_ROBOT.ATTACK2 || type_state == TYPE_STATE_ROBOT.ATTACK1)
                                        {
                                            // An attacking boss keeps its animation and is not
                                            // pushed. It only starts the hit cooldown, so
                                            // following hits are ignored for timeNextHit seconds.
                                            canHit = false;
                                        }
                                        else
                                        {
                                            robotHit();
                                            SetHitOrBlockDayLui();
                                        }
                                    }
                                    else
                                    {
                                        robotHit();
                                        SetHitOrBlockDayLui();
                                    }
                                }
                                else
                                {
                                    robotHit();
                                    SetHitOrBlockDayLui();
                                }
                            }
                        }
                        else
                        {
                            if (robotPart == null)
                            {
                                if (infoWeapon.diemEffectVaCham != null)
                                {
                                    infoWeapon.diemEffectVaCham.activeDamTrung();
                                }
                            }
                            SetHitOrBlockDayLui();
                        }
                    }
                }
            }
        }
    }

    //vật lí
    void OnTriggerEnter(Collider col)
    {
        checkHitFromSke(col);
    }

    /// <summary>
    /// A solid collision counts as a possible hit and can also be a landing.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        checkHitFromSke(col.collider);

        LandTideScript landTideScript = col.gameObject.GetComponent<LandTideScript>();
        if (landTideScript != null)
        {
            if (moTaVatTheCuaMinh != null)
            {
                if (moTaVatTheCuaMinh.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
                {
                    // On a boss's first landing, the player's isThangMay is cleared and
                    // boActionBlock is called; isTiepDat makes this happen once.
                    if (!isTiepDat)
                    {
                        isTiepDat = true;
                        ControlCreate.player.GetComponent<ControlPlayer>().isThangMay = false;
                        ControlCreate.player.GetComponent<ControlPlayer>().boActionBlock();
                    }
                }
            }
            // Landing after actionJump re-enables jumping and returns the robot to idle.
            if (!checkActionJump)
            {
                checkActionJump = true;
                robotIdle();
            }
        }

       

    }

    void OnCollisionExit(Collision collisionInfo)
    {
       
    }

    /// <summary>
    /// The push is always along +x, regardless of facing, and Boss5 and Boss_Enemy robots are never
    /// pushed. Example: a DIBO robot gets (600,100) when hit and (400,100) when blocking; other
    /// movement types get 500 or 300 with no vertical part.
    /// </summary>
    void SetHitOrBlockDayLui()
    {
        if (idNameRobot!=ID_NAME_ROBOT.Boss5)
        {
            if (moTaVatTheCuaMinh.scrollTypeVatThe != MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
            {
                if (typeMove == TYPE_WALL.DIBO)
                {
                    if (type_state == TYPE_STATE_ROBOT.BLOCK)
                    {
                        this.GetComponent<Rigidbody>().AddForce(400, 100, 0);
                    }
                    else
                    {
                        this.GetComponent<Rigidbody>().AddForce(600, 100, 0);
                    }
                }
                else if (typeMove == TYPE_WALL.BAY_BAN)
                {
                    if (type_state == TYPE_STATE_ROBOT.BLOCK)
                    {
                        this.GetComponent<Rigidbody>().AddForce(300, 0, 0);
                    }
                    else
                    {
                        this.GetComponent<Rigidbody>().AddForce(500, 0, 0);
                    }
                }
                else {
                    if (type_state == TYPE_STATE_ROBOT.BLOCK)
                    {
                        this.GetComponent<Rigidbody>().AddForce(300, 0, 0);
                    }
                    else
                    {
                        this.GetComponent<Rigidbody>().AddForce(500, 0, 0);
                    }
                }
            }
        }
       
    }

    /// <summary>
    /// After sending, the skeleton is reset to its setup pose, so the receiver's animation starts
    /// from a clean pose.
    /// </summary>
    void DoSendMessage(string methodName)
    {
        if (sendMessageTarget != null && methodName.Length > 0 && methodName != string.Empty)
        {
            sendMessageTarget.SendMessage(methodName);
            skeletonAnimation.skeleton.SetToSetupPose();
        }
    }

    public void robotAttack1()
    {
        DoSendMessage(SendMessageAttack1MethodName);
        // BOOS_DIBO robots send the attack message but keep their type_state, so ATTACK1 checks
        // elsewhere do not see them as attacking.
        if (typeMove ==TYPE_WALL.BOOS_DIBO)
        {
        }else
        {
            type_state = TYPE_STATE_ROBOT.ATTACK1;
        } 
    }

    public void robotAttack2()
    {
        DoSendMessage(SendMessageAttack2MethodName);
        type_state = TYPE_STATE_ROBOT.ATTACK2;
    }

    public void robotJump()
    {
        DoSendMessage(SendMessageJumpMethodName);

        type_state = TYPE_STATE_ROBOT.JUMP;
    }

    public void robotIdle()
    {
        DoSendMessage(SendMessageIdleMethodName);
        type_state = TYPE_STATE_ROBOT.IDEL;
    }

    public void robotMove()
    {
        DoSendMessage(SendMessageMoveMethodName);
        type_state = TYPE_STATE_ROBOT.WALD;
    }

    public void robotHit()
    {
        DoSendMessage(SendMessageHitMethodName);
        canHit = false;
        type_state = TYPE_STATE_ROBOT.HIT;
    }

    public void robotBlock()
    {
        // The timer and flag are set before the message so the receiver sees the robot already in
        // BLOCK.
        countTimeBlock = timeBlock;
        canBlock = false;
        type_state = TYPE_STATE_ROBOT.BLOCK;
        DoSendMessage(SendMessageBlockMethodName);
    }

    /// <summary>
    /// The death sequence, in order: cancel pending coroutines, report the kill and raise the
    /// achievement counter (2 for bosses, 1 otherwise), drop coins equal to score, then remove this
    /// robot from the player's contact list, clearing the contact flag when the list empties.
    /// </summary>
    public void robotDie()
    {
        this.StopAllCoroutines();
        ControlCreate.Instance.setKillEnemy(transform.position.x, transform.position.y, 1);
        DoSendMessage(SendMessageDieMethodName);
        canDie = false;
        type_state = TYPE_STATE_ROBOT.DIE;
        if (this.gameObject.GetComponent<MoTaVatThe>().scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
        {
            DetailAchieve.setAchie(2, DetailAchieve.getAchie(2) + 1);
        }
        else
        {
            DetailAchieve.setAchie(1, DetailAchieve.getAchie(1) + 1);
        }


        ControlCreate.Instance.setCoinInMap(this.transform.position.x, this.transform.position.y, score);
        ControlCreate.Instance.countKillInGame++;

        SoundManager.Instance.enemyDie();
        if (moTaVatTheCuaMinh.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Enemy)
        {


            ControlCreate.player.GetComponent<ControlPlayer>().listCollEnemy.Remove(this.gameObject);
            if (ControlCreate.player.GetComponent<ControlPlayer>().listCollEnemy.Count == 0)
            {
                ControlCreate.player.GetComponent<ControlPlayer>().checkVaChamQuai = false;
            }
        }
        else if (moTaVatTheCuaMinh.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
        {

            ControlCreate.player.GetComponent<ControlPlayer>().listCollBoss.Remove(this.gameObject);

            if (ControlCreate.player.GetComponent<ControlPlayer>().listCollBoss.Count == 0)
            {
                ControlCreate.player.GetComponent<ControlPlayer>().checkVaChamBoss = false;
            }
        }


    }


    public void robotFlip()
    {
        DoSendMessage(SendMessageFlipMethodName);
    }


    /// <summary>
    /// onCompMove is called first so the robot turns before moving. The patrol moves +rangeNhanRoi
    /// over timeMoveNhanRoi seconds and back, linearly, and each leg's onComplete flips it again.
    /// </summary>
    void actionNhanRoi()
    {
        onCompMove();
        isNhanRoi = true;
        xStartMove = this.transform.position.x;
        xEndMove = this.transform.position.x + rangeNhanRoi;
        iTween.MoveBy(gameObject, iTween.Hash("x", rangeNhanRoi, "time", timeMoveNhanRoi, "onComplete", "onCompMove", "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    void onCompMove()
    {
        robotFlip();
        // The skeleton flip and checkFlip toggle together, keeping checkFlip in step with the
        // patrol direction.
        checkFlip = !checkFlip;
    }

    /// <summary>
    /// This stops any earlier wait, then clears the target so the range checks freeze with
    /// canAttack1 false. After 2 seconds doiHoiAttack restores both. A repeat call restarts the
    /// 2-second wait.
    /// </summary>
    public void pauseAttack()
    {
        this.StopAllCoroutines();
        enemyTarget = null;
        canAttack1 = false;
        StartCoroutine(doiHoiAttack());
    }

    IEnumerator doiHoiAttack()
    {
        yield return new WaitForSeconds(2.0f);
        enemyTarget = ControlCreate.player;
        canAttack1 = true;
    }

    /// <summary>
    /// After 2 seconds the boss counts as landed and the player is released and marked as facing a
    /// boss; robotDie's StopAllCoroutines cancels this if the robot dies first.
    /// </summary>
    public void daXuatHienDoiResume()
    {
        StartCoroutine(setXuatHienBossKoRoi());
    }

    IEnumerator setXuatHienBossKoRoi()
    {
        yield return new WaitForSeconds(2.0f);
        isTiepDat = true;
        ControlCreate.player.GetComponent<ControlPlayer>().isThangMay = false;
        ControlCreate.player.GetComponent<ControlPlayer>().boActionBlock();
        ControlCreate.player.GetComponent<ControlPlayer>().isBoss = true;
    }


}
