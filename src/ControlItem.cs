/*
 * Runs an item shop panel with ten items, numbered 1 to 10, and three equip slots. Picking an item
 * sets its title and info keys, moves the selection marker and decides whether the equip button
 * shows. Buying takes gold or gems, adds one to the item's PlayerPrefs count and puts the item in
 * the first empty slot. Equipping fills a slot, and the slot handlers empty one. curItemSelect and
 * idSlot1 to idSlot3, where 0 means empty, are shared by all handlers, and the slots are copied
 * into ControlCreate statics.
 */
using UnityEngine;
using System.Collections;

public class ControlItem : MonoBehaviour
{
		public tk2dTextMesh lblTitleItem;
		public tk2dTextMesh lblInfoItem;
		public tk2dTextMesh lblHaveItem;
		public tk2dTextMesh txtGem;
		public tk2dTextMesh txtCoin;
		/// <summary>
		/// One sprite per equip slot: index 0 to 2 for slots 1 to 3. SetSprite gives it the
		/// selected item's sprite when that slot is filled.
		/// </summary>
		public tk2dSprite[] item =new tk2dSprite[3];
		/// <summary>
		/// Sprite ids passed to SetSprite, indexed by curItemSelect-1.
		/// </summary>
		int[] idItem = new int[] {62,75,73,76,77,74,72,64,7,6};
		public const string HAVE_ITEM="HAVE_ITEM";
		/// <summary>
		/// One-based item number, 1 to 10, so every array lookup subtracts 1.
		/// </summary>
		public int curItemSelect;
		/// <summary>
		/// Item number held by each slot, 0 for empty; fields default to 0, so all slots start
		/// empty.
		/// </summary>
		int idSlot1;
		int idSlot2;
		int idSlot3;
		/// <summary>
		/// Price per item, indexed by curItemSelect-1. Odd-numbered items cost gold, even-numbered
		/// cost gems; item 4 reads valueItem[3]=30 gems.
		/// </summary>
		int[] valueItem = new int[] {1000,10,3000,30,2000,20,3000,30,1500,15};
		public GameObject btnEquip;
		public GameObject choiseItem;
		public GameObject[] fireWorks;
		/// <summary>
		/// Count labels for the three slots, showing "x" plus the owned count of the slotted item.
		/// </summary>
		public tk2dTextMesh[] Soluong;
		public tk2dUIScrollableArea scrollArea;
		public GameObject notification;
		public GameObject content;
		/// <summary>
		/// Marker position per item as {x, y}, row curItemSelect-1. Items alternate between x -0.4
		/// and 1.12, and y drops every two items: item 4 reads row 3, (1.12, -1.17).
		/// </summary>
		float[,] positionChoise = new float[,] {
				{-0.4f,-0.14f},{1.12f,-0.14f},
				{-0.4f,-1.17f},{1.12f,-1.17f},
				{-0.4f,-2.27f},{1.12f,-2.27f},
				{-0.4f,-3.37f},{1.12f,-3.37f},
				{-0.4f,-4.44f},{1.12f,-4.44f}
				};

		void Start ()
		{
				curItemSelect=1;
				lblTitleItem.Key="small_health";
				lblInfoItem.Key="restore_20_hp";
				lblHaveItem.Key="you_have";
				lblHaveItem.text=lblHaveItem.text+": "+getHaveItem(1);
				// Only the owned count decides here, because the slots are still empty at start.
				if(getHaveItem(1)==0){
						btnEquip.SetActive(false);
				}
				else{
						btnEquip.SetActive(true);
				}
				choiseItem.transform.localPosition=new Vector3(positionChoise[curItemSelect-1,0],positionChoise[curItemSelect-1,1],-2f);
				
		}

		void  Update ()
		{
				
		}

