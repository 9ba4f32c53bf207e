/*
 * Seeds saved stats once. On first launch it copies enemy and boss stats from a bundled JSON file
 * into RobotPrefs, sets hero equip states and hero attack, health and speed, then marks first
 * launch as done. The class is not a MonoBehaviour, so Unity never calls Start, and its owner must
 * call it.
 */
using UnityEngine;
using SimpleJSON;

public class MySettings  {

	public MySettings()
	{
	}
	public void Start () {
	
		if(MyPrefs.isFirst()==0)
		{
			readDataEnemy();
			ControlHero.setEquipState(1,1);
			ControlHero.setEquipState(2,3);
			ControlHero.setEquipState(3,3);
			ControlHero.setEquipState(4,3);
			MyPrefs.setAttack(1,20);
			MyPrefs.setAttack(2,30);
			MyPrefs.setAttack(4,40);
			MyPrefs.setAttack(3,60);

			MyPrefs.setHealth(1,100);
			MyPrefs.setHealth(2,150);
			MyPrefs.setHealth(4,200);
			MyPrefs.setHealth(3,300);
			
			MyPrefs.setSpeed(1,1.5f);
			MyPrefs.setSpeed(2,2.2f);
			MyPrefs.setSpeed(4,3.0f);
			MyPrefs.setSpeed(3,4.5f);
			// The flag is written last, so a launch that stops before this point runs the whole
			// seeding again.
			MyPrefs.setFirst(1);
		}
	}
	public void readDataEnemy()
	{
		// Loads the TextAsset at Resources/Data/data, which is expected to hold an enemy array and
		// a boss array.
		string dt=(Resources.Load("Data/data") as TextAsset).text;
		JSONNode jsonNode = JSON.Parse( dt );
		int numEnemy=jsonNode["enemy"].Count;
		for(int m=0;m<numEnemy;m++)
		{
			string id=jsonNode["enemy"][m]["id"].Value;
			int tier=jsonNode["enemy"][m]["tier"].AsInt;
			int hp=jsonNode["enemy"][m]["hp"].AsInt;
			int dmg=jsonNode["enemy"][m]["dmg"].AsInt;
			float speed=jsonNode["enemy"][m]["speed"].AsFloat;
			int score=jsonNode["enemy"][m]["score"].AsInt;
			setStat(id,tier,hp,dmg,speed,score);
		}
		int numBoss=jsonNode["boss"].Count;
		for(int s=0;s<numBoss;s++)
		{
			string idboss=jsonNode["boss"][s]["id"].Value;
			int hpboss=jsonNode["boss"][s]["hp"].AsInt;
			int dmg1boss=jsonNode["boss"][s]["dmg1"].AsInt;
			int dmg2boss=jsonNode["boss"][s]["dmg2"].AsInt;
			float speed1boss=jsonNode["boss"][s]["speed1"].AsFloat;
			float speed2boss=jsonNode["boss"][s]["speed2"].AsFloat;
			int scoreboss=jsonNode["boss"][s]["score"].AsInt;
			setStatBoss(idboss,hpboss,dmg1boss,dmg2boss,scoreboss,speed1boss,speed2boss);
		}
	}
	public void setStat(string id,int tier,int hp,int dmg,float speed,int score)
	{
		RobotPrefs.setAttack(id,dmg);
		RobotPrefs.setTier(id,tier);
		RobotPrefs.setHealth(id,hp);
		RobotPrefs.setSpeed(id,speed);
		RobotPrefs.setScore(id,score);
	}
	public void setStatBoss(string id,int hp,int dmg1,int dmg2,int score,float speed1,float speed2)
	{
		// A boss's first damage and first speed use the same keys as an enemy's damage and speed.
		// No tier is written, so getTier returns its default of 200 for bosses.
		RobotPrefs.setAttack(id,dmg1);
		RobotPrefs.setAttack2(id,dmg2);
		RobotPrefs.setSpeed(id,speed1);
		RobotPrefs.setSpeed2(id,speed2);
		RobotPrefs.setHealth(id,hp);
		RobotPrefs.setScore(id,score);
	}
}
