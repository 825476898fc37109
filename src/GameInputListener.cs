/*
 * Receivers implement these three callbacks to get touch down, move and up events from GameInput.
 */
using UnityEngine;

public abstract class GameInputListener : MonoBehaviour {

    public abstract void MoveTouchReceived(ObderexTouch touch);
    public abstract void DownTouchReceived(ObderexTouch touch);
    public abstract void UpTouchReceived(ObderexTouch touch);
}
