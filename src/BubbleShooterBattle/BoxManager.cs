/*
 * Keeps a queue of earned box ids and records which stickers the player owns. Init builds the
 * sticker catalogue and sizes a static ownership bit set, so it must run before any other call. A
 * box is shown with OpenNextBox, which only peeks, and is then removed with ClaimBox, which sets
 * that sticker's owned bit. Ownership is static, so every instance shares it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Renrebex.BubbleShooterBattle.Models;

namespace Renrebex.BubbleShooterBattle
{
    public class BoxManager
    {
        /// <summary>
        /// Indexed as [i][j][k]; here only [0][2] holds stickers (six spells), and every other
        /// group is empty.
        /// </summary>
        public Sticker[][][] Stickers;

        public static int StickerCounter;
        private static BitArray OwnedStickers;

        private readonly Queue<int> EarnedBoxes = new Queue<int>();

        public int BoxesToOpen { get { return EarnedBoxes.Count; } }

        public void Init()
        {
            Stickers = new[]
            {
                new[]
                {
                    new Sticker[] {},
                    new Sticker[] {},
                    new[]
                    {
                        new Sticker("Spell 1.1", Sticker.StickerRarity.Epic),
                        new Sticker("Spell 1.2", Sticker.StickerRarity.Rare),
                        new Sticker("Spell 1.3", Sticker.StickerRarity.Common),
                        new Sticker("Spell 1.4", Sticker.StickerRarity.Common),
                        new Sticker("Spell 1.5", Sticker.StickerRarity.Common),
                        new Sticker("Spell 1.6", Sticker.StickerRarity.Common),
                    }
                },
                new[]
                {
                    new Sticker[] {},
                    new Sticker[] {},
                    new Sticker[] {}
                },
                new[]
                {
                    new Sticker[] {},
                    new Sticker[] {},
                    new Sticker[] {}
                }
            };
            // Sized from StickerCounter as it stands after the catalogue is built; an id at or
            // past that size throws in ClaimBox or IsOwned.
            OwnedStickers = new BitArray(StickerCounter);
        }

        public Sticker OpenNextBox()
        {
            // Throws if no box is queued; the box stays queued until ClaimBox removes it.
            return GetStickerById(EarnedBoxes.Peek());
        }

        public void ClaimBox()
        {
            // Removes the box even when the sticker is already owned, so a duplicate just uses up
            // the box.
            var id = EarnedBoxes.Dequeue();
            if (!OwnedStickers[id])
            {
                OwnedStickers[id] = true;
            }
        }

        public static bool IsOwned(int id)
        {
            return OwnedStickers[id];
        }


        public void AddNewBox(int id)
        {
            EarnedBoxes.Enqueue(id);
        }

        /// <summary>
        /// Linear search over all groups that returns the first matching sticker; an id held by no
        /// sticker throws.
        /// </summary>
        private Sticker GetStickerById(int id)
        {
            for (var i = 0; i < Stickers.Length; i++)
            {
                for (var j = 0; j < Stickers[i].Length; j++)
                {
                    for (var k = 0; k < Stickers[i][j].Length; k++)
                    {
                        if (Stickers[i][j][k].Id == id)
                        {
                            return Stickers[i][j][k];
                        }
                    }
                }
            }

            throw new InvalidOperationException("Request for non existing sticker " + id);
        }
    }
}
