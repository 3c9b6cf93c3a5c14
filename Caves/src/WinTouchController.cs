/*
 * On-screen left, right and jump buttons that forward press and release events to Main as integer
 * button codes. Left and right also switch their sprites between the Inspector's normal and
 * pressed colours, while the jump button's UIButton colours are set once in Awake. Drag-over and
 * drag-out count as press and release, so dragging onto or off a button acts like touching or
 * lifting it.
 */
using UnityEngine;

public class WinTouchController : WinNGUIElement
{
  private enum ButtonId
  {
    Left = 276, // MoveLeft
    Right = 275, // MoveRight
  }

  private Main _main;

  [SerializeField]
  private UISprite _leftSprite;

  [SerializeField]
  private UISprite _rightSprite;

  [SerializeField]
  private UIButton _jump;

  [SerializeField]
  private Color _normal;

  [SerializeField]
  private Color _pressed;

  public override void Awake()
  {
    base.Awake();

    // Looked up once here, so every handler below needs a Main in the scene at Awake.
    _main = FindObjectOfType<Main>();

    SetButtonColor(_leftSprite, false);
    SetButtonColor(_rightSprite, false);
    _jump.defaultColor = _normal;
    _jump.hover = _normal;
    _jump.pressed = _pressed;
    _jump.disabledColor = _pressed;
  }

  private void SetButtonColor(UISprite sprite, bool down)
  {
    sprite.color = down ? _pressed : _normal;
  }

  private void SetPressed(ButtonId id, bool down)
  {
    if (down)
    {
      _main.handleTouchButtonPressDown((int)id);
    }
    else
    {
      _main.handleTouchButtonPressUp((int)id);
    }
    // Only Left and Right reach this method, so any id other than Left recolors the right sprite.
    SetButtonColor(id == ButtonId.Left ? _leftSprite : _rightSprite, down);
  }

  public void OnLeftPressed()
  {
    SetPressed(ButtonId.Left, true);
  }

  public void OnLeftReleased()
  {
    SetPressed(ButtonId.Left, false);
  }

  public void OnLeftDragOver()
  {
    SetPressed(ButtonId.Left, true);
  }

  public void OnLeftDragOut()
  {
    SetPressed(ButtonId.Left, false);
  }

  public void OnRightPressed()
  {
    SetPressed(ButtonId.Right, true);
  }

  public void OnRightReleased()
  {
    SetPressed(ButtonId.Right, false);
  }

  public void OnRightDragOver()
  {
    SetPressed(ButtonId.Right, true);
  }

  public void OnRightDragOut()
  {
    SetPressed(ButtonId.Right, false);
  }

  public void OnJumpPressed()
  {
    _main.handleTouchButtonPressDown(273);
  }

  public void OnJumpReleased()
  {
    _main.handleTouchButtonPressUp(273);
  }

}
