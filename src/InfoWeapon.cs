/*
 * Holds a damage value and spawns projectiles from prefabBullet. Each attack method clones the
 * prefab at this object, reparents the clone two or three levels up according to lvParen, and
 * copies indexDam into the clone's own InfoWeapon, so the shot later runs this same collision
 * code. On contact, OnTriggerEnter and OnCollisionEnter check the other object's MoTaVatThe type,
 * strip this object's collider and sprite, and start CallAnim. CallAnim plays a copy of
 * collitionAnimator, waits for its clip to end, and then destroys the effect and, when isDestroy
 * is set, this object.
 */
using UnityEngine;
using System.Collections;

public class InfoWeapon : MonoBehaviour {
	public enum TYPE_WEAPON
	{
		CAN_CHIEN,BAN_XA,SPAM_ENEMY,TU_SAT,BOM_PLAYER,UNKNOWN,BOSS5_BAN_TU_MAT,BOM_BOSS5,
		TAY,Y_TE,CHEM,GAS,BAO_LUC,VU_KHI,DON_DANH,CAN_TAY,DANH_GAN
	}
	/// <summary>
	/// Only BOM_PLAYER and BOM_BOSS5 change behaviour within this class, in OnCollisionEnter.
	/// </summary>
	public TYPE_WEAPON type_weapon=TYPE_WEAPON.UNKNOWN;
	public GameObject prefabBullet;
	/// <summary>
	/// This damage is passed on to every spawned shot, and Start overwrites it for Bay_min and
	/// Cot_set objects.
	/// </summary>
	public int indexDam=1;
	public bool isDestroy=true;
	public GameObject skeMain;
	/// <summary>
	/// A value of 1 parents spawned shots to the great-grandparent, and any other value to the
	/// grandparent, so the transform must have that many ancestors.
	/// </summary>
	public int lvParen=0;
	/// <summary>
	/// This is a template that Start hides and CallAnim clones for each impact. If it is null,
	/// impacts play no effect and this object is never destroyed through CallAnim.
	/// </summary>
	public tk2dSpriteAnimator collitionAnimator;
	public DiemEffectVaCham diemEffectVaCham;
	public bool haveParent=false;
	// Use this for initialization
	void Start () {
		if(collitionAnimator!=null)
		{
			collitionAnimator.gameObject.SetActive(false);
		}
		if(GetComponent<MoTaVatThe>() !=null)
		{
			if(GetComponent<MoTaVatThe>().scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Bay_min)
			{
				// The value scales with map level: lvMap 3 gives 35 here and 25 for Cot_set below.
				indexDam=20+5*CreateMapDuoiDat.lvMap;
			}
			if(GetComponent<MoTaVatThe>().scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Cot_set)
			{
				indexDam=10+5*CreateMapDuoiDat.lvMap;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void AttackBanTenLua()
	{
		StartCoroutine(banTenLua());
	}
	
	public void AttackWeapon()
	{
		SoundManager.Instance.enemyBanDan();
		// The default shot moves in direction (-1, 0) with no rotation.
		AttackWeapon(0,-1,0);
	}
	public void AttackWeapon(float xTile)
	{
		SoundManager.Instance.enemyBanDan();
		// xTile becomes the x direction and y stays 0, so AttackWeapon(2) gives direction (2, 0).
		AttackWeapon(0,xTile,0);
	}
	public void AttackCarPolicePlayer()
	{
		/*xet goc ban queo by player*/
		float gocQueo = ControlCreate.player.transform.eulerAngles.z;
		// The shot takes the player's z rotation at the moment of firing, not this object's
		// rotation.
		GameObject shot= Instantiate(prefabBullet);
		shot.transform.eulerAngles=new Vector3(0,0,gocQueo);
		shot.transform.position= new Vector3(transform.position.x,transform.position.y,shot.transform.position.z);
		if(lvParen==1)
		{
			shot.transform.parent=transform.parent.parent.parent;
		}
		else
		{
			shot.transform.parent=transform.parent.parent;
		}
		MoveScript moveScipt=shot.GetComponent<MoveScript>();
		moveScipt.moveThuong=false;
		moveScipt.moveKoThuongY=false;
		InfoWeapon infoW=shot.GetComponent<InfoWeapon>();
		infoW.indexDam=indexDam;
		moveScipt.transform.rotation= Quaternion.Euler(0,0,gocQueo);
	}
	IEnumerator PolicecarAttack ()
	{
		
		yield return new WaitForSeconds(0f);
	}
	//===============BAN LOAN XA ROBOT
	public void AttackBanTuMat()
	{
		StartCoroutine(boss5BanTuMat());
	}
	IEnumerator boss5BanTuMat ()
	{
		// Ten shots fan out from -45 to 36 degrees in 9-degree steps, one every 0.2 s, each with
		// its own sound.
		float goc=-45;
		for(int i =0;i<10;i++)
		{
			GameObject shot= Instantiate(prefabBullet);
			shot.transform.position= new Vector3(transform.position.x,transform.position.y,shot.transform.position.z);
			
			if(lvParen==1)
			{
				shot.transform.parent=transform.parent.parent.parent;
			}
			else
			{
				shot.transform.parent=transform.parent.parent;
			}
			MoveScript moveScipt=shot.GetComponent<MoveScript>();
			moveScipt.moveThuong=false;		
			InfoWeapon infoW=shot.GetComponent<InfoWeapon>();
			infoW.indexDam=indexDam;
			moveScipt.transform.rotation= Quaternion.Euler(0,0,goc);
			goc+=9;
			SoundManager.Instance.enemyBanDan();
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	IEnumerator banTenLua()
	{
		// In the launch phase the shot is turned 180 degrees and pushed up with force 500, with
		// its collider off so nothing registers on the way up.
		GameObject shot= Instantiate(prefabBullet);
		shot.transform.position= new Vector3(transform.position.x,transform.position.y,shot.transform.position.z);
		if(lvParen==1)
		{
			shot.transform.parent=transform.parent.parent.parent;
		}
		else
		{
			shot.transform.parent=transform.parent.parent;
		}
		InfoWeapon infoW=shot.GetComponent<InfoWeapon>();
		infoW.indexDam=indexDam;
		shot.transform.rotation= Quaternion.Euler(0,0,180);
		shot.GetComponent<Rigidbody>().velocity=Vector3.zero;
		shot.GetComponent<Rigidbody>().AddForce(new Vector3(0,500,0));
		shot.GetComponent<BoxCollider>().enabled=false;
		// After 1 s the shot is re-armed, turned back to 0, and placed above the camera at camera
		// x+4 plus up to 1 either way and camera y+5.
		yield return new WaitForSeconds(1);
		shot.GetComponent<BoxCollider>().enabled=true;
		shot.transform.rotation= Quaternion.Euler(0,0,0);
		shot.transform.position=new Vector3(CreateMapDuoiDat.Instance.camera.transform.position.x+4+Random.Range(-1f,1f),
		                                             CreateMapDuoiDat.Instance.camera.transform.position.y+5,
		                                             shot.transform.position.z);
	}
	
	public void AttackThaBom()
	{
		GameObject shot= Instantiate(prefabBullet);
		// The shot sits 0.2 nearer on z. Only its position, parent and damage are set here, with
		// no direction or rotation.
		shot.transform.position= new Vector3(transform.position.x,transform.position.y,transform.position.z-0.2f);
		if(lvParen==1)
		{
			shot.transform.parent=transform.parent.parent.parent;
		}
		else
		{
			shot.transform.parent=transform.parent.parent;
		}
		InfoWeapon infoW=shot.GetComponent<InfoWeapon>();
		infoW.indexDam=indexDam;
	}
	
	public void AttackWeapon(float goc,float xTile,float yTile)
	{
		GameObject shot= Instantiate(prefabBullet);
		shot.transform.position= new Vector3(transform.position.x,transform.position.y,transform.position.z-0.2f);
		if(lvParen==1)
		{
			shot.transform.parent=transform.parent.parent.parent;
		}
		else
		{
			shot.transform.parent=transform.parent.parent;
		}
		MoveScript moveScipt=shot.GetComponent<MoveScript>();
		moveScipt.direction=new Vector2(xTile, yTile);	
		InfoWeapon infoW=shot.GetComponent<InfoWeapon>();
		infoW.indexDam=indexDam;
		moveScipt.transform.rotation= Quaternion.Euler(0,0,goc);
	}
	
	/// <summary>
	/// Spawns an enemy at (xStart, yStart) in the map above, slides it linearly to (xEnd, yEnd)
	/// over timeStartToEnd seconds, pauses its attack, sets its range to 2.4 and adds it to
	/// arrEnemyShow, so the prefab must carry ControlRobot.
	/// </summary>
	public void thaEnemy(float xStart,float yStart,float xEnd,float yEnd,float timeStartToEnd)
	{
		GameObject shot= Instantiate(prefabBullet);
		shot.transform.position= new Vector3(xStart,yStart,transform.position.z-0.1f);
		shot.transform.parent=transform.parent.parent;//map
		Vector3 pos=new Vector3(xEnd,yEnd,shot.transform.position.z);
		iTween.MoveTo(shot,iTween.Hash("position",pos,
		                                 "time",timeStartToEnd,
		                                 "easetype",iTween.EaseType.linear));
		shot.GetComponent<ControlRobot>().pauseAttack();
		shot.GetComponent<ControlRobot>().rangeAttack1=2.4f;
		CreateMapDuoiDat.Instance.arrEnemyShow.Add(shot);
	}
	/// <summary>
	/// Places one effect in this object's parent, stops this object's MoveScript, and polls each
	/// frame until the default clip stops. It then destroys the effect and, when isDestroy is true,
	/// this object.
	/// </summary>
	IEnumerator CallAnim()
	{
		if(collitionAnimator!=null)
		{
			tk2dSpriteAnimator newAnimator= Instantiate(collitionAnimator,
			                                            new Vector3(                                                                                                                     
			            transform.position.x,
			            transform.position.y,transform.position.z),
			            
			            transform.rotation)
				as tk2dSpriteAnimator;
			newAnimator.transform.parent=transform.parent;
			newAnimator.gameObject.SetActive(true);
			newAnimator.Play(newAnimator.GetClipById(collitionAnimator.DefaultClipId).name);
			if(gameObject.GetComponent<MoveScript>()!=null)
			{
				gameObject.GetComponent<MoveScript>().isMove=false;
			}
			while(newAnimator.IsPlaying(newAnimator.GetClipById(collitionAnimator.DefaultClipId).name))
			{
				yield return null;
			}
			if(newAnimator!=null && newAnimator.gameObject!=null)
			{
				Destroy(newAnimator.gameObject);
			}
			
			if(gameObject!=null && isDestroy==true)
			{
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// This works like CallAnim but places the effect at the given y; the boss bomb uses it to show
	/// the blast 0.8 below itself.
	/// </summary>
	IEnumerator CallAnimPosition(float y)
	{
		if(collitionAnimator!=null)
		{
			tk2dSpriteAnimator newAnimator= Instantiate(collitionAnimator,
			                                            new Vector3(                                                                                                                     
			            transform.position.x,
			            y,transform.position.z),										transform.rotation)
				as tk2dSpriteAnimator;
			newAnimator.transform.parent=transform.parent;
			newAnimator.gameObject.SetActive(true);
			newAnimator.Play(newAnimator.GetClipById(collitionAnimator.DefaultClipId).name);
			if(gameObject.GetComponent<MoveScript>()!=null)
			{
				gameObject.GetComponent<MoveScript>().isMove=false;
			}
			while(newAnimator.IsPlaying(newAnimator.GetClipById(collitionAnimator.DefaultClipId).name))
			{
				yield return null;
			}
			Destroy(newAnimator.gameObject);
			if(isDestroy==true)
			{
				Destroy(gameObject);
			}
		}
	}
	
	
	/// <summary>
	/// Other objects without MoTaVatThe are ignored, and when collitionAnimator is set this object
	/// needs its own MoTaVatThe for the AttackPlayer check.
	/// </summary>
	void OnTriggerEnter (Collider  col)
	{
		MoTaVatThe infoMe=gameObject.GetComponent<MoTaVatThe>();
		MoTaVatThe infoObj=col.gameObject.GetComponent<MoTaVatThe>();
		if(infoObj!=null)
		{	
			if(collitionAnimator!=null)
			{
				// Hitting the player or an obstacle type (0, Hom_sat, Cot_set, ThangMay, Cua_chan)
				// ends the shot. The collider and sprite are removed first, so no further hits
				// register and the shot disappears while the effect plays.
				if(infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Player)
				{
					Destroy(gameObject.GetComponent<Collider>());
					Destroy(gameObject.GetComponent<tk2dSprite>());
					StopCoroutine("CallAnim");
					
					StartCoroutine(CallAnim());
				}
				else if(infoObj.scrollTypeVatThe==0
				        || infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Hom_sat
				        || infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Cot_set
				        || infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.ThangMay
				        || infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Cua_chan) 
				{
					Destroy(gameObject.GetComponent<Collider>());
					Destroy(gameObject.GetComponent<tk2dSprite>());
					StopCoroutine("CallAnim");
					StartCoroutine(CallAnim());
				}
				// Player shots also end on Enemy or Boss_Enemy. These types cannot match the
				// branch above, so one contact starts at most one CallAnim.
				if(infoMe.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.AttackPlayer)
				{
					if(infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Enemy ||
					   infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
					{
						Destroy(gameObject.GetComponent<Collider>());
						Destroy(gameObject.GetComponent<tk2dSprite>());
						StopCoroutine("CallAnim");
						StartCoroutine(CallAnim());
					}
				}
				/* end if(collitionAnimator!=null)*/
			}
			// Independent of the effect, a CompponenRobot on this object loses its collider and
			// calls taoLucMoi on contact with an enemy.
			CompponenRobot compScript= gameObject.GetComponent<CompponenRobot>();
			if(compScript!=null)
			{
				if(infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Enemy ||
				   infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
				{
					Destroy(gameObject.GetComponent<Collider>());
					compScript.taoLucMoi();
				}
			}
		}
	}
	
	
	/// <summary>
	/// In this solid-contact version the player is the only target for every shot, obstacles are
	/// not checked, AttackPlayer shots end on Enemy but not on Boss_Enemy, and CompponenRobot only
	/// loses its collider. This object's own animator is also removed on player contact.
	/// </summary>
	void OnCollisionEnter (Collision  col)
	{
		MoTaVatThe infoMe=gameObject.GetComponent<MoTaVatThe>();
		MoTaVatThe infoObj=col.gameObject.GetComponent<MoTaVatThe>();
		if(infoObj!=null)
		{
			if(collitionAnimator!=null)
			{
				if(infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Player)
				{
					Destroy(gameObject.GetComponent<Collider>());
					Destroy(gameObject.GetComponent<tk2dSprite>());
					if(gameObject.GetComponent<tk2dSpriteAnimator>()!=null)
					{
						Destroy(gameObject.GetComponent<tk2dSpriteAnimator>());
					}
					StartCoroutine(CallAnim());
				}
				if(infoMe.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.AttackPlayer)
				{
					if(infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Enemy)
					{
						Destroy(gameObject.GetComponent<Collider>());
						Destroy(gameObject.GetComponent<tk2dSprite>());
						StartCoroutine(CallAnim());
					}
				}
				/* end if(collitionAnimator!=null)*/
			}
			CompponenRobot compScript= gameObject.GetComponent<CompponenRobot>();
			if(compScript!=null)
			{
				if(infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Enemy ||
				   infoObj.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Boss_Enemy)
				{
					Destroy(gameObject.GetComponent<Collider>());
				}
			}
		}
		// Bomb handling runs on any collision, even with objects that lack MoTaVatThe. A player
		// bomb passes its animator to MuaBom, which must be on its parent.
		if(type_weapon==TYPE_WEAPON.BOM_PLAYER)
		{
			transform.parent.GetComponent<MuaBom>().boomNo( gameObject.GetComponent<tk2dSpriteAnimator>());
			cameraShake.Shake();
			SoundManager.Instance.soundBomNo();
		}
		if(type_weapon==TYPE_WEAPON.BOM_BOSS5)
		{
			Destroy( gameObject.GetComponent<Collider>());
			Destroy( gameObject.GetComponent<tk2dSprite>());
			// The boss bomb removes itself after the clip only when isDestroy is true.
			StartCoroutine(CallAnimPosition(transform.position.y-0.8f));
			cameraShake.Shake();
			SoundManager.Instance.soundBomNo();
		}
	}
}