		void btnItem1 ()
		{
				// setPhaohoa reads curItemSelect again after its wait, so the previous item's
				// fireworks are switched off here before the selection changes.
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=1;
				lblTitleItem.Key="small_health";
				lblInfoItem.Key="restore_20_hp";
				setItem();
		}
		void btnItem2 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=2;
				lblTitleItem.Key="big_health";
				lblInfoItem.Key="restore_50_hp";
				setItem();
		}
		void btnItem3 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=3;
				lblTitleItem.Key="small_attack";
				lblInfoItem.Key="increase_20_damage_(last_5_seconds)";
				setItem();
		}
		void btnItem4 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=4;
				lblTitleItem.Key="big_attack";
				lblInfoItem.Key="increase_40_damage_(last_10_seconds)";
				setItem();
		}
		void btnItem5 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=5;
				lblTitleItem.Key="small_speed";
				lblInfoItem.Key="increase_20_speed_(last_5_seconds)";
				setItem();
		}
		void btnItem6 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=6;
				lblTitleItem.Key="big_speed";
				lblInfoItem.Key="increase_40_speed_(last_10_seconds)";
				setItem();
		}
		void btnItem7 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=7;
				lblTitleItem.Key="small_defence";
				lblInfoItem.Key="shield_you_from_all_damages_(last_5_seconds)";
				setItem();
		}
		void btnItem8 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=8;
				lblTitleItem.Key="big_defence";
				lblInfoItem.Key="shield_you_from_all_damages_(last_10_seconds)";
				setItem();
		}
		void btnItem9 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=9;
				lblTitleItem.Key="drop_bomb";
				lblInfoItem.Key="drop_1_wave_bomb";
				setItem();
		}
		void btnItem10 ()
		{
				fireWorks[curItemSelect-1].SetActive(false);
				curItemSelect=10;
				lblTitleItem.Key="extra_bomb";
				lblInfoItem.Key="drop_3_wave_bomb";
				setItem();
		}
		/// <summary>
		/// Each btnItem handler calls this after setting curItemSelect. The count-based choice
		/// below is then overridden by the slot rule.
		/// </summary>
		void setItem ()
		{
				SoundManager.Instance.btnClickTouch();
				lblHaveItem.Key="you_have";
				lblHaveItem.text=lblHaveItem.text+": "+getHaveItem(curItemSelect);
				if(getHaveItem(curItemSelect)==0){
						btnEquip.SetActive(false);
				}
				else{
						btnEquip.SetActive(true);
				}
				choiseItem.transform.localPosition=new Vector3(positionChoise[curItemSelect-1,0],positionChoise[curItemSelect-1,1],-2f);
				// Equip is offered only if the item is in no slot, at least one slot is empty and
				// at least one is owned. If all three slots hold other items, it stays hidden.
				if(idSlot1!=curItemSelect && idSlot2!=curItemSelect && idSlot3!=curItemSelect){
						if(idSlot1==0 || idSlot2==0|| idSlot3==0){
								if(getHaveItem(curItemSelect)>0){
										btnEquip.SetActive(true);
								}
								else{
										btnEquip.SetActive(false);
								}
						}
						else{
								btnEquip.SetActive(false);
						}
				}
				else{
						btnEquip.SetActive(false);
				}

		}

		void btnSlot1 ()
		{
				SoundManager.Instance.btnClickTouch();
				// The local slot and ControlCreate.idItem1 are cleared together so they stay the
				// same.
				idSlot1=0;
				ControlCreate.idItem1 = 0;
				item[0].gameObject.SetActive(false);
				// Emptying a slot may make the current item equippable again, so the same slot
				// rule is checked once more.
				if(idSlot1!=curItemSelect && idSlot2!=curItemSelect && idSlot3!=curItemSelect){
						if(idSlot1==0 || idSlot2==0||idSlot3==0){
								btnEquip.SetActive(getHaveItem(curItemSelect)>0);
						}
						else{
								btnEquip.SetActive(false);
						}
				}
				else{
						btnEquip.SetActive(false);
				}
				Soluong[0].gameObject.SetActive(false);
							
		}
		void btnSlot2 ()
		{
				SoundManager.Instance.btnClickTouch();
				idSlot2=0;
				ControlCreate.idItem2 = 0;
				item[1].gameObject.SetActive(false);
				if(idSlot1!=curItemSelect && idSlot2!=curItemSelect && idSlot3!=curItemSelect){
						if(idSlot1==0 || idSlot2==0||idSlot3==0){
								btnEquip.SetActive(getHaveItem(curItemSelect)>0);
						}
						else{
								btnEquip.SetActive(false);
						}
				}
				else{
						btnEquip.SetActive(false);
				}
				Soluong[1].gameObject.SetActive(false);
		}
		void btnSlot3 ()
		{
				SoundManager.Instance.btnClickTouch();
				idSlot3=0;
				ControlCreate.idItem3 = 0;
				item[2].gameObject.SetActive(false);
				if(idSlot1!=curItemSelect && idSlot2!=curItemSelect && idSlot3!=curItemSelect){
						if(idSlot1==0 || idSlot2==0||idSlot3==0){
								btnEquip.SetActive(getHaveItem(curItemSelect)>0);
						}
						else{
								btnEquip.SetActive(false);
						}
				}
				else{
						btnEquip.SetActive(false);
				}
				Soluong[2].gameObject.SetActive(false);
		}

		void btnBuyTouch ()
		{
				SoundManager.Instance.btnClickTouch();
				// Odd item numbers check gold and even ones check gems. If funds are short, the
				// notification shows and nothing is bought.
				if(curItemSelect%2 == 1){
						if(GameSetting.getGold()<valueItem[curItemSelect-1]){
								notification.SetActive(true);
								notification.GetComponent<Notification>().txtNotification.Key="no_money";
								return;
						}
				}
				else{
						if(GameSetting.getGem()<valueItem[curItemSelect-1]){
								notification.SetActive(true);
								notification.GetComponent<Notification>().txtNotification.Key="no_money";
								return;
						}
				}
				if(curItemSelect%2 == 1){
						GameSetting.setGold(GameSetting.getGold()-valueItem[curItemSelect-1]);
						// The EffectGold coroutine receives the new total after the deduction.
						StartCoroutine(txtCoin.GetComponent<EffectGold>().setTien(GameSetting.getGold()));
				}
				else{
						GameSetting.setGem(GameSetting.getGem()-valueItem[curItemSelect-1]);
						StartCoroutine(txtGem.GetComponent<EffectGold>().setTien(GameSetting.getGem()));
				}
				// Adds one to the stored count, saved at once through setHaveItem.
				setHaveItem(curItemSelect,getHaveItem(curItemSelect)+1);
				lblHaveItem.text="You Have: "+ getHaveItem(curItemSelect);
				btnEquip.SetActive(true);
				Debug.Log(idSlot1+"  "+idSlot2+"  "+idSlot3+"  "+curItemSelect+"  ");
				// Places a newly bought item in the first empty slot, tried in the order 1, 2, 3.
				// If it is already slotted or all slots are full, nothing changes here.
				if(idSlot1!=curItemSelect && idSlot2!=curItemSelect && idSlot3!=curItemSelect){
						if(idSlot1==0){
								idSlot1=curItemSelect;
								item[0].gameObject.SetActive(true);
								item[0].SetSprite(idItem[curItemSelect-1]);
								ControlCreate.idItem1 = curItemSelect;
					
						}
						else if(idSlot2==0){
								idSlot2=curItemSelect;
								item[1].gameObject.SetActive(true);
								item[1].SetSprite(idItem[curItemSelect-1]);
								ControlCreate.idItem2 = curItemSelect;
				
						}
						else if(idSlot3==0){
								idSlot3=curItemSelect;
								item[2].gameObject.SetActive(true);
								item[2].SetSprite(idItem[curItemSelect-1]);
								ControlCreate.idItem3 = curItemSelect;

						}
				}
				// Updates the count label of the slot holding this item, whether it was just
				// placed or equipped earlier.
				if(curItemSelect==idSlot1){
						Soluong[0].gameObject.SetActive(true);
						Soluong[0].text = "x"+getHaveItem(curItemSelect);
				}
				if(curItemSelect==idSlot2){
						Soluong[1].gameObject.SetActive(true);
						Soluong[1].text = "x"+getHaveItem(curItemSelect);
				}
				if(curItemSelect==idSlot3){
						Soluong[2].gameObject.SetActive(true);
						Soluong[2].text ="x"+getHaveItem(curItemSelect);
				}
				if(idSlot1!=curItemSelect && idSlot2!=curItemSelect && idSlot3!=curItemSelect){
						if(idSlot1==0 || idSlot2==0||idSlot3==0){
								btnEquip.SetActive(true);
						}
						else{
								btnEquip.SetActive(false);
						}
				}
				else{
						btnEquip.SetActive(false);
				}
				string itemName = string.Empty;
				// Uses the same keys as the btnItem handlers for the analytics event; a number
				// outside 1 to 10 logs "Error".
				switch(curItemSelect){
				case 1:itemName="small_health" ;
						break;
				case 2:itemName="big_health" ;
						break;
				case 3:itemName="small_attack" ;
						break;
				case 4:itemName="big_attack" ;
						break;
				case 5:itemName="small_speed" ;
						break;
				case 6:itemName="big_speed" ;
						break;
				case 7:itemName="small_defence" ;
						break;
				case 8:itemName="big_defence";
						break;
				case 9:itemName="drop_bomb";
						break;
				case 10:itemName="extra_bomb";
						break;
				default:itemName="Error";
						break;
				}
				AnalyticsClient.Instance.setEventLog("Item","Buy",itemName,1);
				StartCoroutine(setPhaohoa());

		}
		IEnumerator setPhaohoa ()
		{
				// Shows the bought item's fireworks for 0.5 seconds.
				fireWorks[curItemSelect-1].SetActive(true);
				yield return new WaitForSeconds(0.5f);
				fireWorks[curItemSelect-1].SetActive(false);
		}
		void btnEquipTouch ()
		{
				SoundManager.Instance.btnClickTouch();
				// Uses the same first-empty-slot order as buying and also shows the slot's count
				// label. The button is hidden at the end in every case.
				if(idSlot1!=curItemSelect && idSlot2!=curItemSelect && idSlot3!=curItemSelect){
						if(idSlot1==0){
								idSlot1=curItemSelect;
								item[0].gameObject.SetActive(true);
								item[0].SetSprite(idItem[curItemSelect-1]);
								ControlCreate.idItem1 = curItemSelect;
								Soluong[0].gameObject.SetActive(true);
								Soluong[0].text = "x"+getHaveItem(curItemSelect);
						}
						else if(idSlot2==0){
								idSlot2=curItemSelect;
								item[1].gameObject.SetActive(true);
								item[1].SetSprite(idItem[curItemSelect-1]);
								ControlCreate.idItem2 = curItemSelect;
								Soluong[1].gameObject.SetActive(true);
								Soluong[1].text = "x"+getHaveItem(curItemSelect);
						}
						else if(idSlot3==0){
								idSlot3=curItemSelect;
								item[2].gameObject.SetActive(true);
								item[2].SetSprite(idItem[curItemSelect-1]);
								ControlCreate.idItem3 = curItemSelect;
								Soluong[2].gameObject.SetActive(true);
								Soluong[2].text =  "x"+getHaveItem(curItemSelect);
						}
				}
				btnEquip.SetActive(false);
		}
		static public void setHaveItem (int id,int haveItem)
		{
				// Key is HAVE_ITEM plus the item number, for example "HAVE_ITEM3". Save writes it
				// to storage at once.
				PlayerPrefs.SetInt(HAVE_ITEM+id,haveItem);
				PlayerPrefs.Save();
		}
		static public  int getHaveItem (int id)
		{
				// Returns 0 for an item never bought.
				return PlayerPrefs.GetInt(HAVE_ITEM+id,0);
		}
		void touchRowTop ()
		{
				
				Vector3 pos = content.transform.localPosition;
				Debug.Log(pos.y);
				// touchRowTop and touchRowBot jump the scroll content to y 0 or y 2.1, keeping x
				// and z.
				content.transform.localPosition = new Vector3(pos.x,0,pos.z);
		}
		void touchRowBot ()
		{
				
				Vector3 pos = content.transform.localPosition;
				Debug.Log(pos.y);
				content.transform.localPosition = new Vector3(pos.x,2.1f,pos.z);
				
		}
		
}
