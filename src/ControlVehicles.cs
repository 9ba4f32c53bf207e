/*
 * Runs the vehicle page of the shop, where four vehicles each have an owned count plus one shared
 * equipped slot, all kept in PlayerPrefs. Tapping an item button sets curItem, shows that
 * vehicle's preview, moves the selection marker, and redraws the stat bars and price. Buying
 * spends gold and raises the count, and equipping stores curItem as the equipped vehicle. The
 * Equip button is shown only when the selected vehicle is owned and not already equipped. The
 * static getters turn the equipped vehicle's row of the stat table into damage, health and speed
 * values.
 */
using UnityEngine;

public class ControlVehicles : MonoBehaviour {
	public GameObject valueVer;
	public GameObject spineVer1,spineVer2,spineVer3,spineVer4;
	public GameObject barDamage,barHeath,barSpeed;
	public GameObject btnEquip;
	/// <summary>
	/// Count labels at indexes 0 to 3 for vehicles 1 to 4; a label is activated only once its
	/// vehicle's count is above zero.
	/// </summary>
	public tk2dTextMesh[] numVer;
	/// <summary>
	/// Selected vehicle, 1 to 4; every array lookup subtracts 1.
	/// </summary>
	public int curItem;
	public tk2dTextMesh tmGold;
	public GameObject choiseItem;
	public GameObject notification;


	
	public const string NUM_VER = "NUM_VER";
	public const string EQUIP_VEH = "EQUIP_VEH";

	/// <summary>
	/// Bar lengths per vehicle: the row is the vehicle number minus 1 and the columns are damage,
	/// health and speed, each at most the six cells changeBar draws. The static getters repeat this
	/// table, so an edit here must be made there too.
	/// </summary>
	private int[,] infoVer = {{3,3,4},{2,3,4},{4,3,3},{2,4,2}};
	private int[] value = {10000,10000,10000,10000};
	/// <summary>
	/// Local x,y of the selection marker under each item button, in the same row order; z is fixed
	/// at -2 when applied.
	/// </summary>
	private float[,] positionChoise = {{-2.45f,-1.55f},{-1.3f,-1.55f},{-0.15f,-1.55f},{1f,-1.55f}};

