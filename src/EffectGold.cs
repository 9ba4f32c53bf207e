/*
 * Counts a text label toward a new balance one frame at a time, starting from curMoney, which
 * callers set to the shown value beforehand.
 */
using UnityEngine;
using System.Collections;

public class EffectGold : MonoBehaviour {
	public int curMoney;

	// Use this for initialization
	void Start () {
	
	}
	public IEnumerator setTien(int realMoney)
	{

		if(this.curMoney<realMoney)
		{
			while(curMoney<realMoney)
			{
				// The step shrinks with the gap (987, 98, 9, 1) and is clamped so it never
				// overshoots. Going from 0 to 1200 shows 987, 1085, 1183, 1192, then counts by one
				// to 1200.
				if(realMoney-curMoney>1000)
				{
					curMoney+=987;
				}
				else if(realMoney-curMoney>100)
				{
					curMoney+=98;
				}
				else if(realMoney-curMoney>10)
				{
					curMoney+=9;
				}
				else
				{
					curMoney+=1;
				}
				if(curMoney>=realMoney)
					curMoney=realMoney;
				this.gameObject.GetComponent<tk2dTextMesh>().text = string.Empty+curMoney;
				yield return new WaitForSeconds(0);
			}
			
		}
		else if(this.curMoney>realMoney)
		{
			// A decrease uses the same steps downward.
			while(curMoney>realMoney)
			{
				if(curMoney-realMoney>1000)
				{
					curMoney-=987;
				}
				else if(curMoney-realMoney>100)
				{
					curMoney-=98;
				}
				else if(curMoney-realMoney>10)
				{
					curMoney-=9;
				}
				else
				{
					curMoney-=1;
				}
				if(curMoney<=realMoney)
					curMoney=realMoney;
				this.gameObject.GetComponent<tk2dTextMesh>().text =  string.Empty+curMoney;
				yield return new WaitForSeconds(0);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
