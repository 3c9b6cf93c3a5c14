using System.IO;
using System.Reflection;
using UnityEngine;

namespace Caves.Tests.Game
{
    /// <summary>
    /// What the "Main" scene holds for the game's own classes: the NGUI root, the tweener and the
    /// art provider, with one blank sprite per container (the art itself does not ship).
    /// </summary>
    internal static class GameScene
    {
        public static void Build(string name)
        {
            EngineLoop.Reset(Path.Combine(Path.GetTempPath(), "caves-tests-" + name));
            new GameObject("NGUIRoot");
            new GameObject("Tweener").AddComponent<Tweener>();

            EmbedProvider embed = new GameObject("EmbedProvider").AddComponent<EmbedProvider>();
            foreach (FieldInfo field in typeof(EmbedProvider).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.FieldType == typeof(SpriteContainer))
                    field.SetValue(embed, Art());
                else if (field.FieldType == typeof(SpriteContainer[]))
                    field.SetValue(embed, new[] { Art(), Art(), Art(), Art(), Art() });
            }
        }

        private static SpriteContainer Art()
        {
            return new SpriteContainer { tiles = new[] { new Sprite() } };
        }
    }
}
