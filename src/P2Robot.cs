/*
 * Plays the same role as P1Robot for the second robot's skeleton. The slot names differ, the
 * upgrade skin is player2_upgrade, attack clips run at 0.5 speed, and skeAttackThang calls
 * SoundManager.Instance.playerChem. Start caches the SkeletonAnimation and ControlPlayer
 * components, then calls setupElementRobot, which registers slot names in
 * ControlPlayer.listNgoaiLeSpine and swaps attachments by upgrade level. Each ske method sets a
 * clip on track 0 and passes the returned track entry to controlSke.setTrackSke.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class P2Robot : MonoBehaviour {
	
	private SkeletonAnimation skeletonAnimation;
	private ControlPlayer controlSke;
	
	private string strHit = "hit";
	private string strMove = "run";
	private string strWalk = "walk";
	private string strIdle = "stand";
	private string strJump = "jump";
	
	/// <summary>
	/// Equal to strJump, so skeAttackJump starts the same clip as skeJump.
	/// </summary>
	private string strAttackJump = "jump";
	
	private string strAttackThang = "attack1";
	private string strAttackThang2 = "attack2";
	private string strAttackThangJump = "attack1_jump";
	private string strAttackThangJump2 = "attack2_jump";
	private string strAttackXuong = "down";
	
	/// <summary>
	/// The string.Empty guard in skeDie skips this empty name, so that method starts no animation.
	/// </summary>
	private string strDie = string.Empty;
	
	private string strBlock = "block";
	
	private string strEmpty = "<none>";
	
	/// <summary>
	/// Cleared before each FindAttachmentsForSlot call, since that call appends, and index 0 is the
	/// attachment applied.
	/// </summary>
	List<Attachment> attachments = new List<Attachment>();
	
	/// <summary>
	/// strSkill2 and strProSkin hold the same name here. Single attachments come from this skin,
	/// and the whole skin is set when every upgrade qualifies.
	/// </summary>
	string strSkill2 = "player2_upgrade";
	
	string strSlotHead = "head";
	string strSlotTayTruoc = "taytruoc";
	string strSlotTaySau = "taysau";
	
	string strSlotDuiTruoc = "duitruoc";
	string strSlotDuiSau = "duisau";
	
	string strSlotChanTruoc = "chantruoc";
	string strSlotChanSau = "chansau";
	
	/// <summary>
	/// Slot names must match the skeleton data exactly, because FindSlotIndex looks them up by
	/// name.
	/// </summary>
	string strSlotBanChanTruoc = "chantruoc1";
	string strSlotBanChanSau = "banchansau";
	
	string strSlotBody = "body";
	
	string strProSkin = "player2_upgrade";
	// Use this for initialization
	void Start () 
	{
		skeletonAnimation = this.GetComponent<SkeletonAnimation>();
		controlSke = this.GetComponent<ControlPlayer>();
		
		setupElementRobot();
	}
	
	void setupElementRobot()
	{
		bool isSkill5 = true;
		
		// Registration happens here, after the components are fetched, whereas P1Robot registers
		// in Start before fetching them.
		ControlPlayer.listNgoaiLeSpine.Add(strSlotHead);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotTayTruoc);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotTaySau);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotDuiTruoc);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotDuiSau);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotChanTruoc);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotChanSau);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotBanChanTruoc);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotBanChanSau);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotBody);
		
		
		// Upgrade items 1 to 4 map to the head, the body, the two arm slots and the six leg and
		// foot slots. A level below 5 leaves those slots unchanged and rules out the full skin.
		if(ControlUpgrade.getUpgradeItem(1, ControlCreate.idPlayerInt) >= 5)
		{
			attachments.Clear();
			// Precondition: the skin must contain at least one attachment for the slot, since
			// indexing attachments[0] on an empty list throws ArgumentOutOfRangeException.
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
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotTayTruoc), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotTayTruoc, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotTaySau), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotTaySau, attachments[0]);
		}
		else
		{
			isSkill5 = false;
		}
		
		
		if(ControlUpgrade.getUpgradeItem(4, ControlCreate.idPlayerInt) >= 5)
		{
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotDuiTruoc), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotDuiTruoc, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotDuiSau), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotDuiSau, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotChanTruoc), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotChanTruoc, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotChanSau), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotChanSau, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotBanChanTruoc), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotBanChanTruoc, attachments[0]);
			
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotBanChanSau), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotBanChanSau, attachments[0]);
		}
		else
		{
			isSkill5 = false;
		}
		
		// Example: if every item is at level 5 or higher, each slot first gets its single
		// attachment, and then the full player2_upgrade skin is set.
		if(isSkill5)
		{
			skeletonAnimation.skeleton.SetSkin(strProSkin);	
		}
		
		
		// Applied last, after all the attachment and skin changes above.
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
			// SetAnimation replaces the clip on track 0 and returns its track entry, which
			// controlSke receives.
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, false));
		}
	}
	
	public void skeMove()
	{
		if(!strMove.Equals(string.Empty))
		{
			// Run is the only call here that sets TimeScale back to 1. A TimeScale of 0.5 left by
			// an attack carries over to hit, jump, block and stand until then.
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
		// The sound plays before the combo check, so it plays even when indexCombo is neither 1
		// nor 2 and no clip starts.
		SoundManager.Instance.playerChem();
		if(controlSke.indexCombo == 1)
		{
			if(controlSke.checkActionJump)
			{
				if(!strAttackThang.Equals(string.Empty))
				{
					// Half speed, so a clip authored for 0.8 seconds takes 1.6 seconds.
					skeletonAnimation.state.TimeScale = 0.5f;
					// The extra true argument is passed only by the attack calls.
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThang, false), true);
				}
			}
			else
			{
				if(!strAttackThangJump.Equals(string.Empty))
				{
					skeletonAnimation.state.TimeScale = 0.5f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThangJump, false), true);
				}
			}
		}
		else if(controlSke.indexCombo == 2)
		{
			// Combo step 2 mirrors step 1 with the attack2 clips, and checkActionJump again
			// chooses between the plain and the _jump clip.
			if(controlSke.checkActionJump)
			{
				if(!strAttackThang2.Equals(string.Empty))
				{
					skeletonAnimation.state.TimeScale = 0.5f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThang2, false), true);
				}
			}
			else
			{
				if(!strAttackThangJump2.Equals(string.Empty))
				{
					skeletonAnimation.state.TimeScale = 0.5f;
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
			// Block and stand loop until another call replaces track 0, while the other clips are
			// set to play once.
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
