/*
 * Runs a guided tutorial whose current step is an integer in PlayerPrefs. setTut reads the step
 * and places the hand pointer, the text box and the highlighted buttons for steps 0 to 6. Other
 * screens advance it by calling setTutorial and then setTut. A negative step means the tutorial is
 * off, and the unset default of 0 starts new players at step 0.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public GameObject btnShop;
	public GameObject hand;
	public GameObject map1;
	public GameObject bgText;
	public tk2dTextMesh textTuturial;
	public GameObject btnUpgrade;
	public const string COUNT_TUTORIAL = "COUNT_TUTORIAL";

	void Start () {
		// The object is hidden after day 1 or once the step is negative, but setTut still runs.
		if(SelectMap.getDay()>1)
		{
			gameObject.SetActive(false);
		}
		if(getTutorial()<0)
		{
			gameObject.SetActive(false);
		}
		setTut();
	}
	public void setTut()
	{
		// Values outside 0..6 leave the layout unchanged.
		switch(getTutorial())
		{
		case 0:
			textTuturial.Key = "guide_4";
			btnShop.SetActive(true);
			break;
		case 1:
			textTuturial.Key = "guide_5";
			hand.transform.localPosition = new Vector3(2.7f,3.8f,-1);
			bgText.transform.localPosition = new Vector3(4,0.75f,-1);
			break;
		case 2:
			textTuturial.Key = "guide_6";
			btnUpgrade.transform.localPosition = new Vector3(btnUpgrade.transform.localPosition.x,4.43f,0);
			btnUpgrade.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(50);
			bgText.transform.localPosition = new Vector3(5,0.75f,-1);
			hand.transform.localPosition = new Vector3(5.95f,0.65f,-1);
			break;
		case 3:
			textTuturial.Key = "guide_7";
			hand.SetActive(false);
			// Step 3 has no pointer; enabling the text box collider lets it take the tap that
			// changeTut handles.
			bgText.GetComponent<BoxCollider>().enabled  =true;
			break;
		case 4:
			textTuturial.Key = "guide_8";
			hand.SetActive(true);
			hand.transform.localPosition = new Vector3(0.4f,0.88f,-1);
			hand.transform.rotation = Quaternion.Euler(new Vector3(180,0,0));
			break;
		case 5:
			textTuturial.Key = "guide_9";
			hand.transform.localPosition = new Vector3(1f,1.7f,-1);
			bgText.transform.localPosition = new Vector3(4,3.14f,-1);
			map1.SetActive(true);
			break;
		case 6:
			textTuturial.Key = "guide_10";
			hand.transform.localPosition = new Vector3(4.2f,0.85f,-4);
			bgText.transform.localPosition = new Vector3(4,0.68f,-3.5f);
			map1.SetActive(false);
			break;
		}
	}
	void changeTut()
	{
		// Only step 3 advances here, to step 4, and the text box collider is turned off again.
		if(getTutorial()==3)
		{
			setTutorial(4);
			setTut();
			bgText.GetComponent<BoxCollider>().enabled  =false;
		}
	}
	void Update () {
	
	}

	//pref
	public static void setTutorial(int num)
	{
		PlayerPrefs.SetInt(COUNT_TUTORIAL,num);
		PlayerPrefs.Save();
	}
	public static int getTutorial()
	{
		return PlayerPrefs.GetInt(COUNT_TUTORIAL);
	}
}
