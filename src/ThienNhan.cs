/*
 * Runs storm effects. Start hides the heavy-rain object and reparents four animation sets under
 * the parent for the current map. Update counts down and calls createSet, which plays a random
 * pattern of one to four sets 0.8 s apart, each with a lightning flash. When the pattern ends it
 * starts rain if none is falling, or else may stop it. setupMua and stopMua tint the listed
 * sprites gray or white.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThienNhan : MonoBehaviour {

	public Transform parentMap1Set;
	public Transform parentMap2Set;
	public Transform parentMap3Set;
	public Transform parentMap4Set;
	public Transform parentMap5Set;

	public GameObject objectMuaTo;
	public SamChop samChop;
	public HideAnimationStop set1;
	public HideAnimationStop set2;
	public HideAnimationStop set3;
	public HideAnimationStop set4;

	private bool isMua = false;
	public List<Renderer> arrRenderChange;

	private int timeSetupThem = 5;
	private float timeSetupSet = 6;
	/// <summary>
	/// Public, so a value saved in the scene replaces this starting 6 s delay before the first
	/// pattern.
	/// </summary>
	public float countTimeSetupSet = 6;

	private float delayTime = 0.8f;
	// Use this for initialization
	void Start () {
		if(CreateMapDuoiDat.indexMap1 != 2){
			// Disabling stops Update and so the timer, but the rest of Start still runs, so the
			// sets are reparented on every map.
			this.enabled = false;
		}
		objectMuaTo.SetActive(false);

		// Indices 1 to 5 each have their own parent; any other index leaves the sets where they
		// are.
		if(CreateMapDuoiDat.indexMap1 == 1){
			set1.transform.parent = parentMap1Set;
			set2.transform.parent = parentMap1Set;
			set3.transform.parent = parentMap1Set;
			set4.transform.parent = parentMap1Set;
		}else if(CreateMapDuoiDat.indexMap1 == 2){
			set1.transform.parent = parentMap2Set;
			set2.transform.parent = parentMap2Set;
			set3.transform.parent = parentMap2Set;
			set4.transform.parent = parentMap2Set;
		}else if(CreateMapDuoiDat.indexMap1 == 3){
			set1.transform.parent = parentMap3Set;
			set2.transform.parent = parentMap3Set;
			set3.transform.parent = parentMap3Set;
			set4.transform.parent = parentMap3Set;
		}else if(CreateMapDuoiDat.indexMap1 == 4){
			set1.transform.parent = parentMap4Set;
			set2.transform.parent = parentMap4Set;
			set3.transform.parent = parentMap4Set;
			set4.transform.parent = parentMap4Set;
		}else if(CreateMapDuoiDat.indexMap1 == 5){
			set1.transform.parent = parentMap5Set;
			set2.transform.parent = parentMap5Set;
			set3.transform.parent = parentMap5Set;
			set4.transform.parent = parentMap5Set;
		}
	}
	
	// Update is called once per frame
	void Update () {
		updateSetupSet();
	}

	private void updateSetupSet(){
		if(countTimeSetupSet > 0){
			countTimeSetupSet -= Time.deltaTime;
		}else{
			createSet();
			if(isMua){
				// Integer Random.Range excludes its upper bound, so rain adds 0 to 4 whole
				// seconds, giving a 6 to 10 s interval.
				countTimeSetupSet = timeSetupSet + Random.Range(0,timeSetupThem);
			}else{
				countTimeSetupSet = timeSetupSet;
			}
		}
	}

	public void setupSam(){
		samChop.setupChop();
	}

	public void setupMua(){
		isMua = true;
		for(int i=0; i< arrRenderChange.Count; i++){
			Material m = arrRenderChange[i].material;
			Color c = arrRenderChange[i].gameObject.GetComponent<tk2dSprite>().color;
			// The old color is replaced by opaque gray, so any earlier alpha or tint is lost.
			c = Color.gray;
			arrRenderChange[i].gameObject.GetComponent<tk2dSprite>().color = c;
		}
	}

	public void stopMua(){
		isMua = false;
		for(int i=0; i< arrRenderChange.Count; i++){
			Color c = arrRenderChange[i].gameObject.GetComponent<tk2dSprite>().color;
			c = Color.white;
			arrRenderChange[i].gameObject.GetComponent<tk2dSprite>().color = c;
		}
	}

	public void createSet(){
		// Integer range gives 1 to 4, which is also how many sets this pattern plays.
		StartCoroutine(createSet(Random.Range(1,5)));
	}

	IEnumerator createSet(int indexLv){
		if(indexLv== 1){
			int index1 = Random.Range(1,5);
			switch(index1){
			case 1:
				set1.playAnimationSet();
				// Each flash lasts about 1.19 s, longer than the 0.8 s gap, so every later set in
				// a pattern restarts the flash before it ends.
				setupSam();
				break;

			case 2:
				set2.playAnimationSet();
				setupSam();
				break;

			case 3:
				set3.playAnimationSet();
				setupSam();
				break;

			case 4:
				set4.playAnimationSet();
				setupSam();
				break;
			}
		}else if(indexLv == 2){
			// Values 1 to 6 cover the six pairs of the four sets.
			int index1 = Random.Range(1,7);
			switch(index1){
			case 1:
				set1.playAnimationSet();
				setupSam();
				yield return new WaitForSeconds(delayTime);
				set2.playAnimationSet();
				setupSam();
				break;
				
			case 2:
				set1.playAnimationSet();
				setupSam();
				yield return new WaitForSeconds(delayTime);
				set3.playAnimationSet();
				setupSam();
				break;

			case 3:
				set1.playAnimationSet();
				setupSam();
				yield return new WaitForSeconds(delayTime);
				set4.playAnimationSet();
				setupSam();
				break;

			case 4:
				set2.playAnimationSet();
				setupSam();
				yield return new WaitForSeconds(delayTime);
				set3.playAnimationSet();
				setupSam();
				break;

			case 5:
				set2.playAnimationSet();
				setupSam();
				yield return new WaitForSeconds(delayTime);
				set4.playAnimationSet();
				setupSam();
				break;

			case 6:
				set3.playAnimationSet();
				setupSam();
				yield return new WaitForSeconds(delayTime);
				set4.playAnimationSet();
				setupSam();
				break;
			}
		}else if(indexLv == 3){
			// Fixed order 3, 2, 1; set 4 never plays in this pattern.
			set3.playAnimationSet();
			setupSam();
			yield return new WaitForSeconds(delayTime);
			set2.playAnimationSet();
			setupSam();
			yield return new WaitForSeconds(delayTime);
			set1.playAnimationSet();
			setupSam();
		}else if(indexLv == 4){
			set1.playAnimationSet();
			setupSam();
			yield return new WaitForSeconds(delayTime);
			set2.playAnimationSet();
			setupSam();
			yield return new WaitForSeconds(delayTime);
			set3.playAnimationSet();
			setupSam();
			yield return new WaitForSeconds(delayTime);
			set4.playAnimationSet();
			setupSam();
		}

		// Rain changes only after the whole pattern ends: if it is off it always starts, and if it
		// is on it stops with a chance of 19 in 99, since Random.Range(1,100) gives 1 to 99 and
		// only 1 to 19 pass.
		if(isMua == false){
			setupMua();
		}else{
			int index = Random.Range(1,100);
			if(index < 20){
				stopMua();
			}
		}
	}
}
