/*
 * Drives a five-hero selection carousel and the equip, purchase and skin-upgrade state behind it.
 * The touchHero methods start a moveLeft or moveRight coroutine. That coroutine tweens all five
 * heroes one slot around the ring, updates idChinh, and then calls changeStateHero to relabel the
 * centre hero's button from the stored equip state. The equip buttons read and write that state
 * through the static PlayerPrefs helpers, spend gold or gems to unlock heroes, and demote
 * whichever other hero was equipped. The checkChangeItem methods swap attachments on the Spine
 * skeletons to the "pro" skin's versions as ControlUpgrade levels reach 5.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class ControlHero : MonoBehaviour {
    /// <summary>
    /// Skeletons whose slot attachments the checkChangeItem methods replace; checkChangeItem3 works
    /// on heroSpine4 and checkChangeItem4 on heroSpine5.
    /// </summary>
    public SkeletonAnimation heroSpine1, heroSpine2, heroSpine4, heroSpine5;
    /// <summary>
    /// Shown by changeStateHero only while carousel slot 2 is in the centre, and then no equip
    /// button is enabled.
    /// </summary>
    public tk2dTextMesh comming;
	
	/// <summary>
	/// Activated with the "no_money" key when a purchase finds less gold or gems than the price.
	/// </summary>
	public GameObject notification;
	/// <summary>
	/// Indexed by carousel slot (0–4), not by equip id; setShadowHero puts the tapped hero's entry
	/// on its renderer.
	/// </summary>
	public Material[] bongHeros;
	
	/// <summary>
	/// True from the start of moveLeft or moveRight until the tween wait and changeStateHero
	/// finish; every touch and move entry point returns early while it is set, so two rotations
	/// never update positions and idChinh at once.
	/// </summary>
	private bool moving;
	
	public tk2dTextMesh tmGold, tmGem;
	public ShopScene shop;
	
	/// <summary>
	/// PlayerPrefs key prefix; equip ids 1 to 4 give keys such as EQUIP_HERO3. A stored 1 marks the
	/// equipped hero (button reads "upgrade"), 2 a hero that can be equipped (button reads
	/// "equip"), and the default 3 shows "unlock".
	/// </summary>
	public const string EQUIP_HERO = "EQUIP_HERO";
	
    /// <summary>
    /// Both arrays are indexed by carousel slot and need five entries, since rotation wraps indices
    /// modulo 5. Slot to equip id: 0→2, 1→1, 3→3, 4→4; slot 2 has no equip id.
    /// </summary>
    public GameObject[] heros, btnEquips;

    /// <summary>
    /// Blinked by setLightBlip at the start of every rotation.
    /// </summary>
    public GameObject light;

    /// <summary>
    /// Carousel slot of the hero at the centre position x = 4; each rotation moves it by one,
    /// wrapping 4→0 and 0→4.
    /// </summary>
    private int idChinh = 1; // 0 -> 4

    /// <summary>
    /// y1 is the height of the centre position, y2 the height of the four side positions.
    /// </summary>
    private float y1 = 0.45f, y2 = 0.69f;
	/// <summary>
	/// Tween time in seconds; moveLeft and moveRight wait exactly this long before relabelling the
	/// new centre.
	/// </summary>
	private float duration = 0.3f;

    void Start()
    {
		// Applies upgrade attachments, then sets up the button for the starting centre slot 1
		// without any animation.
		checkChange ();
        changeStateHero();
		
    }

    void Update()
    {

    }
	
	/// <summary>
	/// Each call touches only its own skeleton, so the order of the four checks does not affect the
	/// result.
	/// </summary>
	public void checkChange(){
		checkChangeItem1();
		checkChangeItem2();
		checkChangeItem3();
		checkChangeItem4();
	}
	
	/// <summary>
	/// Flashes the hero at carousel slot idDero twice over 0.45 s. Each cycle disables the
	/// SkeletonAnimation on child 0 and gives its renderer bongHeros[idDero] for 0.15 s, then
	/// re-enables the animation for 0.15 s. Callers pass a slot, so touchBtnEquip2 passes 0, not 2.
	/// </summary>
	IEnumerator setShadowHero(int idDero){
		((heros [idDero].transform.GetChild (0)).gameObject.GetComponent (typeof(SkeletonAnimation)) as Behaviour).enabled = false;
		heros [idDero].transform.GetChild (0).GetComponent<Renderer> ().material = bongHeros [idDero];
		yield return new WaitForSeconds (0.15f);
		((heros [idDero].transform.GetChild (0)).gameObject.GetComponent (typeof(SkeletonAnimation)) as Behaviour).enabled = true;
		yield return new WaitForSeconds (0.15f);
		((heros [idDero].transform.GetChild (0)).gameObject.GetComponent (typeof(SkeletonAnimation)) as Behaviour).enabled = false;
		heros [idDero].transform.GetChild (0).GetComponent<Renderer> ().material = bongHeros [idDero];
		yield return new WaitForSeconds (0.15f);
		((heros [idDero].transform.GetChild (0)).gameObject.GetComponent (typeof(SkeletonAnimation)) as Behaviour).enabled = true;
	}

    /// <summary>
    /// The centre sits at x = 4. A hero above 4.5 is right of centre, so the ring rotates left to
    /// bring it in. Below 3.5 it rotates right. The centre hero falls between and does nothing. A
    /// far hero at 9.08 or -0.91 also triggers only a single step.
    /// </summary>
    void touchHero1()
    {
		if(moving){
			return;
		}
        if (heros[1].transform.position.x > 4.5f)
        {
            moveLeftEnd();
        } else if (heros[1].transform.position.x < 3.5f)
        {
			moveRightEnd();
        }
    }
    /// <summary>
    /// Checks heros[0], matching the slot 0 ↔ equip id 2 mapping; touchHero3 to touchHero5 check
    /// slots 2, 3 and 4.
    /// </summary>
    void touchHero2()
    {
		if(moving){
			return;
		}
		if (heros[0].transform.position.x > 4.5f)
		{
			moveLeftEnd();
		} else if (heros[0].transform.position.x < 3.5f)
		{
			moveRightEnd();
		}
    }
    void touchHero3()
    {
		if(moving){
			return;
		}
		if (heros[2].transform.position.x > 4.5f)
		{
			moveLeftEnd();
		} else if (heros[2].transform.position.x < 3.5f)
		{
			moveRightEnd();
		}
    }
    void touchHero4()
    {
		if(moving){
			return;
		}
		if (heros[3].transform.position.x > 4.5f)
		{
			moveLeftEnd();
		} else if (heros[3].transform.position.x < 3.5f)
		{
			moveRightEnd();
		}
    }

    void touchHero5()
    {
		if(moving){
			return;
		}
		if (heros[4].transform.position.x > 4.5f)
		{
			moveLeftEnd();
		} else if (heros[4].transform.position.x < 3.5f)
		{
			moveRightEnd();
		}
    }
	
	/// <summary>
	/// Equip id 1 has no price: any stored state of 2 or more, including the default 3, equips it
	/// at once. The button gets the equipped look, the hero flashes, and every other id stored as 1
	/// is demoted to 2, so no other id stays at 1. A state below 2 opens the upgrade view instead.
	/// </summary>
	void touchBtnEquip1(){
		SoundManager.Instance.btnClickTouch();
		int state = getEquipState(1);
		if(state >= 2){
			setEquipState(1, 1);
			btnEquips[1].transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "upgrade";
			btnEquips[1].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(4);
			StartCoroutine(setShadowHero(1));
			if(getEquipState(2) == 1){
				setEquipState(2, 2);
				
			}
			if(getEquipState(3) == 1){
				setEquipState(3, 2);
				
			}
			if(getEquipState(4) == 1){
				setEquipState(4, 2);
			}
		}else{
			shop.selectUpgrade();
		}		
	}
	
	/// <summary>
	/// Equip id 2 (slot 0): state 2 equips exactly as in touchBtnEquip1, and state 3 or more buys
	/// the hero for 50000 gold. Example: 62000 gold leaves 12000, relabels the button "equip" with
	/// sprite 51, hides its second child and stores 2, so a second tap is needed to equip. With
	/// 49999 gold only the notification appears and nothing is stored.
	/// </summary>
	void touchBtnEquip2(){
		SoundManager.Instance.btnClickTouch();
		int state = getEquipState(2);
		if(state >= 2){
			if(state == 2){
				btnEquips[0].transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "upgrade";
				btnEquips[0].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(4);
				StartCoroutine(setShadowHero (0));
				setEquipState(2, 1);
				if(getEquipState(1) == 1){
					setEquipState(1, 2);
				}
				if(getEquipState(3) == 1){
					setEquipState(3, 2);
				}
				if(getEquipState(4) == 1){
					setEquipState(4, 2);
				}
			}else{
				// Only strictly less than the price is rejected, so exactly 50000 gold is enough.
				if (GameSetting.getGold() < 50000) {
					Debug.Log ("het me tien roi");
					notification.SetActive (true);
					notification.GetComponent<Notification> ().txtNotification.Key = "no_money";
				} else {
					StartCoroutine(setShadowHero (0));
					GameSetting.setGold (GameSetting.getGold () - 50000);
					btnEquips [0].transform.GetChild (0).transform.GetChild (0).GetComponent<tk2dTextMesh> ().Key = "equip";
					btnEquips [0].transform.GetChild (0).GetComponent<tk2dSprite> ().SetSprite (51);
					btnEquips [0].transform.GetChild (0).transform.GetChild (1).gameObject.SetActive (false);
					setEquipState (2, 2);
					// The counter animates toward the new total, which was saved two steps
					// earlier.
					StartCoroutine(tmGold.GetComponent<EffectGold> ().setTien (GameSetting.getGold ()));
					
					AnalyticsClient.Instance.setEventLog("Hero", "Buy", "Ninja_Hero", 1);
				}				
			}				
		}else{
			shop.selectUpgrade();
		}		
	}
	
	/// <summary>
	/// Equip id 3 (slot 3): same flow as id 2, priced at 499 gems and playing an extra sound when
	/// equipped.
	/// </summary>
	void touchBtnEquip3(){
		SoundManager.Instance.btnClickTouch();
		int state = getEquipState(3);
		if(state >= 2){
			if(state == 2){
				btnEquips[3].transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "upgrade";
				btnEquips[3].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(4);
				StartCoroutine(setShadowHero (3));
				SoundManager.Instance.baymax();
				setEquipState(3, 1);
				if(getEquipState(1) == 1){
					setEquipState(1, 2);
				}
				if(getEquipState(2) == 1){
					setEquipState(2, 2);
				}
				if(getEquipState(4) == 1){
					setEquipState(4, 2);
				}
			}else{
				// Exactly 499 gems is accepted; 498 shows the notification.
				if(GameSetting.getGem() < 499){
					notification.SetActive(true);
					notification.GetComponent<Notification>().txtNotification.Key = "no_money";
				}else{
					StartCoroutine(setShadowHero (3));
					GameSetting.setGem(GameSetting.getGem()-499);
					btnEquips[3].transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "equip";
					btnEquips[3].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(51);
					btnEquips[3].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
					
					setEquipState(3, 2);
					StartCoroutine(tmGem.GetComponent<EffectGold>().setTien(GameSetting.getGem()));
					
					AnalyticsClient.Instance.setEventLog("Hero", "Buy", "Big_Hero", 1);
				}
			}				
		}else{
			shop.selectUpgrade();
		}	
	}
	
	/// <summary>
	/// Equip id 4 (slot 4): same flow, priced at 299 gems, with its own sound on equip.
	/// </summary>
	void touchBtnEquip4(){
		SoundManager.Instance.btnClickTouch();
		int state = getEquipState(4);
		if(state >= 2){
			if(state == 2){
				btnEquips[4].transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "upgrade";
				btnEquips[4].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(4);
				StartCoroutine(setShadowHero (4));
				SoundManager.Instance.Optimus();
				setEquipState(4, 1);
				if(getEquipState(1) == 1){
					setEquipState(1, 2);
				}
				if(getEquipState(2) == 1){
					setEquipState(2, 2);
				}
				if(getEquipState(3) == 1){
					setEquipState(3, 2);
				}
			}else{
				// Exactly 299 gems is accepted; 298 shows the notification.
				if (GameSetting.getGem() < 299) {
					Debug.Log ("het me tien roi");
					notification.SetActive (true);
					notification.GetComponent<Notification> ().txtNotification.Key = "no_money";
				} else {
					StartCoroutine(setShadowHero (4));
					GameSetting.setGem (GameSetting.getGem () - 299);
					btnEquips [4].transform.GetChild (0).transform.GetChild (0).GetComponent<tk2dTextMesh> ().Key = "equip";
					btnEquips [4].transform.GetChild (0).GetComponent<tk2dSprite> ().SetSprite (51);
					btnEquips [4].transform.GetChild (0).transform.GetChild (1).gameObject.SetActive (false);
					
					setEquipState (4, 2);
					StartCoroutine(tmGem.GetComponent<EffectGold> ().setTien (GameSetting.getGem ()));
					
					AnalyticsClient.Instance.setEventLog("Hero", "Buy", "Robo_Hero", 1);
				}				
			}				
		}else{
			shop.selectUpgrade();
		}
	}
	
	/// <summary>
	/// Saves straight after each write, so a purchase or equip is flushed to storage at once.
	/// </summary>
	public static void setEquipState(int id, int state){
		PlayerPrefs.SetInt(EQUIP_HERO+id, state);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Unset ids read as 3, which the equip handlers treat as purchasable and changeStateHero
	/// labels "unlock".
	/// </summary>
	public static int getEquipState(int id){
		return PlayerPrefs.GetInt (EQUIP_HERO+id, 3);
	}
	
	/// <summary>
	/// Leaves the skeleton's active skin unchanged and replaces only individual slot attachments
	/// with the "pro" skin's versions. The early return therefore applies only when the skin itself
	/// is named "pro"; otherwise each call repeats the swap.
	/// </summary>
	public void checkChangeItem1(){
		if(heroSpine1.skeleton.Skin.Name.Equals("pro")){
			return;
		}
		
		// When all four ControlUpgrade levels for hero argument 1 are 5 or more, the pro
		// attachment replaces the current one in every slot where the pro skin has an entry for
		// that slot index and setup-pose attachment name.
		if(ControlUpgrade.getUpgradeItem(1, 1) >= 5 && ControlUpgrade.getUpgradeItem(2, 1) >= 5
			 && ControlUpgrade.getUpgradeItem(3, 1) >= 5 && ControlUpgrade.getUpgradeItem(4, 1) >= 5){
			Skin skinLevel = heroSpine1.skeleton.Data.FindSkin("pro");
			List<Slot> slots = heroSpine1.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots[i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = skinLevel.GetAttachment(i, attachmentName);
					if (attachment != null)
					{
						slot.Attachment = attachment;
					}
				}
			}
		}else{
			// Otherwise each item at level 5 or more unlocks only its own group, matched by the
			// pro attachment's name. Item 1 gives head2, item 2 body2 and wing, item 3 hand5 to
			// hand8, and item 4 leg5 and leg6. Example: levels 5, 2, 7, 0 swap head2 and the four
			// hands but leave body, wing and legs.
			Skin skinLevel = heroSpine1.skeleton.Data.FindSkin("pro");
			List<Slot> slots = heroSpine1.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots[i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = skinLevel.GetAttachment(i, attachmentName);
					if (attachment != null)
					{
						if(ControlUpgrade.getUpgradeItem(1, 1) >= 5){
							if(attachment.Name.Equals("head2")){
								slot.Attachment = attachment;
							}
						}
						if(ControlUpgrade.getUpgradeItem(2, 1) >= 5){
							if(attachment.Name.Equals("body2")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("wing")){
								slot.Attachment = attachment;
							}
						}
						
						if(ControlUpgrade.getUpgradeItem(3, 1) >= 5){
							if(attachment.Name.Equals("hand7")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("hand8")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("hand5")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("hand6")){
								slot.Attachment = attachment;
							}
						}
						if(ControlUpgrade.getUpgradeItem(4, 1) >= 5){
							if(attachment.Name.Equals("leg5")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("leg6")){
								slot.Attachment = attachment;
							}
						}
						
					}
				}
			}		
		}

	}

	/// <summary>
	/// Same rule as checkChangeItem1 for heroSpine2 with ControlUpgrade hero argument 2, using this
	/// skeleton's "pro/…" attachment names; item 2 covers four attachments here.
	/// </summary>
	public void checkChangeItem2(){
		int level = getEquipState (2);
		
		if(heroSpine2.skeleton.Skin.Name.Equals("pro")){
			return;
		}
		if(ControlUpgrade.getUpgradeItem(1, 2) >= 5 && ControlUpgrade.getUpgradeItem(2, 2) >= 5
			 && ControlUpgrade.getUpgradeItem(3, 2) >= 5 && ControlUpgrade.getUpgradeItem(4, 2) >= 5){
			
			Skin skinLevel = heroSpine2.skeleton.Data.FindSkin("pro");
			List<Slot> slots = heroSpine2.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots[i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = skinLevel.GetAttachment(i, attachmentName);
					if (attachment != null)
					{
						slot.Attachment = attachment;
					}
				}
			}
		}else{
			// Partial case: item 1 unlocks the head, item 2 body, both aochoang pieces and
			// kiempro, item 3 two arm pieces, and item 4 two leg pieces.
			Skin skinLevel = heroSpine2.skeleton.Data.FindSkin("pro");
			List<Slot> slots = heroSpine2.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots[i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = skinLevel.GetAttachment(i, attachmentName);
					if (attachment != null)
					{
						if(ControlUpgrade.getUpgradeItem(1, 2) >= 5){
							if(attachment.Name.Equals("pro/headpro")){
								slot.Attachment = attachment;
							}
						}
						if(ControlUpgrade.getUpgradeItem(2, 2) >= 5){
							if(attachment.Name.Equals("pro/bodypro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/aochoang1")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/aochoang2")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/kiempro")){
								slot.Attachment = attachment;
							}
						}
						
						if(ControlUpgrade.getUpgradeItem(3, 2) >= 5){
							if(attachment.Name.Equals("pro/taygan2pro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/tayxapro")){
								slot.Attachment = attachment;
							}
						}
						if(ControlUpgrade.getUpgradeItem(4, 2) >= 5){
							if(attachment.Name.Equals("pro/changanpro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/chanxa1pro")){
								slot.Attachment = attachment;
							}
						}
						
					}
				}
			}		
		}
	}
	
	/// <summary>
	/// Same rule for heroSpine5 with hero argument 4: item 1 unlocks the head, item 2 body and both
	/// wings, item 3 four arm pieces, and item 4 four leg pieces.
	/// </summary>
	public void checkChangeItem4(){
		int level = getEquipState (4);
		
		if(heroSpine5.skeleton.Skin.Name.Equals("pro")){
			return;
		}
		if(ControlUpgrade.getUpgradeItem(1, 4) >= 5 && ControlUpgrade.getUpgradeItem(2, 4) >= 5
			 && ControlUpgrade.getUpgradeItem(3, 4) >= 5 && ControlUpgrade.getUpgradeItem(4, 4) >= 5){
			
			Skin skinLevel = heroSpine5.skeleton.Data.FindSkin("pro");
			List<Slot> slots = heroSpine5.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots[i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = skinLevel.GetAttachment(i, attachmentName);
					if (attachment != null)
					{
						slot.Attachment = attachment;
					}
				}
			}
		}else{
			Skin skinLevel = heroSpine5.skeleton.Data.FindSkin("pro");
			List<Slot> slots = heroSpine5.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots[i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = skinLevel.GetAttachment(i, attachmentName);
					if (attachment != null)
					{
						if(ControlUpgrade.getUpgradeItem(1, 4) >= 5){
							if(attachment.Name.Equals("pro/head2pro")){
								slot.Attachment = attachment;
							}
						}
						if(ControlUpgrade.getUpgradeItem(2, 4) >= 5){
							if(attachment.Name.Equals("pro/bodypro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/wing1pro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/wing2pro")){
								slot.Attachment = attachment;
							}
							
						}
						
						if(ControlUpgrade.getUpgradeItem(3, 4) >= 5){
							if(attachment.Name.Equals("pro/fonthand2pro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/fontuparmpro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/rearhand2pro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/rearuparmpro")){
								slot.Attachment = attachment;
							}
						}
						if(ControlUpgrade.getUpgradeItem(4, 4) >= 5){
							if(attachment.Name.Equals("pro/fontleg1pro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/fontleg2pro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/rearleg1pro")){
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/rearleg2pro")){
								slot.Attachment = attachment;
							}
						}
						
					}
				}
			}		
		}
	}
	
	
	/// <summary>
	/// heroSpine4, with hero argument 3, takes pro attachments only when all four levels are 5 or
	/// more; below that the method changes nothing.
	/// </summary>
	public void checkChangeItem3(){
		int level = getEquipState (3);
		if (heroSpine4.skeleton.Skin.Name.Equals ("pro")) {
			return;
		}
		if(ControlUpgrade.getUpgradeItem(1, 3) >= 5 && ControlUpgrade.getUpgradeItem(2, 3) >= 5
			 && ControlUpgrade.getUpgradeItem(3, 3) >= 5 && ControlUpgrade.getUpgradeItem(4, 3) >= 5){
			
			Skin skinLevel = heroSpine4.skeleton.Data.FindSkin("pro");
			List<Slot> slots = heroSpine4.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots[i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = skinLevel.GetAttachment(i, attachmentName);
					if (attachment != null)
					{
						slot.Attachment = attachment;
					}
				}
			}
		}
	}

    /// <summary>
    /// moveLeft sets moving before its first yield, and StartCoroutine runs up to that yield at
    /// once, so a second call in the same frame is already rejected.
    /// </summary>
    public void moveLeftEnd()
    {
		if(moving){
			return;
		}
		StartCoroutine(moveLeft());
    }

    public void moveRightEnd()
    {
		if(moving){
			return;
		}
		StartCoroutine(moveRight());
    }

    /// <summary>
    /// Switches the light off and on twice in 0.1 s steps, ending active after 0.4 s, running
    /// alongside the 0.3 s rotation.
    /// </summary>
    IEnumerator setLightBlip()
    {
        light.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        light.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        light.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        light.SetActive(true);
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Shifts every hero one slot left and makes the right neighbour the new centre, with all
    /// buttons hidden until changeStateHero re-enables the centre one. Example with idChinh = 1:
    /// slot 4 jumps to 9.08, slot 1 tweens to 1.45, slot 2 to the centre, slot 0 to -0.91 and slot
    /// 3 to 6.68, and idChinh becomes 2.
    /// </summary>
    IEnumerator moveLeft()
    {
        StartCoroutine(setLightBlip());
        for (int i = 0; i < btnEquips.Length; i++)
        {
            btnEquips[i].SetActive(false);
        }

        moving = true;


        // idChinh - 2 wrapped by hand equals (idChinh + 3) % 5, the hero at the far left. It is
        // placed at the far right without a tween, keeping its 0.8 scale, so it never slides
        // across the row.
        int idBienLeft = idChinh - 2;
        if (idBienLeft == -1)
        {
            idBienLeft = 4;
        }
        else if (idBienLeft == -2)
        {
            idBienLeft = 3;
        }
        heros[idBienLeft].transform.position = new Vector3(9.08f, y2, 0);

        iTween.ScaleTo(heros[idChinh], iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1), "time", duration, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(heros[idChinh], iTween.Hash("position", new Vector3(1.45f, y2, 0), "time", duration, "easetype", iTween.EaseType.linear));

        // The right neighbour grows to full size at the lower centre height y1.
        int idRight = (idChinh + 1) % 5;
        iTween.ScaleTo(heros[idRight], iTween.Hash("scale", new Vector3(1f, 1f, 1), "time", duration, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(heros[idRight], iTween.Hash("position", new Vector3(4f, y1, 0), "time", duration, "easetype", iTween.EaseType.linear));

        int idLeft = idChinh - 1;
        if (idLeft < 0)
        {
            idLeft = 4;
        }
        iTween.ScaleTo(heros[idLeft], iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1), "time", duration, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(heros[idLeft], iTween.Hash("position", new Vector3(-0.91f, y2, 0), "time", duration, "easetype", iTween.EaseType.linear));
		
		// The far-right hero moves in to the right-neighbour position.
		int idBienRight = (idChinh + 2) % 5;
        iTween.ScaleTo(heros[idBienRight], iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1), "time", duration, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(heros[idBienRight], iTween.Hash("position", new Vector3(6.68f, y2, 0), "time", duration, "easetype", iTween.EaseType.linear));
		
		// Assigned before the wait; moving stays true meanwhile, so no other rotation reads the
		// changed value.
		idChinh = idRight;

        yield return new WaitForSeconds(duration);

        // Re-enables and relabels only the new centre's button, after the tweens have had the full
        // duration.
        changeStateHero();

		moving = false;
    }

    /// <summary>
    /// Mirror of moveLeft: the left neighbour becomes the centre. Example with idChinh = 0: slot 2
    /// jumps to -0.91, slot 0 tweens to 6.68, slot 1 to 9.08, slot 4 to the centre and slot 3 to
    /// 1.45, and idChinh becomes 4.
    /// </summary>
    IEnumerator moveRight()
    {
        StartCoroutine(setLightBlip());
        for (int i = 0; i < btnEquips.Length; i++)
        {
            btnEquips[i].SetActive(false);
        }
        moving = true;

		// Here idBienLeft holds the far-right hero, which is placed at the far-left position
		// without a tween.
		int idBienLeft = (idChinh + 2) % 5;

		heros[idBienLeft].transform.position = new Vector3(-0.91f, y2, 0);

        iTween.ScaleTo(heros[idChinh], iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1), "time", duration, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(heros[idChinh], iTween.Hash("position", new Vector3(6.68f, y2, 0), "time", duration, "easetype", iTween.EaseType.linear));

        int idRight = (idChinh + 1) % 5;
        iTween.ScaleTo(heros[idRight], iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1), "time", duration, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(heros[idRight], iTween.Hash("position", new Vector3(9.08f, y2, 0), "time", duration, "easetype", iTween.EaseType.linear));

        int idLeft = idChinh - 1;
        if (idLeft < 0)
        {
            idLeft = 4;
        }
        iTween.ScaleTo(heros[idLeft], iTween.Hash("scale", new Vector3(1f, 1f, 1), "time", duration, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(heros[idLeft], iTween.Hash("position", new Vector3(4f, y1, 0), "time", duration, "easetype", iTween.EaseType.linear));
		
		// idChinh - 2 wrapped by hand, the far-left hero, which moves in to the left-neighbour
		// position.
		int idBienRight = idChinh - 2;
        if (idBienRight == -1)
        {
            idBienRight = 4;
        }else if(idBienRight == -2){
            idBienRight = 3;
        }
        iTween.ScaleTo(heros[idBienRight], iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1), "time", duration, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(heros[idBienRight], iTween.Hash("position", new Vector3(1.45f, y2, 0), "time", duration, "easetype", iTween.EaseType.linear));

		idChinh = idLeft;

        yield return new WaitForSeconds(duration);

        changeStateHero();
			
		moving = false;
    }

    /// <summary>
    /// Maps the centre slot to its equip id (0→2, 1→1, 3→3, 4→4) and sets the button's label key,
    /// sprite and second child from the stored state. Slot 2 shows comming and returns with no
    /// button. Slot 3 keeps its current Spine animation, while the others get "choose".
    /// </summary>
    public void changeStateHero()
    {
        if(idChinh==2){
            comming.gameObject.SetActive(true);
            return;
        }
        comming.gameObject.SetActive(false);
        if(idChinh != 3){
            heros[idChinh].transform.GetChild(0).GetComponent<SkeletonAnimation>().AnimationName = "choose";

        }
		// Every slot that reaches this point has a mapping below, so the 0 is always overwritten.
		int level = 0;
        if(idChinh == 0){
            level = getEquipState(2);
        }else if(idChinh == 1){
            level = getEquipState(1);
        }else if(idChinh == 3){
            level = getEquipState(3);
        }else if(idChinh == 4){
            level = getEquipState(4);
        }
            
		btnEquips[idChinh].SetActive(true);
		if(level == 2){
			btnEquips[idChinh].transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "equip";
			btnEquips[idChinh].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
			btnEquips[idChinh].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(51);
		}else if(level == 1){
			btnEquips[idChinh].transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "upgrade";
			btnEquips[idChinh].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
			btnEquips[idChinh].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(4);
			
		}else{
			btnEquips[idChinh].transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dTextMesh>().Key = "unlock";
		}
    }
    
}
