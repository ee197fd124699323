/*
 * An on-screen button at the lower right corner that turns the base Control's mouse state or
 * touches into a ButtonState value each frame.
 */
using UnityEngine;

public class PRight : Control
{
	public Texture2D buttonTexture;
	public bool enableMultiTouch;

	public float ButtonSize;
	public float OffSet;
	public float BottomPadding;

	public ButtonState buttonState;

	public bool show = true;

	public enum ButtonState
	{
		Normal,
		Down,
		Stay,
		Up
	}

	protected override void Start()
	{
		base.Start();

		float left, top;
		// Both sides scale with screen height, so the button stays square; height 1000 and
		// ButtonSize 0.1 give 100.
		float width = Screen.height * ButtonSize;
		float height = Screen.height * ButtonSize;

		// With a 1920x1000 screen, width 100 and BottomPadding 0.05, left = 1920 - 100 - 100 =
		// 1720 and top = 1000 - 100 - 50 = 850.
		left = Screen.width - width - Screen.height*0.1f;
		top = Screen.height - height - Screen.height * BottomPadding;

		this.ControlRect = new Rect(left, top, width, height);
	}

	protected override void Update()
	{
		base.Update();

		switch (mouseState)
		{
		case MouseState.Out:
			CheckTouches();
			break;
		case MouseState.Hover:
			CheckTouches();
			break;
		case MouseState.Down:
			buttonState = ButtonState.Down;
			break;
		case MouseState.Up:
			buttonState = ButtonState.Up;
			break;
		case MouseState.Stay:
			buttonState = ButtonState.Stay;
			break;
		}
	}

	private void CheckTouches()
	{
		if (hasTouches)
		{
			if (enableMultiTouch)
			{
				// The last touch in the list decides buttonState.
				for (int i = 0; i < touches.Count; i++)
				{
					if (touches[i].phase == TouchPhase.Began)
					{
						buttonState = ButtonState.Down;
					}
					else
					{
						buttonState = ButtonState.Stay;
					}
				}
			}
			else
			{
				if (GetTouch(0).phase == TouchPhase.Began)
				{
					buttonState = ButtonState.Down;
				}
				else
				{
					buttonState = ButtonState.Stay;
				}
			}
		}
		else
		{
			// Having no touches while out or hovering reads as Up, not Normal.
			buttonState = ButtonState.Up;
		}
	}

	void OnGUI()
	{
		if (Time.timeScale > 0f) 
		{
			GUI.DrawTexture (ControlRect, buttonTexture, ScaleMode.ScaleToFit);
		}
	}
}
