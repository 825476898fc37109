/*
 * Holds one touch's screen and world positions, its phase and its start time. The Touch
 * constructor copies a Unity touch and starts oldPosition at its position, while the empty
 * constructor leaves the fields for callers to fill.
 */
using UnityEngine;

public class ObderexTouch {
    public int id;
    public Vector2 position;
    public Vector2 oldPosition;
    public Vector2 deltaPosition;
    public Vector2 worldDeltaPosition;
    public Vector2 worldPosition;
    public float startTime;
    public TouchPhase phase;

    public ObderexTouch()
    {
    }

    public ObderexTouch(Touch touch)
    {
        id = touch.fingerId;
        position = touch.position;
        oldPosition = position;
        deltaPosition = touch.deltaPosition;
        phase = touch.phase;
        startTime = Time.time;
    }
}
