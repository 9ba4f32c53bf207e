/*
 * Runs the in-game popup flow: pausing and resuming through Time.timeScale and
 * ControlCreate.stageGame, the ready intro, the game-over and completion animations, the
 * end-of-map warning that hands over to the boss, and the buttons that leave or replay the level.
 * Because the game is often paused, Update steps Spine animations by hand and advances countTime
 * in fixed 0.02 steps. countTime is a single timer shared by the ready, end and warning sequences.
 */
using UnityEngine;
using System.Collections;

public class PausePopup : MonoBehaviour
{
    /// <summary>
    /// When set, going home uses Loading.indexNext 1 even on the first map.
    /// </summary>
    public static bool isComp = false;

    public TutorialGamePlay objectTutorial;
    public bool isTutorial;
    bool isNextScene;
    string strEmpty = "<none>";
	void Start () {
		if(warning != null)
		{
			GetComponent<AudioSource> ().clip = musicWarning;
		}
		// pauseMainGame toggles, so starting with checkPause false pauses the game while the ready
		// intro plays.
		if(!checkPause)
		{
			pauseMainGame ();
            checkPause = true;
        }

        if (isGameOver || isGameComp)
        {
            begin.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);
        }
        // On the first map the tutorial is shown and isTutorial is set, so Update skips the ready
        // sequence that would unpause the game.
        if (objectTutorial!=null) {
            if(CreateMapDuoiDat.indexMap1==0)
            {
                objectTutorial.gameObject.SetActive(true);
                isTutorial = true;

                objectTutorial.setHuongDanJumpAttack();
            }
            else
            {
                isTutorial = false;
                objectTutorial.gameObject.SetActive(false);
            }
        }
	}

    private IEnumerator setTutorFinish()
    {
        // Set before the wait because Update checks it, so the coroutine is not started again each
        // frame. The realtime wait still elapses while timeScale is 0.
        isSetRoi = true;
        yield return new WaitForSecondsRealtime(0.5f);
        ControlCreate.Instance.tutorialgamplay.gameObject.SetActive(true);
        ControlCreate.Instance.tutorialgamplay.setFnishBoss();
    }
	public SkeletonAnimation begin;
    public bool isGameOver;
    public bool isGameComp;
	bool isReady;
	bool isSetRoi;
	float countTime;
	// Update is called once per frame
	void Update () {
        if (isGameOver || isGameComp)
        {
            // A fixed step is used because scaled time may be stopped.
            begin.Update (0.0165f);
            // Once the state text equals strEmpty, another 0.5 of countTime (25 updates) passes
            // before the panel is shown.
            if (begin.state.ToString ().Equals (strEmpty)) {
                countTime += 0.02f;
                if (countTime > 0.5f) {
                    if(!showPane.activeSelf)
                    {
                        showPane.SetActive(true);
                        if (isGameComp)
                        {
                            // On completion the player is blocked and the action buttons are
                            // stopped before the completion panel slides in.
                            ControlCreate.player.GetComponent<ControlPlayer>().isThangMay = true;
                            ControlCreate.player.GetComponent<ControlPlayer>().robotBlock();
                            
                            ControlCreate.Instance.stopActionBtn();

                            setupCompShow();

                            if(CreateMapDuoiDat.indexMap1==0 && !isSetRoi)
                            {
                                StartCoroutine(setTutorFinish());
                            }
                        }
                        
                    }
                    
                }
            } 
        }
        if(!isTutorial)
        {
            if(checkPause && Ready != null)
    		{
    			Ready.Update (0.02f);
    		}
    		// The ready animation appears once countTime passes 0.1 (six updates), and the counter
    		// is reset.
    		if(!isReady && Ready != null) {
    			countTime+=0.02f;
    			if(countTime>0.1)
    			{
    				Ready.gameObject.SetActive (true);
    				countTime = 0;
    				isReady = true;
    			}
    		}
    		// After the ready animation ends and 0.5 more passes, the object is destroyed and
    		// pauseMainGame toggles from paused to running.
    		if(isReady && Ready!=null) {
    			if (Ready.state.ToString ().Equals (strEmpty)) {
    				countTime += 0.02f;
    				if (countTime > 0.5f) {
    					Destroy (Ready.gameObject);
    					pauseMainGame ();
    				}
    			} 
    		}
        }
		
		if(ControlCreate.player!=null)
		{
            // Crossing rangeMap + 4 triggers the warning; repeat calls return early while
            // isWarning is set.
            if(ControlCreate.player.transform.position.x >=ControlCreate.rangeMap+4 )
			{
				setWarning ();
			} 
		}

		if (warning != null && isWarning) {
            // This timer uses scaled deltaTime, so the warning lasts 3 seconds of game time before
            // the player is released and the boss is shown.
            countTime += Time.deltaTime;
			if (warning != null && countTime >= 3f) {
				Destroy (warning.gameObject);
				isWarning = false;
				ControlCreate.player.GetComponent<ControlPlayer> ().isWatting = false;
				ControlCreate.player.GetComponent<ControlPlayer> ().isThangMay = true;
				ControlCreate.player.GetComponent<ControlPlayer> ().robotBlock ();
				CreateMapDuoiDat.Instance.setShowBoss ();

			}
		}
	}

	public void setWarning()
	{
		if (isWarning)
			return;
		// Resets the shared timer so the 3-second warning count starts from zero.
		countTime = 0;
		if (warning != null) {
			ControlCreate.player.GetComponent<ControlPlayer> ().isWatting = true;
			warning.gameObject.SetActive (true);
			if (GameSetting.isSoundOn ()) {
				GetComponent<AudioSource> ().Play ();
			}
		}
		isWarning = true;
	}

	public GameObject pause;
	public SkeletonAnimation Ready;
	public GameObject warning;
    public GameObject showPane;

	public AudioClip musicWarning;
	bool isWarning;

	public bool isStand = true;
	public bool checkPause = false;

	/// <summary>
	/// Flips checkPause and applies it: paused means timeScale 0 and PAUSE, otherwise RUNNING and
	/// timeScale 1. Callers set checkPause first to force the direction.
	/// </summary>
	void pauseMainGame()
	{
		checkPause = !checkPause;
        if (checkPause)
        {
            Time.timeScale = 0;
            ControlCreate.stageGame = ControlCreate.STAGE_GAME.PAUSE;
        }
		else
		{
            ControlCreate.stageGame = ControlCreate.STAGE_GAME.RUNNING;
			Time.timeScale = (1);
		}
	}
		
	public void touchDownPause()
	{
        Debug.Log("Pause ");
        // Ignored when already paused, because toggling again would unpause.
        if (checkPause)
        {
            return;
        }
		pauseMainGame ();
        if(!isGameComp && ! isGameOver)
		  pause.SetActive (true);
		// A value of 0 stops the scenery drift that is multiplied by isPause.
		ControlCreate.isPause = 0;
		checkPause = true;
	}

	public void touchDownResume()
	{
		// Forcing this to true makes the toggle always resume.
		checkPause = true;
		pauseMainGame ();

        if (!isGameComp && !isGameOver)
            pause.gameObject.SetActive (false);
		ControlCreate.isPause = 1;
		checkPause = false;
	}

    /// <summary>
    /// Resumes like touchDownResume but leaves the pause panel alone.
    /// </summary>
    public void setUnpause()
    {
        checkPause = true;
        pauseMainGame ();
        ControlCreate.isPause =1;
        checkPause = false;
    }

	void touchBackHome()
	{
        // isNextScene stops repeated taps from starting more than one load. The game is resumed
        // first so timeScale is 1 when the loading scene starts.
        if (!isNextScene)
        {
            ControlCreate.Instance.sendAnalyticGamePlay(0);
            touchDownResume ();
            // Loading.indexNext is 0 on the first map unless isComp is set, and 1 otherwise;
            // replay uses 2.
            if(CreateMapDuoiDat.indexMap1==0 && !isComp)
            {
                Loading.indexNext = 0;
            }
            else
            {
                Loading.indexNext = 1;
            }
            ControlCreate.Instance.destroyScenePlayGame();
            Application.LoadLevel ("LoadingScene");
            Debug.Log ("Rate");
            isNextScene = true;
        }
        
	}

    void touchBackHomeWin()
    {
        if (!isNextScene)
        {
            ControlCreate.Instance.sendAnalyticGamePlay(0);
            touchDownResume ();
            if(CreateMapDuoiDat.indexMap1==0 && !isComp)
            {
                Loading.indexNext = 0;
            }
            else
            {
                Loading.indexNext = 1;
            }
            // An odd countSelectMap is raised to the next even number.
            if (GameSetting.countSelectMap % 2 == 1)
            {
                GameSetting.countSelectMap++;   
            }
            ControlCreate.Instance.destroyScenePlayGame();
            Application.LoadLevel ("LoadingScene");
            Debug.Log ("Rate");
            isNextScene = true;
        }
    }

	void touchDownSetting()
	{
		Debug.Log ("Setting");
	}

	void replayGamePlay()
	{
        if (!isNextScene)
        {
            ControlCreate.Instance.sendAnalyticGamePlay(0);
            touchDownResume();
            Loading.indexNext = 2;
            ControlCreate.Instance.destroyScenePlayGame();
            Application.LoadLevel("LoadingScene");
            isNextScene = true;
        }
		
	}


    public GameObject btnComp;
    public GameObject paneComp;
    public void TouchSaveMe()
    {
        ControlCreate.Instance.TouchAdsRewardVideo_SaveMe();
    }

    public void setupCompShow()
    {
        // The target y is the camera's y plus a fixed offset; iTween moves only y, linearly over
        // 0.5 seconds.
        Vector3 positionBtn = new Vector3 (btnComp.transform.position.x,CreateMapDuoiDat.Instance.camera.transform.position.y+1.190022f,btnComp.transform.position.z);
        iTween.MoveTo(btnComp, iTween.Hash("y",positionBtn.y,"time",0.5f,"easetype",iTween.EaseType.linear));

        Vector3 positionPane = new Vector3 (paneComp.transform.position.x,CreateMapDuoiDat.Instance.camera.transform.position.y+2.106149f,paneComp.transform.position.z);
        iTween.MoveTo(paneComp, iTween.Hash("y",positionPane.y,"time",0.5f,"easetype",iTween.EaseType.linear));


    }


    IEnumerator setupPositionPane ()
    {
        // After a scaled 0.8-second wait, forces the paused state directly instead of toggling it.
        yield return new WaitForSeconds (0.8f);
        checkPause = true;
        Time.timeScale = 0;
        ControlCreate.stageGame = ControlCreate.STAGE_GAME.PAUSE;
    }


    public tk2dSprite btnSaveMeSprite;
    public void setBtnSaveMeActive(bool _isActive)
    {
        if (_isActive)
        {
            btnSaveMeSprite.color = new Color(1,1,1,1);
        }
        else
        {
            // Inactive buttons are drawn grey at 0.3 with 0.9 alpha.
            btnSaveMeSprite.color = new Color(0.3f,0.3f,0.3f,0.9f);
        }
    }
}
