/*
 * Plain data record for one replay, with public fields set directly.
 */
namespace Caves.Data
{
    public class ReplayData
    {
        public string Guid;
    
        public int X;
    
        public int Y;
    
        public byte[] Replay;

        public bool[] Boosts;

        public int DoubleJumps;
    }
}
