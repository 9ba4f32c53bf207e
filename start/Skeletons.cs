// Skeleton data for the Spine stand-in: the heroes' slots with their setup and pro attachments,
// named as the shop's and the heroes' scripts look them up, and the lengths of the animations the
// scripts wait on.
using Spine;
using UnityEngine;

namespace Start
{
    public static class Skeletons
    {
        // Slot name, setup attachment, pro attachment.
        static readonly string[][,] heroes =
        {
            new string[,] {
                { "head", "head1", "head2" }, { "bodypro", "body1", "body2" }, { "wing", "wing0", "wing" },
                { "taygan", "hand1", "hand5" }, { "tayxa", "hand2", "hand6" }, { "tay3", "hand3", "hand7" },
                { "tay4", "hand4", "hand8" }, { "duigan", "leg1", "leg5" }, { "duixa", "leg2", "leg6" },
                { "changan", "leg3", "changan2" }, { "chanxa", "leg4", "chanxa2" },
                { "banchangan", "foot1", "banchangan2" }, { "banchanxa", "foot2", "banchanxa2" } },
            new string[,] {
                { "head", "head", "pro/headpro" }, { "body", "body", "pro/bodypro" },
                { "aochoang1", "cape1", "pro/aochoang1" }, { "aochoang2", "cape2", "pro/aochoang2" },
                { "kiem", "sword", "pro/kiempro" }, { "taytruoc", "hand1", "pro/taygan2pro" },
                { "taysau", "hand2", "pro/tayxapro" }, { "duitruoc", "leg1", "pro/changanpro" },
                { "duisau", "leg2", "pro/chanxa1pro" }, { "chantruoc", "foot1", "pro/chantruoc" },
                { "chansau", "foot2", "pro/chansau" }, { "chantruoc1", "foot3", "pro/chantruoc1" },
                { "banchansau", "foot4", "pro/banchansau" } },
            new string[,] {
                { "head", "head", "pro/head" }, { "body", "body", "pro/body" },
                { "hand", "hand", "pro/hand" }, { "leg", "leg", "pro/leg" } },
            new string[,] {
                { "head", "head2", "pro/head2pro" }, { "body", "body", "pro/bodypro" },
                { "wing1", "wing1", "pro/wing1pro" }, { "wing2", "wing2", "pro/wing2pro" },
                { "fonthand2", "fonthand2", "pro/fonthand2pro" }, { "fontuparm", "fontuparm", "pro/fontuparmpro" },
                { "rearhand1", "rearhand2", "pro/rearhand2pro" }, { "rearuparm", "rearuparm", "pro/rearuparmpro" },
                { "fontleg1", "fontleg1", "pro/fontleg1pro" }, { "fontleg2", "fontleg2", "pro/fontleg2pro" },
                { "rearleg1", "rearleg1", "pro/rearleg1pro" }, { "rearleg2", "rearleg2", "pro/rearleg2pro" } },
        };

        /// <summary>Hero 1 to 4: default and pro skins (hero 2's pro skin is also player2_upgrade).</summary>
        public static SkeletonData Hero(int hero)
        {
            // Hero numbers are 1-based and index the four tables above; 0 or 5 throws
            // IndexOutOfRangeException.
            string[,] parts = heroes[hero - 1];
            // Starts from Plain(0.5f), so every animation of a hero lasts 0.5 seconds, and the
            // only skin so far is default, with no slots.
            SkeletonData data = Plain(0.5f);
            // normal is the default skin that Plain added; pro and player2_upgrade are new and are
            // added to the data after the loop.
            Skin normal = data.FindSkin("default"), pro = new Skin("pro"), upgrade = new Skin("player2_upgrade");
            // Runs once per table row, for example four times for hero 3.
            for (int i = 0; i < parts.GetLength(0); i++)
            {
                // Slots start empty, so slot i is row i. This matters because skins key
                // attachments by slot index and setup attachment name.
                data.slots.Add(new SlotData(parts[i, 0], parts[i, 1]));
                // All three skins store their attachment under the setup name, so the slot's setup
                // name finds the pro attachment in the other skins. For hero 3, slot 0, key (0,
                // "head") gives "head" in default and "pro/head" in pro and player2_upgrade.
                normal.AddAttachment(i, parts[i, 1], new Attachment(parts[i, 1]));
                pro.AddAttachment(i, parts[i, 1], new Attachment(parts[i, 2]));
                upgrade.AddAttachment(i, parts[i, 1], new Attachment(parts[i, 2]));
            }
            // Skins end up in the order default, pro, player2_upgrade, and both of the later ones
            // hold the same pro attachments.
            data.skins.Add(pro);
            data.skins.Add(upgrade);
            return data;
        }

        /// <summary>No slots, a default skin, animations of the given length.</summary>
        public static SkeletonData Plain(float animationLength)
        {
            // durations stays empty, so every animation, whatever its name, lasts animationLength.
            SkeletonData data = new SkeletonData { defaultDuration = animationLength };
            data.skins.Add(new Skin("default"));
            return data;
        }

        public static SkeletonAnimation Skeleton(this GameObject g, SkeletonData data, string animation = null, bool loop = true)
        {
            SkeletonAnimation s = g.AddComponent<SkeletonAnimation>();
            // loop is set first because the AnimationName setter below starts track 0 with it.
            s.loop = loop;
            // Replaces the skeleton and animation state with new ones built from data, in its
            // default skin.
            s.Initialize(data);
            // With no animation, track 0 stays empty and AnimationName reads null.
            if (animation != null) s.AnimationName = animation;
            return s;
        }
    }
}
