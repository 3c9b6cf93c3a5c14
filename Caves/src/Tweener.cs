/*
 * Runs simple property tweens on FlxSprite and WindowElementBase objects through one scene-wide
 * Tweener instance. addTween starts a coroutine that waits for the delay, then starts one DOTween
 * tween per known property, from its current value to the target over the given time. The
 * coroutine then waits that time again and calls onComplete. The instance is set in Awake, so an
 * addTween call before that throws; StopAll cancels the pending coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DG.Tweening;
using UnityEngine;

[ExcludeFromCodeCoverage]
public class Tweener : MonoBehaviour
{
	private static Tweener _instance;


    private IEnumerator internalAddTween(FlxSprite sprite, Dictionary<string, double> properties, double time, double delay, Ease transition, OnCompleteDelegate onComplete)
	{
		// Start values are read after the delay, so each tween begins from whatever the property
		// holds at that moment.
		yield return new WaitForSeconds((float)delay);

        foreach (KeyValuePair<string, double> kv in properties)
        {
            switch (kv.Key)
            {

                case "alpha":
					DOTween.To(x => sprite.alpha = x, (float)sprite.alpha, (float)kv.Value, (float)time).SetEase(transition);
                    break;
					case "x":
					DOTween.To(x => sprite.x = x, (float)sprite.x, (float)kv.Value, (float)time).SetEase(transition);
                    break;
					case "y":
					DOTween.To(x => sprite.y = x, (float)sprite.y, (float)kv.Value, (float)time).SetEase(transition);
                    break;
					case "scaleX":
					DOTween.To(x => sprite.scale.x = x, (float)sprite.scale.x, (float)kv.Value, (float)time).SetEase(transition);
                    break;
					case "scaleY":
					DOTween.To(x => sprite.scale.y = x, (float)sprite.scale.y, (float)kv.Value, (float)time).SetEase(transition);
                    break;
                // Unsupported keys are logged and skipped, while the other properties in the
                // dictionary still animate.
                default:
	                Debug.LogWarning("Not implemented " + kv.Key + " in tweener");
                    break;
            }
        }
		// onComplete is timed by this wait, not by the tweens' own completion; both use the same
		// duration.
		yield return new WaitForSeconds((float)time);

		if (onComplete != null)
		{
			onComplete();
		}
	}

    /// <summary>
    /// Same flow as the FlxSprite version, but only alpha, scaleX and scaleY are supported; x and y
    /// go to the warning branch.
    /// </summary>
    private IEnumerator internalAddTween(WindowElementBase sprite, Dictionary<string, double> properties, double time, double delay, Ease transition, OnCompleteDelegate onComplete)
    {
        yield return new WaitForSeconds((float)delay);

        foreach (KeyValuePair<string, double> kv in properties)
        {
            switch (kv.Key)
            {

                case "alpha":
                    DOTween.To(x => sprite.alpha = x, (float)sprite.alpha, (float)kv.Value, (float)time).SetEase(transition);
                    break;
                case "scaleX":
                    DOTween.To(x => sprite.scaleX = x, (float)sprite.scaleX, (float)kv.Value, (float)time).SetEase(transition);
                    break;
                case "scaleY":
                    DOTween.To(x => sprite.scaleY = x, (float)sprite.scaleY, (float)kv.Value, (float)time).SetEase(transition);
                    break;
                default:
                    Debug.LogWarning("Not implemented " + kv.Key + " in tweener");
                break;
            }
        }
        yield return new WaitForSeconds((float)time);

        if (onComplete != null)
        {
            onComplete();
        }
    }

    public delegate void OnCompleteDelegate();

    public static void addTween(FlxSprite sprite, Dictionary<string, double> properties, double time, double delay, Ease transition, OnCompleteDelegate onComplete = null)
	{
	    _instance.StartCoroutine(_instance.internalAddTween(sprite, properties, time, delay, transition, onComplete));
	}

    public static void addTween(WindowElementBase sprite, Dictionary<string, double> properties, double time, double delay, Ease transition, OnCompleteDelegate onComplete = null)
    {
        _instance.StartCoroutine(_instance.internalAddTween(sprite, properties, time, delay, transition, onComplete));
    }

    /// <summary>
    /// Stops every tween that is still waiting or running its completion wait.
    /// </summary>
    public static void StopAll()
    {
        if (_instance != null)
        {
            // Only the coroutines stop, so pending onComplete calls never run, and tweens already
            // handed to DOTween keep running.
            _instance.StopAllCoroutines();
        }
    }

    public void Awake()
    {
        // The last Tweener to awake becomes the instance that the static addTween calls use.
        _instance = this;
    }
}
