/*
 * Drives the loading screen. Start clears both ad flags, then loads the scene picked by the static
 * indexNext (0 the start scene, 1 or 5 map selection with showAd or showAd2 set, 2 testSpine, any
 * other value nothing) and requests interstitial and rewarded ads. Awake keeps only the first
 * instance in Instance, and Update sets isNext once just over one second has passed.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	public GameObject objectLoading;
	public tk2dSpriteAnimator aniRun;
	public static int indexNext = 1;


	private static Loading instance;
	public static Loading Instance{
		get{
			return instance;
		}
	}

	private float countTime;
	private bool isNext = false;

	void Awake(){
		// A later copy destroys its own game object, so Instance keeps pointing at the first.
		if(instance != null){
			Destroy(gameObject);
		}else{
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		GameSetting.showAd = false;
		GameSetting.showAd2 = false;
		Debug.Log(CreateMapDuoiDat.indexMap1);
		Debug.Log(indexNext + "  indexNext loading");
		if(indexNext == 0){
			StartCoroutine(setupLoadSelectMap("StartMainScene"));
		}else if(indexNext == 1){
			GameSetting.showAd = true;
			StartCoroutine(setupLoadSelectMap("SelectMap"));
		}else if(indexNext == 2){
			// Map index 2 loads testSpine directly; other maps go through the coroutine, which
			// also loads at once because its load call runs before the first yield.
			if(CreateMapDuoiDat.indexMap1 == 2){
				Application.LoadLevel("testSpine");
			}else{
				StartCoroutine(setupLoadSelectMap("testSpine"));
			}
		}else if(indexNext == 5){
			GameSetting.showAd2 = true;
			StartCoroutine(setupLoadSelectMap("SelectMap"));
		}

		countTime = 0;
		//load ads
		AdmodControl.Instance.LoadInterstitialAd();
		AdmodControl.Instance.LoadRewardedVideoAd();
	}
	
	// Update is called once per frame
	void Update () {
		if(ControlCreate.stageGame == ControlCreate.STAGE_GAME.PAUSE){
			// Advanced by a fixed 0.0165 s per frame rather than by Time.deltaTime.
			aniRun.UpdateAnimation(0.0165f);
		}

		if(countTime > 1f){
			isNext = true;
		}else{
			countTime += Time.deltaTime;
		}
	}

	public void showLoading(float x, float y){
		objectLoading.transform.position = new Vector3(x,y,objectLoading.transform.position.z);
		objectLoading.SetActive(true);
	}
	
	public void hideLoading(){
		objectLoading.SetActive(false);
	}

	IEnumerator setupLoadSelectMap(string nameScreen){
		Application.LoadLevel(nameScreen);
		yield return null;
	}
}
