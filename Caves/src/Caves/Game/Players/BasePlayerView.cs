/*
 * Renders a player sprite together with helper sprites it adds to the parent layer: a name label,
 * a shield aura, a trail and one icon per powerup. Update moves these helpers along with the
 * sprite, lays out the active powerup icons in a centered row and picks the animation. Controllers
 * toggle icons by index through SetPowerup and Flicker, so the index follows the order in which
 * AddPowerup was called.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Caves.ApplicationManager;
using Caves.Game.Base;

namespace Caves.Game.Players
{
    public class PowerupView
    {
        public bool Activated;
        public FlxSprite View;

        public PowerupView(FlxSprite view)
        {
            View = view;
        }
    }

	public abstract class BasePlayerView : FlxSprite, IBaseView
	{
		private const double DisplaynameShiftX = -45;
		private const double DisplaynameShiftY = -13;

		protected readonly FlxGroup _parentLayer;
		protected readonly FlxText _displayName;
		private readonly FlxSprite _displayShield;
		protected readonly List<PowerupView> _powerImg = new List<PowerupView>();
		private TrailView _trailView;
		protected double _displayShieldAlpha;
		protected Tween _nameTween;

		protected BasePlayerView(int x, int y, int skin, string name, FlxGroup passedLayer)
			: base(x, y)
		{
			_parentLayer = passedLayer;

			_displayName = new FlxText(x + DisplaynameShiftX, y + DisplaynameShiftY, 100, 10, name, AM.I.ResourceManager.GetPrefab("UI/InGame/PlayerName"));
			_parentLayer.add(_displayName);

			_displayShield = new FlxSprite(x, y, AM.I.ResourceManager.Embed.ImgAuraShield);
			_displayShield.visible = false;
			_parentLayer.add(_displayShield);

			// Frames are 16 by 18 while the hit box is 12 by 15, shifted by the offset to sit
			// inside the frame.
			loadGraphic(Skin.I.info[skin].img, true, true, 16, 18, true);

			width = 12;
			height = 15;
			offset.x = 2;
			offset.y = 3;

			addAnimation("idle", new[] { 0 }, 0, false);
			addAnimation("jump", new[] { 3 }, 0, false);
			addAnimation("walk", new[] { 0, 1, 1, 2, 3, 3 }, 20, true);
			facing = RIGHT;
		}

		protected void InitTrail(float alpha, int skin)
		{
			_trailView = new TrailView(alpha, skin);
			_parentLayer.add(_trailView);
		}

		protected void StartNameTween()
		{
			// Fades the name to invisible over 2 s after a 5 s delay.
			_nameTween = DOTween.To(tweenAlpha => _displayName.alpha = tweenAlpha, (float)_displayName.alpha, 0, 2);
			_nameTween.SetDelay(5);
		}

		public virtual FlxSprite AddPowerup(SpriteContainer container)
		{
			var powerup = new FlxSprite(x, y, container);

            PowerupView powerupView = new PowerupView(powerup);

		    _powerImg.Add(powerupView);

			powerup.visible = false;

		    _parentLayer.add(powerup);

			return powerup;
		}

		public virtual void SetDead()
		{
			_nameTween.Pause();
			_displayName.alpha = 0;

			isDead = true;
			active = false;
		}

		public virtual void SetRevive()
		{
			isDead = false;
			active = true;

			// A finished fade is not restarted, so a revived player's name stays hidden.
			if (!_nameTween.IsComplete())
			{
				_nameTween.Play();
			}
		}

		public virtual void Update()
		{
			_trailView.UpdatePosition(x, y, velocity.x);

			_displayName.x = x + DisplaynameShiftX;
			_displayName.y = y + DisplaynameShiftY;

			_displayShield.x = x - 11;
			_displayShield.y = y - 9;

			UpdatePowerUpIcons();

			// Walk or idle on the floor, jump while rising; falling keeps whichever animation was
			// playing.
			if (touching == FLOOR)
			{
				if (velocity.x != 0)
				{
					play("walk");
				}
				else
				{
					play("idle");
				}
			}
			else if (velocity.y < 0)
			{
				play("jump");
			}
		}

	    protected void UpdatePowerUpIcons()
		{
			int visibleCount = _powerImg.Count(p => p.Activated);

			// Centers the row over the sprite with 14 px per icon: 3 active icons, x 100 and width
			// 12 give 100 - 21 + 6 - 1 = 84, so the icons sit at 84, 98 and 112.
			int tempX = (int)(x - visibleCount * 14 / 2 + width / 2 - 1);
			for (int i = 0; i < _powerImg.Count; i++)
			{
				if (_powerImg[i].Activated)
				{
					_powerImg[i].View.visible = true;
					_powerImg[i].View.x = tempX;
					_powerImg[i].View.y = y - 27;

					tempX += 14;
				}
				else
				{
					_powerImg[i].View.visible = false;
				}
			}
		}

		public void Flicker(int powerup)
		{
			_powerImg[powerup].View.flicker(1);
		}

		public void SetPowerup(int powerup, bool enabled)
		{
			_powerImg[powerup].Activated = enabled;
		}

		public void ShowTrail(TrailReason reason)
		{
			if (reason != TrailReason.Regular && reason != TrailReason.Powerup)
			{
				_trailView.Show(reason);
			}
		}

		public void HideTrail(TrailReason reason)
		{
			_trailView.Hide(reason);
		}

		public void ShowShield()
		{
			_displayShield.alpha = 0;
			_displayShield.visible = true;
			// Starts from zero alpha so the shield fades in to _displayShieldAlpha over 0.1 s.
			Tweener.addTween(_displayShield, new Dictionary<string, double> { { "alpha", _displayShieldAlpha } }, 0.1f);
		}

		public void HideShield()
		{
			// Visibility is turned off only after the 0.2 s fade-out completes.
			Tweener.addTween(_displayShield, new Dictionary<string, double> { { "alpha", 0 } }, 0.2, onComplete: () => _displayShield.visible = false);
		}
	}
}
