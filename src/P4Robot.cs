/*
 * Drives the Spine clips of a robot character and, at start, dresses it in "pro" parts according
 * to four upgrade items of the current player id. Start first appends this robot's eight slot
 * names to the static ControlPlayer.listNgoaiLeSpine. It then caches the SkeletonAnimation and
 * ControlPlayer and runs setupElementRobot, which needs the skeleton. Each item at level 5 or more
 * copies pro attachments into its own slots, and all four at that level switch the whole skin. The
 * ske methods play clips on track 0 and hand each track entry to ControlPlayer.setTrackSke.
 */
using Spine;
using System.Collections.Generic;
using UnityEngine;

public class P4Robot : MonoBehaviour
{
	private SkeletonAnimation skeletonAnimation;

	private ControlPlayer controlSke;

	private string strHit = "hit";

	private string strMove = "run";

	private string strWalk = "walk";

	private string strIdle = "stand";

	private string strJump = "jump";

	private string strAttackJump = "jump";

	private string strAttackThang = "attack1";

	private string strAttackThang2 = "attack_2";

	private string strAttackThangJump = "attack_jump1";

	private string strAttackThangJump2 = "attack_jump2";

	private string strAttackXuong = "down";

	private string strDie = string.Empty;

	private string strBlock = "block";

	private string strEmpty = "<none>";

	private List<Attachment> attachments = new List<Attachment>();

	private string strSkill2 = "pro";

	private string strSlotHead = "head";

	private string strSlotTayTruoc = "fonthand2";

	private string strSlotTaySau = "rearhand1";

	private string strSlotDuiTruoc = "fontleg1";

	private string strSlotDuiSau = "rearleg2";

	private string strSlotChanTruoc = "fontleg2";

	private string strSlotChanSau = "rearleg1";

	private string strSlotBody = "body";

	private string strProSkin = "pro";

	private void Start()
	{
		// The list is static, so every P4Robot Start appends these eight names again; nothing in
		// this class removes them.
		ControlPlayer.listNgoaiLeSpine.Add(strSlotHead);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotTayTruoc);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotTaySau);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotDuiTruoc);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotDuiSau);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotChanTruoc);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotChanSau);
		ControlPlayer.listNgoaiLeSpine.Add(strSlotBody);
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		controlSke = GetComponent<ControlPlayer>();
		setupElementRobot();
	}

	private void setupElementRobot()
	{
		// Cleared by any item below 5, so it stays true only when items 1 to 4 are all at 5 or
		// more.
		bool isSkill5 = true;
		// Item 1 covers the head slot, item 2 the body, item 3 the two hand slots and item 4 the
		// four leg slots. For example, item 1 at 5 and item 2 at 3 gives a pro head on a default
		// body, and the skin is not switched.
		if (ControlUpgrade.getUpgradeItem(1, ControlCreate.idPlayerInt) >= 5) {
			// The list is cleared before each lookup because FindAttachmentsForSlot adds to it, so
			// index 0 is the first pro attachment of the slot just searched. The pro skin must
			// hold at least one attachment for that slot, or attachments[0] throws.
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotHead), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotHead, attachments[0]);
		}
		else {
			isSkill5 = false;
		}
		if (ControlUpgrade.getUpgradeItem(2, ControlCreate.idPlayerInt) >= 5) {
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotBody), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotBody, attachments[0]);
		}
		else {
			isSkill5 = false;
		}
		if (ControlUpgrade.getUpgradeItem(3, ControlCreate.idPlayerInt) >= 5) {
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotTayTruoc), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotTayTruoc, attachments[0]);
			attachments.Clear();
			skeletonAnimation.skeleton.data.FindSkin(strSkill2).FindAttachmentsForSlot(skeletonAnimation.skeleton.data.FindSlotIndex(strSlotTaySau), attachments);
			skeletonAnimation.skeleton.SetAttachmentSkin(strSlotTaySau, attachments[0]);
		}
		else {
			isSkill5 = false;
		}
		if (ControlUpgrade.getUpgradeItem(4, ControlCreate.idPlayerInt) >= 5) {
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
		}
		else {
			isSkill5 = false;
		}
		if (isSkill5) {
			// With every item at 5 or more, the whole pro skin is set on top of the per-slot
			// copies already made.
			skeletonAnimation.skeleton.SetSkin(strProSkin);
		}
		// Runs on every path and returns bones and slots to the setup state once the attachments
		// and skin are settled.
		skeletonAnimation.skeleton.SetToSetupPose();
	}

	private void Update()
	{
		updateTrangThaiSke();
	}

	private void updateTrangThaiSke()
	{
		if (skeletonAnimation != null && controlSke != null) {
		}
	}

	public void skeHit()
	{
		if (!strHit.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strHit, loop: false));
		}
	}

	public void skeMove()
	{
		if (!strMove.Equals(string.Empty)) {
			// Resets playback speed to 1 after the half speed set by the attack methods.
			skeletonAnimation.state.TimeScale = 1f;
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strMove, loop: true));
		}
	}

	public void skeJump()
	{
		if (!strJump.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strJump, loop: false));
		}
	}

	public void skeDie()
	{
		if (!strDie.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strDie, loop: false));
		}
	}

	public void skeAttackJump()
	{
		if (!strAttackJump.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackJump, loop: false));
		}
	}

	public void skeAttackThang()
	{
		// Step 1 plays attack_jump1 when checkActionJump is false and attack1 when it is true;
		// step 2 plays attack_jump2 or attack_2. Other steps play nothing.
		if (controlSke.indexCombo == 1) {
			if (!controlSke.checkActionJump) {
				if (!strAttackThangJump.Equals(string.Empty)) {
					// The 0.5 stays on the AnimationState until skeMove sets 1 again, so hit, jump
					// or block played right after an attack also run at half speed, as no other
					// method here changes it.
					skeletonAnimation.state.TimeScale = 0.5f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThangJump, loop: false), attack: true);
				}
			} else if (!strAttackThang.Equals(string.Empty)) {
				skeletonAnimation.state.TimeScale = 0.5f;
				controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThang, loop: false), attack: true);
			}
		} else if (controlSke.indexCombo == 2) {
			if (!controlSke.checkActionJump) {
				if (!strAttackThangJump2.Equals(string.Empty)) {
					skeletonAnimation.state.TimeScale = 0.5f;
					controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThangJump2, loop: false), attack: true);
				}
			} else if (!strAttackThang2.Equals(string.Empty)) {
				skeletonAnimation.state.TimeScale = 0.5f;
				controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackThang2, loop: false), attack: true);
			}
		}
	}

	public void skeAttackXuong()
	{
		if (!strAttackXuong.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strAttackXuong, loop: false));
		}
	}

	public void skeBlock()
	{
		if (!strBlock.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strBlock, loop: true));
		}
	}

	public void skeIdle()
	{
		if (!strIdle.Equals(string.Empty)) {
			controlSke.setTrackSke(skeletonAnimation.state.SetAnimation(0, strIdle, loop: true));
		}
	}
}
