/*
 * At start, looks up the "pro" skin and walks the hero's skeleton slots. For each slot with a
 * default attachment name, it takes that skin's attachment at the same slot index and sets it only
 * if it is named "body2".
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;

public class ControlSpine : MonoBehaviour
{
		public SkeletonAnimation heroNomal;

		void Start ()
		{
				Skin skin = heroNomal.skeleton.data.FindSkin("pro");
				List <Slot> slots = heroNomal.skeleton.slots;
				for (int i = 0; i < slots.Count; i++) {
						var currentSlot = slots[i];
						string attachmentName = currentSlot.data.attachmentName;
						Debug.Log(attachmentName);
						
						if (attachmentName != null) {
								Attachment heroHand = skin.GetAttachment(i, attachmentName);
							
								if (heroHand != null && heroHand.Name.Equals("body2")) {
										currentSlot.Attachment = heroHand;
								}
						}

				}
		}

		void Update ()
		{
				
		}
}
