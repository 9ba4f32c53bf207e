/*
 * Runs a bomb-call effect. goiBoom or goiBoomNLan hides bongDo and spawns rocket clones under this
 * object. boomNo turns a rocket into an explosion and releases the rocket's first child. Update
 * bobs item while bongDo has a clip. Rockets stay listed in arrTenLua until boomNo removes them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MuaBom : MonoBehaviour {
	public GameObject item;
	public tk2dSpriteAnimator bongDo;
	public tk2dSpriteAnimator tenLua;
	public tk2dSpriteAnimator destroy;
	public InfoWeapon infW1;
	public InfoWeapon infW2;
	
	List<tk2dSpriteAnimator> arrTenLua = new List<tk2dSpriteAnimator>();
	// Use this for initialization
	void Start () 
	{
	}
	
	public void setupDamBoom(int dam)
	{
		infW1.indexDam = dam;
		infW2.indexDam = dam;
	}
	
	public void goiBoom()
	{
		bongDo.gameObject.SetActive(false);
		for(int i = 0; i < 5; i++)
		{
			// Spawns five rockets on a rising diagonal, at local (2,4), (4,5.5), (6,7), (8,8.5)
			// and (10,10).
			addTenLua(2 + 2 * i, 4 + 1.5f * i);
		}
	}
	
	public void goiBoomNLan()
	{
		StartCoroutine(goiBoomNLanDay());
		
	}
	
	IEnumerator goiBoomNLanDay()
	{
		bongDo.gameObject.SetActive(false);
		for(int j = 0; j < 3; j++)
		{
			for(int i = 0; i < 5; i++)
			{
				// Three waves 0.4 seconds apart, each shifted 0.5 right of the last. For example,
				// the first rocket of wave j=2 lands at (3,4).
				addTenLua(2 + 2 * i + j * 0.5f, 4 + 1.5f * i);
			}
			yield return new WaitForSeconds(0.4f);
		}
	}
	
	public void boomNo(tk2dSpriteAnimator gameObj)
	{
		addDestroy(gameObj.transform.localPosition.x, gameObj.transform.localPosition.y);
		if(gameObj.transform.childCount > 0 && gameObj.transform.GetChild(0) != null)
		{
			gameObj.transform.GetChild(0).gameObject.SetActive(true);
			// The child is detached before the rocket is destroyed, because Destroy also removes
			// children.
			gameObj.transform.GetChild(0).parent = null;
		}
		Destroy (gameObj.gameObject);
		arrTenLua.Remove(gameObj);
	}
	
	// Update is called once per frame
	void Update () {
		if(bongDo.CurrentClip != null)
		{
			int currentFrame = bongDo.CurrentFrame;
			
			// Frames 0 to 3 lower item by 0.01 per frame to about 0.44, and later frames raise it
			// to about 0.61. x and z are forced to 0.
			if(currentFrame <= 3)
			{
				if(item.transform.localPosition.y >= 0.45f)
				{
					item.transform.localPosition = new Vector3(0, item.transform.localPosition.y - 0.01f, 0);
				}
			}
			else
			{
				if(item.transform.localPosition.y <= 0.6f)
				{
					item.transform.localPosition = new Vector3(0, item.transform.localPosition.y + 0.01f, 0);
				}
			}
		}
	}
	
	
	public void addTenLua(float xTenLua, float yTenLua)
	{
		tk2dSpriteAnimator obj = Instantiate(tenLua);
		obj.transform.parent = this.transform;
		obj.gameObject.SetActive(true);
		obj.transform.localPosition = new Vector3(xTenLua, yTenLua, 0);
		arrTenLua.Add(obj);
	}
	
	
	public void addDestroy(float xDestroy, float yNo)
	{
		tk2dSpriteAnimator obj = Instantiate(destroy);
		obj.transform.parent = this.transform;
		obj.gameObject.SetActive(true);
		// Places the explosion 0.45 below the given point. boomNo passes the rocket's local
		// position, which is measured in the same parent.
		obj.transform.localPosition = new Vector3(xDestroy, yNo - 0.45f, 0);
	}
}
