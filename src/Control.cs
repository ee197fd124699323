using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the pedals: reads the pointer and the touches against ControlRect, a GUI rect whose y counts
/// down from the top, while Input's counts up from the bottom.
/// </summary>
public class Control : MonoBehaviour
{
	public Rect ControlRect;

	public enum MouseState
	{
		Out,
		Hover,
		Down,
		Stay,
		Up
	}

	protected MouseState mouseState;
	protected List<Touch> touches = new List<Touch>();

	protected bool hasTouches
	{
		get { return touches.Count > 0; }
	}

	protected Touch GetTouch(int i)
	{
		return touches[i];
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		touches.Clear();
		foreach (Touch touch in Input.touches)
		{
			if (Inside(touch.position)) touches.Add(touch);
		}

		if (!Inside(Input.mousePosition)) mouseState = MouseState.Out;
		else if (Input.GetMouseButtonDown(0)) mouseState = MouseState.Down;
		else if (Input.GetMouseButton(0)) mouseState = MouseState.Stay;
		else if (Input.GetMouseButtonUp(0)) mouseState = MouseState.Up;
		else mouseState = MouseState.Hover;
	}

	bool Inside(Vector2 point)
	{
		return ControlRect.Contains(new Vector2(point.x, Screen.height - point.y));
	}
}
