/*
 * Adds a boost's icon under an NGUI parent: a sprite named by the boost key when its value is
 * zero, otherwise a percentage label.
 */
using ServersideGameCode.Boosts;
using UnityEngine;

namespace Caves.Boost
{
	public static class BoostDefinitionExtensions
	{
		public static void AddBoostIcon(this BoostDefinition def, GameObject parent)
		{
			if (def.Value == 0)
			{
				var icon = NGUITools.AddChild(parent, NewUIProvider.Instance().BoostIconSprite);
				
				var sprite = icon.GetComponent<UISprite>();
				sprite.spriteName = def.Key;
			}
			else
			{
				var icon = NGUITools.AddChild(parent, NewUIProvider.Instance().BoostIconString);

				var label = icon.GetComponent<UILabel>();
				// A value of 25 shows as "+25%".
				label.text = "+" + def.Value + "%";
			}
		}
	}
}
