// Stand-in for CodeStage Anti-Cheat's ObscuredInt: the game names it in a using alias only, so it holds nothing.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
    }
}
