/*
 * Bobs this object up and down between yMin and yMax every frame, and on reset chooses which of
 * its two ControlChe objects is shown. Update runs the motion by itself, and resetControlHand
 * restarts it from the bottom.
 */
using UnityEngine;

public class ControlHand : MonoBehaviour {

    public ControlChe che1;

    public ControlChe che2;

    private float yMin;

    private float yMax = 0.5f;

    private bool isLen = true;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // The step is a fixed 0.02 per frame, not per second, so going from 0 to 0.5 takes about
        // 25 frames each way, and it keeps moving when Time.timeScale is 0. The two-argument
        // Vector3 also resets z to 0.
        if (isLen) {
            if (transform.localPosition.y >= yMax) {
                isLen = false;
                transform.localPosition = new Vector3(transform.localPosition.x, yMax);

            } else {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.02f);
            }
        } else {
            if (transform.localPosition.y <= yMin) {
                isLen = true;
                transform.localPosition = new Vector3(transform.localPosition.x, yMin);
            } else {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 0.02f);
            }
        }
    }

    public void resetControlHand(int indexTutorial) {
        transform.localPosition = new Vector3(transform.localPosition.x, yMin);
        isLen = true;
        // Only 2 and 3 show an object, and any other index hides both.
        if (indexTutorial == 2) {
            che1.gameObject.SetActive(true);
            che1.resetControlChe();
            che2.gameObject.SetActive(false);
        } else if (indexTutorial == 3) {
            che1.gameObject.SetActive(false);
            che2.gameObject.SetActive(true);
            che2.resetControlChe();
        } else {
            che1.gameObject.SetActive(false);
            che2.gameObject.SetActive(false);
        }
    }
}
