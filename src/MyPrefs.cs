/*
 * Reads and writes hero stats in PlayerPrefs under a prefix plus the hero id, so ATTACK_PLAYER
 * with hero 3 becomes the key ATTACK_PLAYER3. The power maximum and the first-launch flag are
 * single global keys.
 */
using UnityEngine;

public class MyPrefs {
	public const string ATTACK="ATTACK_PLAYER";
	public const string HEALTH="HEALTH_PLAYER";
	public const string POW_MAX="POW_MAX_PLAYER";
	public const string SPEED="SPEED_PLAYER";
	public const string SCORE_MULTIPLIER="SCORE_MULTIPLIER_PLAYER";
	public const string GOLD_MULTIPLIER="GOLD_MULTIPLIER_PLAYER";
	public const string JUMP_HEIGHT="JUMP_HEIGHT_PLAYER";
	public const string FIRST_LOGIN="FIRST_LOGIN";

	/// <summary>
	/// Every setter saves at once, so each value reaches storage without waiting for the
	/// application to quit.
	/// </summary>
	public static void setFirst(int attack)
	{
		PlayerPrefs.SetInt(FIRST_LOGIN,attack);
		PlayerPrefs.Save();
	}
	public static int isFirst()
	{
		// Returns 0 until setFirst stores another value; MySettings uses this to detect first
		// launch.
		return PlayerPrefs.GetInt(FIRST_LOGIN,0);;
	}
	public static void setAttack(int idHero,int attack)
	{
		PlayerPrefs.SetInt(ATTACK+idHero,attack);
		PlayerPrefs.Save();
	}	
	/// <summary>
	/// Absent keys fall back to fixed defaults: attack 20, health 100, power 200, speed 1.2.
	/// </summary>
	public static int getAttack(int idHero)
	{
		return PlayerPrefs.GetInt(ATTACK+idHero,20);;
	}
	public static void setHealth(int idHero,int health)
	{
		PlayerPrefs.SetInt(HEALTH+idHero,health);
		PlayerPrefs.Save();
	}
	public static int getHealth(int idHero)
	{
		return PlayerPrefs.GetInt(HEALTH+idHero,100);;
	}
	
	public static void setPow(int pow)
	{
		PlayerPrefs.SetInt(POW_MAX,pow);
		PlayerPrefs.Save();
	}
	public static int getPow()
	{
		return PlayerPrefs.GetInt(POW_MAX,200);;
	}
	public static void setSpeed(int idHero,float speed)
	{
		PlayerPrefs.SetFloat(SPEED+idHero,speed);
		PlayerPrefs.Save();
	}
	public static float getSpeed(int idHero)
	{
		return PlayerPrefs.GetFloat(SPEED+idHero,1.2f);;
	}
}
