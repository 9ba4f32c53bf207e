/*
 * Runs a three-step in-game tutorial. Each set method sets the text key, places or hides
 * banTayChi, shows the matching che and btnOff objects, and records the step in indexTutor.
 * clickCloseTutorial then ends the current step. Step 1 can be closed only after a wait counted in
 * Update. Step 2 pauses play until it is closed and then uses the bomb item. Step 3 has no close
 * action here.
 */
using UnityEngine;

public class TutorialGamePlay : MonoBehaviour {
    /// <summary>
    /// Static, so the current step is shared by all instances and survives this object being
    /// deactivated.
    /// </summary>
    public static int indexTutor = 0;
    public PausePopup popupReady;
    public tk2dTextMesh textTutorial;
    public ControlUseItemInGame itemBoom;
    public GameObject banTayChi;
    public GameObject che1;
    public GameObject che2;

    private string strTutorial1 = "guide_1";
    private string strTutorial2 = "guide_2";
    private string strTutorial3 = "guide_3";

    public Vector2 vTutorial1;
    public Vector2 vTutorial2;
    public Vector2 vTutorial3;
    public ControlHand controlHand;
    private float timeWait = 1.0f;
    private bool isActiveTutor1 = false;
    private float countTimeWait = 0;
    public GameObject btnOff1;
    public GameObject btnOff2;
    public GameObject btnOff3;

    /// <summary>
    /// Hides the hand and both che objects until a step method shows them.
    /// </summary>
    void Start() {
        controlHand.gameObject.SetActive(false);
        che1.SetActive(false);
        che2.SetActive(false);
    }

    void Update() {
        // Counts down by 0.02 per frame regardless of Time.timeScale, so a timeWait of 1.0 takes
        // 50 frames before closing is allowed.
        if (indexTutor == 1) {
            if (countTimeWait > 0) {
                countTimeWait -= 0.02f;
            } else {
                isActiveTutor1 = true;
            }
        }
    }

    public void setHuongDanJumpAttack() {
        popupReady.isTutorial = true;

        textTutorial.Key = strTutorial1;

        banTayChi.SetActive(false);
        if (banTayChi.activeSelf) {
            banTayChi.transform.localPosition = new Vector3(vTutorial1.x, vTutorial1.y, banTayChi.transform.localPosition.z);
        }

        indexTutor = 1;
        countTimeWait = timeWait;
        isActiveTutor1 = false;
        btnOff1.SetActive(true);
        btnOff2.SetActive(false);
        btnOff3.SetActive(false);
    }

    public void setThaBom() {
        controlHand.gameObject.SetActive(true);
        // Index 1 falls through to the last branch of resetControlHand, which hides the hand's own
        // two che objects, while this component's che1 is shown below.
        controlHand.resetControlHand(1);
        textTutorial.Key = strTutorial2;
        banTayChi.SetActive(true);
        che1.SetActive(true);
        che2.SetActive(false);
        if (banTayChi.activeSelf) {
            banTayChi.transform.localPosition = new Vector3(vTutorial2.x, vTutorial2.y, banTayChi.transform.localPosition.z);
        }
        indexTutor = 2;
        // Freezes time and marks the game paused through ControlCreate. In this code, only
        // clickCloseTutorial during step 2 undoes this.
        Time.timeScale = 0;
        ControlCreate.stageGame = ControlCreate.STAGE_GAME.PAUSE;
        ControlCreate.isPause = 0;
        btnOff1.SetActive(false);
        btnOff2.SetActive(true);
        btnOff3.SetActive(false);
    }

    public void setFnishBoss() {
        controlHand.gameObject.SetActive(true);
        controlHand.resetControlHand(2);
        textTutorial.Key = strTutorial3;
        banTayChi.SetActive(true);
        che1.SetActive(false);
        che2.SetActive(true);
        if (banTayChi.activeSelf) {
            banTayChi.transform.localPosition = new Vector3(vTutorial3.x, vTutorial3.y, banTayChi.transform.localPosition.z);
        }
        indexTutor = 3;
        btnOff1.SetActive(false);
        btnOff2.SetActive(false);
        btnOff3.SetActive(true);
    }

    public void clickCloseTutorial() {
        if (indexTutor == 1) {
            // Clicks before the step-1 wait runs out are ignored.
            if (isActiveTutor1) {
                popupReady.isTutorial = false;
                gameObject.SetActive(false);
            }
        } else if (indexTutor == 2) {
            // Restores the running state set in setThaBom before using the bomb item, so the item
            // is used with time running again.
            ControlCreate.stageGame = ControlCreate.STAGE_GAME.RUNNING;
            Time.timeScale = 1;
            ControlCreate.isPause = 1;
            itemBoom.useItem();
            gameObject.SetActive(false);
        }
    }
}