	// Use this for initialization
	void Start () {
		// Vehicles are numbered 1 to 4 in the prefs keys, so the loop runs 1..4 and shifts to
		// 0-based label indexes.
		for(int i=1;i<=4;i++)
		{
			if(getNumVer(i)>0)
			{
				numVer[i-1].gameObject.SetActive(true);
				numVer[i-1].text = "x"+getNumVer(i);
			}
		}
		// The page always opens on vehicle 1, so the equip check compares against 1 and only the
		// first preview is shown; the marker keeps its scene position.
		curItem = 1;
		if(getEquipState()==1)
			btnEquip.SetActive(false);
		else
		{
			if(getNumVer(curItem)>0)
				btnEquip.SetActive(true);
			else
				btnEquip.SetActive(false);
		}
		spineVer1.SetActive(true);
		spineVer2.SetActive(false);
		spineVer3.SetActive(false);
		spineVer4.SetActive(false);
		changeBar();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void touchBtnBuy()
	{
		// The purchase is refused once the stored count is above 99.
		if(getNumVer(curItem)>99)
			return;
		// Without enough gold the popup opens with the no_money text key, and the count and gold
		// stay unchanged.
		if(GameSetting.getGold()<value[curItem-1])
		{
			notification.SetActive(true);
			notification.GetComponent<Notification>().txtNotification.Key = "no_money";
			return;
		}
		SoundManager.Instance.btnClickTouch();
		// The count is saved before the gold is deducted, and each write saves prefs immediately.
		setNumVer(curItem,getNumVer(curItem)+1);
		GameSetting.setGold(GameSetting.getGold()-value[curItem-1]);
		// Animates the gold label from its EffectGold.curMoney toward the new balance.
		StartCoroutine(tmGold.GetComponent<EffectGold>().setTien(GameSetting.getGold()));
		if(getNumVer(curItem)>0)
		{
			numVer[curItem-1].gameObject.SetActive(true);
			numVer[curItem-1].text = "x"+getNumVer(curItem);
		}
		// A purchase can make Equip appear, because the vehicle may now be owned but not equipped.
		if(getEquipState()==curItem)
			btnEquip.SetActive(false);
		else
		{
			if(getNumVer(curItem)>0)
				btnEquip.SetActive(true);
			else
				btnEquip.SetActive(false);
		}
		// Analytics label for the bought vehicle; a curItem outside 1..4 logs Error.
		string nameVer = string.Empty;
		switch(curItem)
		{
		case 1:
			nameVer = "Red_Robo";
			break;
		case 2:
			nameVer = "Car";
			break;
		case 3:
			nameVer = "Green_Robo";
			break;
		case 4:
			nameVer = "Orange_Robo";
			break;
		default:
			nameVer = "Error";
			break;
		}
		AnalyticsClient.Instance.setEventLog("Vehicles","Buy",nameVer,1);
	}
	void touchBtnEquip()
	{
		// Storing curItem replaces any earlier choice, so only one vehicle is equipped at a time.
		setEquipState(curItem);
		btnEquip.SetActive(false);
		SoundManager.Instance.btnClickTouch();
	}
	/// <summary>
	/// The four item handlers share one pattern: set curItem, refresh Equip, show only this
	/// preview, redraw the bars and price, and move the marker.
	/// </summary>
	void touchBtnItem1()
	{
		curItem = 1;
		if(getEquipState()==curItem)
			btnEquip.SetActive(false);
		else
		{
			if(getNumVer(curItem)>0)
				btnEquip.SetActive(true);
			else
				btnEquip.SetActive(false);
		}
		spineVer1.SetActive(true);
		spineVer2.SetActive(false);
		spineVer3.SetActive(false);
		spineVer4.SetActive(false);
		changeBar();
		choiseItem.transform.localPosition = new Vector3(positionChoise[curItem-1,0],positionChoise[curItem-1,1],-2);
	}
	void touchBtnItem2()
	{
		curItem = 2;
		if(getEquipState()==curItem)
			btnEquip.SetActive(false);
		else
		{
			if(getNumVer(curItem)>0)
				btnEquip.SetActive(true);
			else
				btnEquip.SetActive(false);
		}
		spineVer1.SetActive(false);
		spineVer2.SetActive(true);
		spineVer3.SetActive(false);
		spineVer4.SetActive(false);
		changeBar();
		choiseItem.transform.localPosition = new Vector3(positionChoise[curItem-1,0],positionChoise[curItem-1,1],-2);
	}
	void touchBtnItem3()
	{
		curItem = 3;
		if(getEquipState()==curItem)
			btnEquip.SetActive(false);
		else
		{
			if(getNumVer(curItem)>0)
				btnEquip.SetActive(true);
			else
				btnEquip.SetActive(false);
		}
		spineVer1.SetActive(false);
		spineVer2.SetActive(false);
		spineVer3.SetActive(true);
		spineVer4.SetActive(false);
		changeBar();
		choiseItem.transform.localPosition = new Vector3(positionChoise[curItem-1,0],positionChoise[curItem-1,1],-2);
	}
	void touchBtnItem4()
	{
		curItem = 4;
		if(getEquipState()==curItem)
			btnEquip.SetActive(false);
		else
		{
			if(getNumVer(curItem)>0)
				btnEquip.SetActive(true);
			else
				btnEquip.SetActive(false);
		}
		spineVer1.SetActive(false);
		spineVer2.SetActive(false);
		spineVer3.SetActive(false);
		spineVer4.SetActive(true);
		changeBar();
		choiseItem.transform.localPosition = new Vector3(positionChoise[curItem-1,0],positionChoise[curItem-1,1],-2);
	}
	void touchBtnItem5()
	{

	}
	void touchBtnItem6()
	{
		
	}

	//pref



	
	public static void setNumVer(int id,int state)
	{
		// The key is the prefix plus the vehicle number; for example, vehicle 3 is stored under
		// NUM_VER3.
		PlayerPrefs.SetInt(NUM_VER+id,state);
		PlayerPrefs.Save();
	}
	public static int getNumVer(int id)
	{
		// Returns 0 for a vehicle that was never bought.
		return PlayerPrefs.GetInt(NUM_VER+id);
	}
	public static void setEquipState(int state)
	{
		PlayerPrefs.SetInt(EQUIP_VEH,state);
		PlayerPrefs.Save();
	}
	public static int getEquipState()
	{
		// Returns 0 while no vehicle has been equipped.
		return PlayerPrefs.GetInt(EQUIP_VEH);
	}
	
	public static int getDameVehicles()
	{
		int[,] infoVer = {{3,3,4},{2,3,4},{4,3,3},{2,4,2}};
		// Damage is 30 plus 6 per bar; with vehicle 3 equipped that is 30 + 6*4 = 54.
		return 30+6*infoVer[getEquipState()-1,0];
	}

	public static int getHeathVehicles()
	{
		int[,] infoVer = {{3,3,4},{2,3,4},{4,3,3},{2,4,2}};
		// Health is 150 plus 30 per bar; for vehicle 1 that is 150 + 30*3 = 240.
		return 150+30*infoVer[getEquipState()-1,1];
	}

	public static float getSpeedVehicles()
	{
		int[,] infoVer = {{3,3,4},{2,3,4},{4,3,3},{2,4,2}};
		// Speed is 1.8 plus 4 per bar; for vehicle 4 that is 1.8 + 4*2 = 9.8.
		return 1.8f+4*infoVer[getEquipState()-1,2];
	}
	void changeBar()
	{
		int dame = infoVer[curItem-1,0];
		int heath = infoVer[curItem-1,1];
		int speed = infoVer[curItem-1,2];
		// All six cells of each bar are reset to sprite 66, then the first N cells per stat are
		// set to sprite 59. For example, vehicle 2 fills 2 damage, 3 health and 4 speed cells.
		for(int i=0;i<6;i++)
		{
			barDamage.transform.GetChild(i).GetComponent<tk2dSprite>().SetSprite(66);
			barHeath.transform.GetChild(i).GetComponent<tk2dSprite>().SetSprite(66);
			barSpeed.transform.GetChild(i).GetComponent<tk2dSprite>().SetSprite(66);
		}
		for(int i=0;i<dame;i++)
		{
			barDamage.transform.GetChild(i).GetComponent<tk2dSprite>().SetSprite(59);
		}
		for(int i=0;i<heath;i++)
		{
			barHeath.transform.GetChild(i).GetComponent<tk2dSprite>().SetSprite(59);
		}
		for(int i=0;i<speed;i++)
		{
			barSpeed.transform.GetChild(i).GetComponent<tk2dSprite>().SetSprite(59);
		}
		valueVer.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = string.Empty+value[curItem-1];
	}
}
