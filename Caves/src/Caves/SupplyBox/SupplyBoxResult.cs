/*
 * Holds a box index and a prize string. Both can be set only through the constructor.
 */
namespace Caves.SupplyBox
{
    public struct SupplyBoxResult
    {
        public SupplyBoxResult(int box, string prize)
        {
            Box = box;
            Prize = prize;
        }

        public int Box { get; private set; }

        public string Prize { get; private set; }
    }
}
