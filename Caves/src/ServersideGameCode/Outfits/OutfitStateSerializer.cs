/*
 * Defines per-outfit and per-ability progress and converts arrays of it to and from a flat byte
 * layout. Each outfit takes nine bytes: one unlocked byte, then four pairs of an ability's
 * unlocked byte and level byte. Serialize writes whatever abilities each outfit holds, but
 * Deserialize always reads exactly four, so a round trip depends on every outfit carrying four
 * abilities. A default state of five outfits is also supplied.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ServersideGameCode.Outfits
{
    [Serializable]
    public class OutfitState
    {
        public bool Unlocked;
        public AbilityState[] Abilities;
    }

    [Serializable]
    public class AbilityState
    {
        public bool Unlocked;
        /// <summary>
        /// Level is stored as one byte, so it ranges from 0 to 255.
        /// </summary>
        public byte Level;
    }

    public static class OutfitStateSerializer
    {
        public static byte[] Serialize(OutfitState[] states)
        {
            MemoryStream memoryStream = new MemoryStream();
            foreach (var outfitState in states)
            {
                // Each flag takes one byte via BitConverter.GetBytes(bool), and the level follows
                // as a raw byte.
                memoryStream.WriteAllBytes(BitConverter.GetBytes(outfitState.Unlocked));
                foreach (AbilityState ability in outfitState.Abilities)
                {
                    memoryStream.WriteAllBytes(BitConverter.GetBytes(ability.Unlocked));
                    memoryStream.WriteByte(ability.Level);
                }
            }
            return memoryStream.ToArray();
        }

        public static OutfitState[] Deserialize(byte[] bytes)
        {
            List<OutfitState> outfitStates = new List<OutfitState>();
            int i = 0;
            // Consumes nine bytes per outfit, so two outfits need 18 bytes; a length that is not a
            // multiple of nine makes a read run past the end and throw.
            while (i < bytes.Length)
            {
                // Object-initializer members are evaluated in written order, so the i++ reads walk
                // the bytes in the order Serialize wrote them; any nonzero flag byte reads as
                // true.
                OutfitState outfitState = new OutfitState
                {
                    Unlocked = BitConverter.ToBoolean(bytes, i++),
                    Abilities = new AbilityState[]
                    {
                        new AbilityState {Unlocked = BitConverter.ToBoolean(bytes, i++),Level = bytes[i++]},
                        new AbilityState {Unlocked = BitConverter.ToBoolean(bytes, i++),Level = bytes[i++]},
                        new AbilityState {Unlocked = BitConverter.ToBoolean(bytes, i++),Level = bytes[i++]},
                        new AbilityState {Unlocked = BitConverter.ToBoolean(bytes, i++),Level = bytes[i++]}
                    }
                };
                outfitStates.Add(outfitState);
            }
            return outfitStates.ToArray();
        }
    }

    public static class OutfitsDefaultState
    {
        public static OutfitState[] GetDefaultState()
        {
            // Five outfits, all abilities at level 0. Only the first outfit is unlocked, with
            // abilities 0 and 1 unlocked; each of the other four is locked but already has
            // abilities 0 to 2 unlocked, and slot 3 starts locked everywhere.
            return new OutfitState[]
                   {
                       new OutfitState
                       {
                           Unlocked = true, Abilities = new[]
                           {
                               new AbilityState {Unlocked = true}, new AbilityState {Unlocked = true},
                               new AbilityState(), new AbilityState(),
                           }
                       },
                       new OutfitState
                       {
                           Abilities = new AbilityState[]
                           {
                               new AbilityState {Unlocked = true}, new AbilityState {Unlocked = true},
                               new AbilityState {Unlocked = true}, new AbilityState(),
                           }
                       },
                       new OutfitState
                       {
                           Abilities = new AbilityState[]
                           {
                               new AbilityState {Unlocked = true}, new AbilityState {Unlocked = true},
                               new AbilityState {Unlocked = true}, new AbilityState(),
                           }
                       },
                       new OutfitState
                       {
                           Abilities = new AbilityState[]
                           {
                               new AbilityState {Unlocked = true}, new AbilityState {Unlocked = true},
                               new AbilityState {Unlocked = true}, new AbilityState(),
                           }
                       },
                       new OutfitState
                       {
                           Abilities = new AbilityState[]
                           {
                               new AbilityState {Unlocked = true}, new AbilityState {Unlocked = true},
                               new AbilityState {Unlocked = true}, new AbilityState(),
                           }
                       }
                   };
        }
    }
}
