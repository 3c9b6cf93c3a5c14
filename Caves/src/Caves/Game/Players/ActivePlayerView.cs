/*
 * Sets up the local player's sprite fully opaque with its name and shield, starts the delayed fade
 * of the name label and creates the trail. When the sprint boost is on, the sprint trail shows
 * from the start.
 */
using DG.Tweening;
using Caves.ApplicationManager;

namespace Caves.Game.Players
{
	public class ActivePlayerView : BasePlayerView
	{
		private const double AlphaPlayer = 1;
		private const double DisplaynameAlphaPlayer = 1;
		private const double DisplayshieldAlphaPlayer = 1;

		private const float TrailAlphaPlayer = 0.25f;

		public ActivePlayerView(int x, int y, int skin, string name, FlxGroup passedLayer, bool sprintBoost) : base(x, y, skin, name, passedLayer)
		{
			alpha = AlphaPlayer;
			_displayShieldAlpha = DisplayshieldAlphaPlayer;

			_displayName.color = 0xFFFF00;
			_displayName.alpha = DisplaynameAlphaPlayer;

			StartNameTween();

			InitTrail(TrailAlphaPlayer, skin);

			if (sprintBoost)
			{
				ShowTrail(TrailReason.Sprint);
			}
		}
	}
}
