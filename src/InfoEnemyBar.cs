/*
 * Shows an enemy's health as a clipped sprite and its level as text.
 */
using UnityEngine;

public class InfoEnemyBar : MonoBehaviour {
	private Rect spriteRec;
	public tk2dClippedSprite bloodS;
	public tk2dTextMesh textLvl;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clamps the fraction to 0..1 and shifts the clip rectangle left by the missing part; 0.25
	/// remaining gives x = -0.75.
	/// </summary>
	public void setupBlood(float tileMauCon)
	{
		if (tileMauCon < 0)
			tileMauCon = 0;
		if (tileMauCon >1)
			tileMauCon = 1;
		spriteRec = bloodS.ClipRect;
		float tleColor = 1 - tileMauCon;
		spriteRec.x = -tleColor;
		bloodS.ClipRect = spriteRec;
	}
	public void setupLvl(int indexLvl)
	{
		textLvl.text = "" + indexLvl;
	}

}
