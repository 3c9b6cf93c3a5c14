/*
 * Serializable sprite list whose Default is the first tile; an empty array makes Default throw.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

[ExcludeFromCodeCoverage]
[System.Serializable]
public class SpriteContainer
{
    public Sprite[] tiles;

    public Sprite Default { get { return tiles[0]; } }
}
