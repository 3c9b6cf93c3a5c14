/*
 * Abstract contract for window elements: visibility, alpha, scale and size properties plus show,
 * hide, destroy and tracking hooks. It also provides protected backing fields for visibility,
 * alpha and scale.
 */
using UnityEngine;

public abstract class WindowElementBase : MonoBehaviour
{
  protected bool _visible;

  protected double _alpha;
  protected double _scaleX;
  protected double _scaleY;

  public abstract bool visible { get; set; }
  public abstract double alpha { get; set; }
  public abstract double scaleX { get; set; }
  public abstract double scaleY { get; set; }
  public abstract double height { get; }
  public abstract double width { get; }

  public abstract void destroy();

  public abstract void TryToTrack();
  public abstract void OnShow();
  public abstract void OnHide();
}
