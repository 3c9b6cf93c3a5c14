/*
 * Maps a box index to a localized title and a sprite name through two parallel arrays, so index 0,
 * 1 or 2 picks the same tier in both. Any other index throws IndexOutOfRangeException.
 */
namespace Caves.SupplyBox
{
    public static class SupplyBoxUtils
    {
        private static readonly string[] _names =
        {
            "BOX_TITLE_COMMON",
            "BOX_TITLE_RARE",
            "BOX_TITLE_LEGENDARY"
        };

        private static readonly string[] _sprites =
        {
            "box_common",
            "box_rare",
            "box_legendary"
        };

        public static string GetName(int boxIndex)
        {
            return Localization.Get(_names[boxIndex]);
        }

        public static string GetSprite(int boxIndex)
        {
            return _sprites[boxIndex];
        }
    }
}
