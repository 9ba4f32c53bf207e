/*
 * Dresses a Spine skeleton according to upgrade levels and plays its animations on track 0. Start
 * registers the body slot names in ControlPlayer.listNgoaiLeSpine and caches the SkeletonAnimation
 * and ControlPlayer on the same object. It then calls setupElementRobot, which swaps slot
 * attachments for each upgrade at level 5 or more. Each ske method sets one named clip and hands
 * the returned track entry to controlSke.setTrackSke, while this class chooses clip names, looping
 * and playback speed.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class P1Robot : MonoBehaviour {
	
	private SkeletonAnimation skeletonAnimation;
	private ControlPlayer controlSke;
	
	private string strHit = "hit";
	private string strMove = "run";
	private string strWalk = "walk";
	private string strIdle = "stand";
	private string strJump = "jump";
	
	/// <summary>
	/// Same clip name as strJump, so skeAttackJump and skeJump play the same animation.
	/// </summary>
	private string strAttackJump = "jump";
	
	private string strAttackThang = "attack1";
	private string strAttackThang2 = "attack2";
	private string strAttackThangJump = "attack1_jump";
	private string strAttackThangJump2 = "attack2_jump";
	private string strAttackXuong = "down";
	
	/// <summary>
	/// Every ske method checks its name against string.Empty first, so an empty name disables that
	/// animation. With strDie empty, skeDie never starts an animation.
	/// </summary>
	private string strDie = string.Empty;
	
	private string strBlock = "block";
	
	private string strEmpty = "<none>";

	/// <summary>
	/// Reused buffer. FindAttachmentsForSlot adds to it, so it is cleared before every lookup, and
	/// only its first entry is used.
	/// </summary>
	List<Attachment> attachments = new List<Attachment>();

	/// <summary>
	/// Skin the upgraded attachments are read from. strProSkin names the full skin, applied only
	/// when all four upgrades qualify.
	/// </summary>
	string strSkill2 = "pro";

	string strSlotHead = "head";
	string strSlotTayGan = "taygan";
	string strSlotTayXa = "tayxa";

	string strSlotDuiGan = "duigan";
	string strSlotDuiXa = "duixa";

	string strSlotChanGan = "changan";
	string strSlotChanXa = "chanxa";

	string strSlotBanChanGan = "banchangan";
	string strSlotBanChanXa = "banchanxa";

	string strSlotBody = "bodypro";

	string strProSkin = "pro";
	// Use this for initialization
	void Start () 
	{
		// Adds this robot's slot names to the static list on ControlPlayer, which is shared rather
		// than held per instance.
		ControlPlayer.listNgoaiLeSpine.Add(strSlotHead);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotTayGan);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotTayXa);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotDuiGan);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotDuiXa);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotChanGan);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotChanXa);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotBanChanGan);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotBanChanXa);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotBody);
		// Both components must be fetched before setupElementRobot runs, because it reads
		// skeletonAnimation immediately.
		skeletonAnimation = this.GetComponent<SkeletonAnimation>();
		controlSke = this.GetComponent<ControlPlayer>();

		setupElementRobot();
	}

	void setupElementRobot()
	{
		// Starts true and is cleared by any upgrade below level 5, so the full skin is applied
		// only when items 1 to 4 all reach 5.
		bool isSkill5 = true;
		// Item 1 swaps the head, item 2 the body, item 3 both arm slots and item 4 the six leg and
		// foot slots, each read for the current idPlayerInt.
		if(ControlUpgrade.getUpgradeItem(1, ControlCreate.idPlayerInt) >= 5)
		{
			attachments.Clear();
			// Finds the slot index by name, collects that slot's attachments from the strSkill2
			// skin and passes the first one to SetAttachmentSkin. The skin must hold at least one
			// attachment for the slot, or attachments[0] throws.
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotHead), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotHead, attachments[0]);
		}
		else
		{
			isSkill5 = false;
		}
		
		if(ControlUpgrade.getUpgradeItem(2, ControlCreate.idPlayerInt) >= 5)
		{
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotBody), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotBody, attachments[0]);
		}
		else
		{
			isSkill5 = false;
		}
		
		
		if(ControlUpgrade.getUpgradeItem(3, ControlCreate.idPlayerInt) >= 5)
		{
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotTayGan), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotTayGan, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotTayXa), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotTayXa, attachments[0]);
		}
		else
		{
			isSkill5 = false;
		}
		
		
		if(ControlUpgrade.getUpgradeItem(4, ControlCreate.idPlayerInt) >= 5)
		{
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotDuiGan), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotDuiGan, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotDuiXa), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotDuiXa, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotChanGan), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotChanGan, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotChanXa), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotChanXa, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotBanChanGan), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotBanChanGan, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotBanChanXa), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotBanChanXa, attachments[0]);
		}
		else
		{
			isSkill5 = false;
		}
		
		// Example: with levels 5, 6, 5 and 4, the head, body and arms are swapped, but item 4
		// clears isSkill5, so strProSkin is not set.
		if(isSkill5)
		{
			skeletonAnimation.skeleton.SetSkin(strProSkin);	
		}
		
		
		// Runs after every attachment and skin change, so the bones start from the setup pose.
		skeletonAnimation.skeleton.SetBonesToSetupPose();
	}
	
	// Update is called once per frame
	void Update () 
	{
		updateTrangThaiSke();
	}
	
	private void updateTrangThaiSke()
	{
		if(skeletonAnimation != null && controlSke != null)
		{

		}
	}
	
	
	
	public void skeHit()
	{

		if(!strHit.Equals(string.Empty))
		{
			// Only track 0 is used, and setting it replaces whatever clip was playing there. Hit,
			// jump, die, attack and down play once, while run, stand and block loop.
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, false));
		}
	}
	
	public void skeMove()
	{
		if(!strMove.Equals(string.Empty))
		{
			// TimeScale belongs to the whole AnimationState and persists between calls. Within
			// this class only skeMove sets it back to 1, so after an attack, hit, jump, block and
			// stand also play at 0.4 until the next skeMove.
			skeletonAnimation.state.TimeScale = 1f;
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strMove, true));
		}
	}
	
	public void skeJump()
	{
		
		if(!strJump.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strJump, false));
		}
	}
	
	public void skeDie()
	{
		if(!strDie.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strDie, false));
		}
	}
	
	public void skeAttackJump()
	{

		if(!strAttackJump.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackJump, false));
		}
	}
	
	public void skeAttackThang()
	{
		// indexCombo 1 picks attack1 and 2 picks attack2, and any other value starts nothing.
		// checkActionJump true selects the plain clip and false the _jump clip.
		if(controlSke.indexCombo == 1)
		{
			if(controlSke.checkActionJump)
			{
				if(!strAttackThang.Equals(string.Empty))
				{
					// At 0.4 the attack plays at 40 percent speed, so a one-second clip lasts 2.5
					// seconds.
					skeletonAnimation.state.TimeScale = 0.4f;
					
					// Attack calls pass true as a second argument to setTrackSke, while all other
					// calls use the one-argument form.
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThang, false), true);
				}
			}
			else
			{
				if(!strAttackThangJump.Equals(string.Empty))
				{
					skeletonAnimation.state.TimeScale = 0.4f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThangJump, false), true);
				}
			}
		}
		else if(controlSke.indexCombo == 2)
		{
			if(controlSke.checkActionJump)
			{
				if(!strAttackThang2.Equals(string.Empty))
				{
					skeletonAnimation.state.TimeScale = 0.4f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThang2, false), true);
				}
			}
			else
			{
				if(!strAttackThangJump2.Equals(string.Empty))
				{
					skeletonAnimation.state.TimeScale = 0.4f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThangJump2, false), true);
				}
			}
		}
	}
	
	public void skeAttackXuong()
	{
		if(!strAttackXuong.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackXuong, false));
		}
	}
	
	public void skeBlock()
	{
		
		if(!strBlock.Equals(string.Empty))
		{
			// Block loops, so it keeps playing until another ske call replaces track 0.
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strBlock, true));
		}
	}
	
	public void skeIdle()
	{

		if(!strIdle.Equals(string.Empty))
		{
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strIdle, true));
		}
	}
}
