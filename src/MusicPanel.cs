/*
 * Slides musicbox between its start position and 50 units lower, moving 5 units per frame while a
 * direction flag is set. Movedown and MoveUp swap listeners on one shared event and reassign it to
 * the button, so the same button alternates between the two.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicPanel : MonoBehaviour {
    bool down, up;
    public RectTransform musicbox;
    Vector3 startPos;
    Button.ButtonClickedEvent clickEvent = new Button.ButtonClickedEvent();
    public Button button;

    void Start ()
    {
        // The start position is the upper limit of the slide.
        startPos = musicbox.localPosition;
	}

    void Update()
    {
        if (up)
        {
            if (musicbox.localPosition.y < startPos.y) musicbox.localPosition += Vector3.up * 5;
        }
        if (down)
        {
            if (musicbox.localPosition.y > startPos.y - 50) musicbox.localPosition += Vector3.down * 5;
        }
    }

    public void Movedown()
    {
        down = true;
        up = false;
        // After moving down, the next click calls MoveUp, and MoveUp does the reverse.
        clickEvent.AddListener(MoveUp);
        clickEvent.RemoveListener(Movedown);
        button.onClick = clickEvent;
    }

    public void MoveUp()
    {
        down = false;
        up = true;
        clickEvent.AddListener(Movedown);
        clickEvent.RemoveListener(MoveUp);
        button.onClick = clickEvent;
    }
}
