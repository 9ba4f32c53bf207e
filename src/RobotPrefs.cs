/*
 * Stores enemy and boss stats in PlayerPrefs under a stat prefix followed by the robot id string,
 * so HEALTH with id "7" gives the key HEALTH7. Each setter saves immediately, so seeding one enemy
 * from MySettings writes storage five times and one boss six times.
 */
using UnityEngine;

public class RobotPrefs {
	public const string ATTACK="ATTACK";
	public const string ATTACK2="ATTACK2";
	public const string HEALTH="HEALTH";
	public const string SPEED="SPEED";
	public const string SPEED2="SPEED2";
	public const string TIER="TIER";
	public const string SCORE="SCORE";
	public static void setAttack(string id,int attack)
	{
		PlayerPrefs.SetInt(ATTACK+id,attack);
		PlayerPrefs.Save();
	}	
	/// <summary>
	/// Ids that were never seeded read defaults: attack 10, attack2 50, health 100, tier 200, both
	/// speeds 1.2, score 0.
	/// </summary>
	public static int getAttack(string id)
	{
		return PlayerPrefs.GetInt(ATTACK+id,10);;
	}
	public static void setAttack2(string id,int attack2)
	{
		PlayerPrefs.SetInt(ATTACK2+id,attack2);
		PlayerPrefs.Save();
	}	
	public static int getAttack2(string id)
	{
		return PlayerPrefs.GetInt(ATTACK2+id,50);;
	}
	public static void setHealth(string id,int health)
	{
		PlayerPrefs.SetInt(HEALTH+id,health);
		PlayerPrefs.Save();
	}
	public static int getHealth(string id)
	{
		return PlayerPrefs.GetInt(HEALTH+id,100);;
	}
	
	/// <summary>
	/// The tier arrives in a parameter named pow; MySettings passes the JSON tier field to it.
	/// </summary>
	public static void setTier(string id,int pow)
	{
		PlayerPrefs.SetInt(TIER+id,pow);
		PlayerPrefs.Save();
	}
	public static int getTier(string id)
	{
		return PlayerPrefs.GetInt(TIER+id,200);;
	}
	public static void setSpeed(string id,float speed)
	{
		PlayerPrefs.SetFloat(SPEED+id,speed);
		PlayerPrefs.Save();
	}
	public static float getSpeed(string id)
	{
		return PlayerPrefs.GetFloat(SPEED+id,1.2f);;
	}
	public static void setSpeed2(string id,float speed2)
	{
		PlayerPrefs.SetFloat(SPEED2+id,speed2);
		PlayerPrefs.Save();
	}
	public static float getSpeed2(string id)
	{
		return PlayerPrefs.GetFloat(SPEED2+id,1.2f);;
	}
	public static void setScore(string id,int score)
	{
		PlayerPrefs.SetInt(SCORE+id,score);
		PlayerPrefs.Save();
	}
	public static int getScore(string id)
	{
		return PlayerPrefs.GetInt(SCORE+id,0);;
	}

}
