/*
 * Runs a settings popup that shows and flips the music and sound settings kept in GameSetting, and
 * slides its two UI groups in and out. Start picks the on/off sprite ids from isSelectMap, then
 * checkMusic matches both toggles to the saved settings. The touch handlers flip one setting and
 * redraw its toggle; the music handler also calls playMusic on the current map's controller.
 * setUpMove shows the popup and tweens the groups in; btnBackTouch hides it and puts them back.
 */
using UnityEngine;

public class SettingPopup : MonoBehaviour {


	public tk2dSprite toggeMusic;
	public tk2dSprite toggeSound;

	public bool isSelectMap;

	private int idOn;
	private int idOff;

	public ControlBg controlBgMap1;
	public ControlBgMap2 controlBgMap2;
	public GameObject group1;
	public GameObject group2;

	// Use this for initialization
	void Start () {
		// The sprite ids depend on which layout the popup is used in. checkMusic reads idOn and
		// idOff, so it must run after they are set.
		if(isSelectMap){
			idOn = 42;
			idOff = 41;
		}else{
			idOn = 14;
			idOff = 33;
		}

		checkMusic ();
	}
	
	// Update is called once per frame
	void Update () {


	}

	public void setUpMove(){
		this.gameObject.SetActive (true);
		// Both groups tween to x 4 over 0.2 s: group1 to y 2.9 and group2 to y 1.9.
		iTween.MoveTo(group1,iTween.Hash("position",new Vector3(4,2.9f,-6),"time",0.2f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(group2,iTween.Hash("position",new Vector3(4,1.9f,-6),"time",0.2f,"easetype",iTween.EaseType.linear));
	}

	private void btnBackTouch(){
		SoundManager.Instance.btnClickTouch ();
		this.gameObject.SetActive (false);
		// The popup is hidden before this check, so Back still hides it when either group is
		// unassigned.
		if(group1 == null || group2 == null)
			return;
		group1.transform.localPosition = new Vector3 (-2, 2.9f, -5);
		group2.transform.localPosition = new Vector3 (10, 1.9f, -5);

	}

	public void checkMusic(){

		if (GameSetting.isMusicOn ()) {
			toggeMusic.SetSprite (idOn);
			// Each toggle's first child must carry the tk2dTextMesh whose Key sets its label.
			toggeMusic.transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "On";
		} else {
			toggeMusic.SetSprite (idOff);
			toggeMusic.transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "Off";
		}
		
		if (GameSetting.isSoundOn ()) {
			toggeSound.SetSprite (idOn);
			toggeSound.transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "On";
		} else {
			toggeSound.SetSprite (idOff);
			toggeSound.transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "Off";
		}
	}

	private void btnMusicTouch(){
		SoundManager.Instance.btnClickTouch ();
		if(GameSetting.isMusicOn()){
			GameSetting.setMusic(false);
			toggeMusic.SetSprite(idOff);
			toggeMusic.transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "Off";

		}else{
			GameSetting.setMusic(true);
			toggeMusic.SetSprite(idOn);
			toggeMusic.transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "On";
		}

		Debug.Log (CreateMapDuoiDat.indexMap1);
		// An indexMap1 of 0 or 1 uses the map-one controller and 2 uses map two. Any other value
		// calls neither.
		if(CreateMapDuoiDat.indexMap1 == 1 || CreateMapDuoiDat.indexMap1 == 0){
			if(controlBgMap1 != null){
				Debug.Log("vao day khong");
				controlBgMap1.playMusic();
			}
		}else if(CreateMapDuoiDat.indexMap1 == 2){
			if(controlBgMap2 != null){
				controlBgMap2.playMusic();
			}
		}
	}

	/// <summary>
	/// Unlike music, toggling sound only changes the setting and its toggle.
	/// </summary>
	private void btnSoundTouch(){
		SoundManager.Instance.btnClickTouch ();
		if(GameSetting.isSoundOn()){
			GameSetting.setSound(false);
			toggeSound.SetSprite(idOff);
			toggeSound.transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "Off";
			
		}else{
			GameSetting.setSound(true);
			toggeSound.SetSprite(idOn);
			toggeSound.transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "On";
		}
	}


}
