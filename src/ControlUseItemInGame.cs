/*
 * Drives one in-game slot button for either a consumable item or a vehicle. setupItem or
 * setupVehicle picks the sprite, reads the owned count from ControlItem or ControlVehicles and
 * shows it as "x"+count. useItem or useVehicle then spends one, writes the count back and asks
 * ControlPlayer or ControlCreate to apply it. Item uses are separated by a cooldown counted down
 * in FixedUpdate, while a vehicle slot works once.
 */
using UnityEngine;

public class ControlUseItemInGame : MonoBehaviour 
{
	//chi so tren file png

	public const int MauNho =1;
	public const int MauTo =2;
	public const int AttackNho =3;
	public const int AttackTo =4;
	public const int GiayNho =5;
	public const int GiayTo =6;
	public const int KhienNho =7;
	public const int KhienTo =8;
	public const int boomNho =9;
	public const int boomTo =10;
	
	public const int CarPolice =6;
	public const int Monster1 =8;
	public const int Monster2 =2;
	public const int Vehicle1 =3;
	private int idMauTo;
	public tk2dSprite spriteTk;
	public int soLuongItem;

	public tk2dTextMesh text;
	int idMauNho=1;
	int idAttackNho=11;
	int idAttackTo=7;
	int idGiayNho=5;
	int idGiayTo=10;
	int idKhienNho=4;
	int idKhienTo=9;
	int idBomNho=83;
	int idBomTo=82;
	int idItem;
	float countTimeCho;
	bool isTimeCho=false;
	/// <summary>
	/// This cap is static, so it is the same for every slot: with 14 owned, the slot shows x10 and
	/// can spend only 10.
	/// </summary>
	static int maxItem=10;//item max x*
	public float thoiGianCho=2f;
	public bool isVehicleNotUse=true;
	// Use this for initialization
	void Start ()
	{
	}
	void FixedUpdate()
	{
		updateTimeCho();
		
	}
	public void setupItem(int idItem)
	{
		switch(idItem)
		{
		case MauNho:
			spriteTk.SetSprite(idMauNho);
			break;
		case MauTo:
			spriteTk.SetSprite(idMauTo);
			break;
		case AttackNho:
			spriteTk.SetSprite(idAttackNho);
			break;
		case AttackTo:
			spriteTk.SetSprite(idAttackTo);
			break;
		case GiayNho:
			spriteTk.SetSprite(idGiayNho);
			break;
		case GiayTo:
			spriteTk.SetSprite(idGiayTo);
			break;
		case KhienNho:
			spriteTk.SetSprite(idKhienNho);
			break;
		case KhienTo:
			spriteTk.SetSprite(idKhienTo);
			break;
		case boomNho:
			spriteTk.SetSprite(idBomNho);
			break;
		case boomTo:
			spriteTk.SetSprite(idBomTo);
			break;
		default:
			spriteTk.SetSprite(MauNho);
			break;
		}
		int numHave=ControlItem.getHaveItem(idItem);
		// On map index 0 the small-bomb slot shows 2 whatever the stock is, and the cap below
		// leaves it at 2.
		if(CreateMapDuoiDat.indexMap1==0)
		{
			if(idItem==boomNho)//gui cho 2 boom o map 1
			{
				numHave=2;
			}
		}
		// This is kept so that useItem and useVehicle pass on the same id that setup displayed.
		this.idItem=idItem;
		
		if(numHave>maxItem)
		{
			soLuongItem=maxItem;
		}
		else
		{
			soLuongItem=numHave;
		}
		text.text="x"+soLuongItem;
	}
	//anh phuong tien
	public void setupVehicle(int idVehicle)
	{
		switch(idVehicle)
		{
		case 1:
			spriteTk.SetSprite(Vehicle1);
			break;
		case 2:
			spriteTk.SetSprite(CarPolice);
			break;
		case 3:
			spriteTk.SetSprite(Monster1);
			break;
		case 4:
			spriteTk.SetSprite(Monster2);
			break;
		default:
			spriteTk.SetSprite(CarPolice);
			break;
		}
		// Vehicle counts are not capped by maxItem.
		int numHave=ControlVehicles.getNumVer(idVehicle);
		this.idItem=idVehicle;
		soLuongItem=numHave;
		text.text="x"+soLuongItem;
	}
	public void useItem()
	{
		// An item is refused while either player flag is set, while the cooldown runs, or when the
		// slot is empty.
		if(ControlCreate.player.GetComponent<ControlPlayer>().isNguoiMayBanXa==false
		   && ControlCreate.player.GetComponent<ControlPlayer>().isNguoiMayDanhGan==false)
		{
			if(isTimeCho==false)
			{
				if(soLuongItem>0)
				{
					// With thoiGianCho 2 and a 0.02 s fixed step, about 100 FixedUpdate calls pass
					// before the next use is accepted.
					countTimeCho=thoiGianCho;
					isTimeCho=true;
					soLuongItem--;
					
					// On map index 0 the stored counts are not decremented, so uses there leave
					// the ControlItem stock unchanged.
					if(CreateMapDuoiDat.indexMap1!=0)
					{
						ControlItem.setHaveItem(idItem,ControlItem.getHaveItem(idItem)-1);
					}
					text.text="x"+soLuongItem;
					ControlCreate.player.GetComponent<ControlPlayer>().useItenInGame(idItem);
					// Once the shown count reaches zero the first child is hidden, and nothing in
					// this class shows it again.
					if(soLuongItem <=0)
					{
						transform.GetChild(0).gameObject.SetActive(false);
					}
				}
			}
		}
	}
	public void useVehicle()
	{
		// isVehicleNotUse is cleared on the first use and never set back here, so a slot launches
		// at most one vehicle unless other code resets the public field.
		if(isVehicleNotUse
		   && ControlCreate.player.GetComponent<ControlPlayer>().type_state!=ControlPlayer.TYPE_STATE.BLOCK)
		{
			if(soLuongItem>0)
			{
				isVehicleNotUse=false;
				soLuongItem--;
				// Unlike items, vehicle stock is decremented on every map.
				ControlVehicles.setNumVer(idItem,ControlVehicles.getNumVer(idItem)-1);
				text.text="x"+soLuongItem;
				ControlCreate.Instance.useVehicle();
			}
		}
	}
	/// <summary>
	/// The flag clears on the first step after the counter reaches zero or below, so the cooldown
	/// can last one step longer than thoiGianCho.
	/// </summary>
	void updateTimeCho()
	{
		if(isTimeCho==true)
		{
			if(countTimeCho>0)
			{
				countTimeCho-=Time.deltaTime;
			}
			else
			{
				isTimeCho=false;
			}
		}
	}
	
}
