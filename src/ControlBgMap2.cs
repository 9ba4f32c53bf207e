/*
 * Runs the second stage's background. Start sets up the music and lays out the first sprites under
 * group1, and Update scrolls and recycles layers against the camera. Pieces of group1 more than 8
 * units behind the camera are destroyed, and bgLop3 follows the player at a reduced rate. The two
 * children of group2 and of group3 leapfrog each other to form an endless strip.
 */
using UnityEngine;

public class ControlBgMap2 : MonoBehaviour {
	public Camera camera;
	public GameObject bgLop3;
	public GameObject group1;
	public GameObject group2;
	public GameObject group3;
	float hesoSpeed;
    public AudioClip musicBg;
	// Use this for initialization
	void Start () {

        GetComponent<AudioSource>().clip = musicBg;
        if(GameSetting.isMusicOn()){
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().volume = 0.51f;}

		Resources.Load("BgMap2/Sprite1");
		Resources.Load("BgMap2/Sprite2");
		Resources.Load("BgMap2/Sprite3");
		Resources.Load("BgMap2/Sprite4");
		for(int i = 2; i<5; i++){
			// Places Sprite2 to Sprite4 at x 6.03, 10.05 and 14.07, 4.02 apart, then Sprite1 at 0.
			createBg(6.03f+ 4.02f * (i-2),i);
		}
		createBg(0,1);


		// Fraction of the player's x used for bgLop3: with rangeMap 100 it is 0.92, so bgLop3 lags
		// slightly behind the player.
		hesoSpeed = (ControlCreate.rangeMap - 8f)/(ControlCreate.rangeMap);
	}
	
	public void playMusic(){
        Debug.Log(GameSetting.isMusicOn());
        if(GameSetting.isMusicOn()){
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().volume = 0.51f;}
		else{
			GetComponent<AudioSource>().Stop();}
	}
	// Update is called once per frame
	void Update () {
		for(int i = 0 ; i < group1.transform.childCount ; i  ++){
			if(group1.transform.GetChild (i).transform.localPosition.x < camera.transform.position.x- 8){
				Destroy (group1.transform.GetChild (i).gameObject);
			}
		}
		if(ControlCreate.player != null && bgLop3 != null){
			// Once bgLop3 reaches rangeMap - 9.5, it switches to a fixed offset of 9.5 behind the
			// player and stops falling further behind.
			if(bgLop3.transform.localPosition.x < ControlCreate.rangeMap - 9.5f ){
				bgLop3.transform.localPosition	= new Vector3(hesoSpeed * ControlCreate.player.transform.position.x	- 1.5f,5.55f,5);
			}
			else{
				bgLop3.transform.localPosition	= new Vector3(ControlCreate.player.transform.position.x - 9.5f,5.55f,5);
			}}

		if(group2!= null){
			// Drift per frame is 0.006 times ControlBg.speed times ControlCreate.isPause, so a
			// zero in either factor stops it.
			group2.transform.localPosition  = new Vector3 (group2.transform.localPosition.x + 0.006f * ControlBg.speed*ControlCreate.isPause,0.9f,4);	
			// A child more than 8 units behind the camera jumps to 8 units past its sibling.
			if(group2.transform.GetChild (0).transform.position.x < camera.transform.position.x- 8){
				group2.transform.GetChild (0).transform.localPosition = new Vector3 (group2.transform.GetChild (1).transform.localPosition.x + 8,0,0);
			}
			if(group2.transform.GetChild (1).transform.position.x < camera.transform.position.x- 8){
				group2.transform.GetChild (1).transform.localPosition = new Vector3 (group2.transform.GetChild (0).transform.localPosition.x + 8,0,0);
			}
		}
		if(group3 != null){
			if(group3.transform.GetChild (0).transform.position.x < camera.transform.position.x- 8){
				group3.transform.GetChild (0).transform.localPosition = new Vector3 (group3.transform.GetChild (1).transform.localPosition.x + 7,0,0);
			}
			if(group3.transform.GetChild (1).transform.position.x < camera.transform.position.x-7){
				group3.transform.GetChild (1).transform.localPosition = new Vector3 (group3.transform.GetChild (0).transform.localPosition.x + 8,0,0);
			}
		}
	}
	public void createBg(float widthMap,int k){
		if(k == 5){
			return;
		}
		GameObject bgItem = (GameObject)Instantiate(Resources.Load("BgMap2/Sprite"+k,typeof(GameObject)));
		bgItem.transform.parent = group1.transform;
        bgItem.transform.localPosition = new Vector3(widthMap,5.55f,0);
	}
}
