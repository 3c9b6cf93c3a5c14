/*
 * Stores boost progress as two flags per boost. Boosts serialize to two bytes each, Activated then
 * FreeAvailable, and a separate plain bool-array format uses one byte per flag. A default set of
 * three boosts starts with a free use available, and an extension method snapshots and clears
 * activation flags.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ServersideGameCode.Boosts
{
    [Serializable]
    public class BoostState
    {
        public bool Activated;
        public bool FreeAvailable;
    }

    public static class BoostStateExtensions
    {
        /// <summary>
        /// Returns which boosts were activated and clears their Activated flags in place, so a
        /// second call returns all false until a boost is activated again; FreeAvailable is left
        /// untouched.
        /// </summary>
        public static bool[] ExtractActivatedAndFlush(this BoostState[] boosts)
        {
            int length = boosts.Length;
            bool[] returnActivated = new bool[length];
            for (int i = 0; i < length; i++)
            {
                if (!boosts[i].Activated) continue;
                boosts[i].Activated = false;
                returnActivated[i] = true;
            }
            return returnActivated;
        }
    }

    /// <summary>
    /// Serialize BoostStates to byte array
    /// </summary>
    public static class BoostStateSerializer
    {
        public static byte[] Serialize(BoostState[] states)
        {
            MemoryStream memoryStream = new MemoryStream();
            foreach (var boostState in states)
            {
                // BitConverter.GetBytes(bool) yields one byte, so each boost takes two bytes:
                // three boosts become six bytes.
                memoryStream.WriteAllBytes(BitConverter.GetBytes(boostState.Activated));
                memoryStream.WriteAllBytes(BitConverter.GetBytes(boostState.FreeAvailable));
            }
            return memoryStream.ToArray();
        }

        public static BoostState[] Deserialize(byte[] bytes)
        {
            List<BoostState> boostStates = new List<BoostState>();
            int i = 0;
            // Reads two bytes per boost in the same order Serialize wrote them, and any nonzero
            // byte reads as true. An odd length makes the last read run past the end and throw.
            while (i < bytes.Length)
            {
                BoostState boostState = new BoostState
                {
                    Activated = BitConverter.ToBoolean(bytes, i++),
                    FreeAvailable = BitConverter.ToBoolean(bytes, i++)
                };
                boostStates.Add(boostState);
            }
            return boostStates.ToArray();
        }
    }

    /// <summary>
    /// Serialize BoolArray to byte array
    /// </summary>
    public static class BoolArraySerializer
    {
        public static byte[] Serialize(bool[] states)
        {
            MemoryStream memoryStream = new MemoryStream();
            foreach (var state in states)
            {
                memoryStream.WriteAllBytes(BitConverter.GetBytes(state));
            }
            return memoryStream.ToArray();
        }

        /// <summary>
        /// One byte per flag; any nonzero byte deserializes as true, and an empty array gives an
        /// empty result.
        /// </summary>
        public static bool[] Deserialize(byte[] bytes)
        {
            List<bool> states = new List<bool>();
            int i = 0;
            while (i < bytes.Length)
            {
                states.Add(BitConverter.ToBoolean(bytes, i++));
            }
            return states.ToArray();
        }
    }

    public static class BoostsDefaultState
    {
        public static BoostState[] GetDefault()
        {
            List<BoostState> boostStates = new List<BoostState>();
            // Three boosts, none activated, each with a free use available.
            for (int i = 0; i < 3; i++)
            {
                boostStates.Add(new BoostState { FreeAvailable = true });
            }
            return boostStates.ToArray();
        }
    }
}
