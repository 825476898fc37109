/*
 * Keeps a record of each active touch as an ObderexTouch from Began until Ended or Canceled, and
 * passes down, move and up events to the Listener. The Listener is fetched from GameManager at
 * Start and fetched again every frame until it is non-null. Device touches arrive through Update,
 * and mouse presses on this object's collider arrive through OnMouseDown, OnMouseDrag and
 * OnMouseUp under one fixed id. TouchList is the shared state: StartTouch adds a record, moves
 * update it in place, and EndTouch removes it by id, so moves and ends for an id that is not in
 * the list are dropped.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Turns device touches, and mouse input on this object, into ObderexTouch records for the player
/// listener.
/// </summary>
public class GameInput : MonoBehaviour {
    /// <summary>
    /// Id under which the mouse pointer's record is stored in TouchList and looked up again by
    /// OnMouseDrag and OnMouseUp.
    /// </summary>
    private const int EDITOR_FINGER_ID = 1;
   
    public GameInputListener Listener;
    private List<ObderexTouch> TouchList = new List<ObderexTouch>();

	void Start()
	{
		Listener = GameManager.GetPlayer();
	}
    void Update()
	{
        Debug.Log(this.name);
        // Until a listener exists, Start is retried and this frame's touches are ignored, so no
        // record is added for them.
        if (Listener == null)
        {
            Start();
            return;
        }
        foreach (Touch touch in Input.touches)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    StartTouch(new ObderexTouch(touch));
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // A finger whose Began phase was never recorded, for example when it arrived
                    // while Listener was null, is skipped.
                    ObderexTouch endedTouch = TouchList.Find(x => x.id == touch.fingerId);
                    if (endedTouch != null)
                        EndTouch(UpdatedObderexTouch(endedTouch, touch));
                    break;
                case TouchPhase.Moved:
                    ObderexTouch movedTouch = TouchList.Find(x => x.id == touch.fingerId);
                    if (movedTouch != null)
                        MoveTouch(UpdatedObderexTouch(movedTouch, touch));
                    break;
            }

        }
    }
   
    private void StartTouch(ObderexTouch touch)
    {
        TouchList.Add(touch);
        // The world-space fields are not filled on this path, so the down event carries only
        // screen values.
        Listener.DownTouchReceived(touch);
    }
   
    /// <summary>
    /// Converts the screen position and delta to world space with the orthographic camera, then
    /// removes every record with this id before reporting the release.
    /// </summary>
    private void EndTouch(ObderexTouch touch)
    {
        touch.worldDeltaPosition = GlobalHelper.ConvertScreenDeltaToWorld(touch.deltaPosition, GlobalManager.GetOrthoCamera());
        touch.worldPosition = GlobalHelper.ConvertScreenCoordinatesToWorld(touch.position, GlobalManager.GetOrthoCamera());
        TouchList.RemoveAll(x => x.id == touch.id);
        Listener.UpTouchReceived(touch);
    }
   
    private void MoveTouch(ObderexTouch touch)
    {
        touch.worldDeltaPosition = GlobalHelper.ConvertScreenDeltaToWorld(touch.deltaPosition, GlobalManager.GetOrthoCamera());
        touch.worldPosition = GlobalHelper.ConvertScreenCoordinatesToWorld(touch.position, GlobalManager.GetOrthoCamera());
        Listener.MoveTouchReceived(touch);
    }

    /// <summary>
    /// Writes this frame's position, delta and phase onto the stored record and returns that same
    /// object, so the listener receives the instance created at Began.
    /// </summary>
    private ObderexTouch UpdatedObderexTouch(ObderexTouch obderexTouch, Touch touch)
    {
        obderexTouch.position = touch.position;
        obderexTouch.deltaPosition = touch.deltaPosition;
        obderexTouch.phase = touch.phase;
        return obderexTouch;
    }
    private void OnMouseDown()
    {
        // Unlike Update, this does not retry Start, so a press made while Listener is null is
        // dropped and the later drag and release find no record.
        if (Listener == null)
            return;
        ObderexTouch obderexTouch = new ObderexTouch();
        obderexTouch.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        obderexTouch.oldPosition = obderexTouch.position;
        obderexTouch.id = EDITOR_FINGER_ID;
        obderexTouch.phase = TouchPhase.Began;
        obderexTouch.startTime = Time.time;
        StartTouch(obderexTouch);
    }
    private void OnMouseUp()
    {
        
        ObderexTouch obderexTouch = TouchList.Find(x => x.id == EDITOR_FINGER_ID);
        if (obderexTouch == null)
            return;
        UpdateObderexTouchDelta(obderexTouch);
        obderexTouch.phase = TouchPhase.Ended;
        EndTouch(obderexTouch);
    }
    private void OnMouseDrag()
    {
        ObderexTouch obderexTouch = TouchList.Find(x => x.id == EDITOR_FINGER_ID);
        if (obderexTouch == null)
            return;
        UpdateObderexTouchDelta(obderexTouch);
        obderexTouch.phase = TouchPhase.Moved;
        MoveTouch(obderexTouch);
    }
    /// <summary>
    /// The delta is measured from oldPosition, which is the position at the previous drag or at the
    /// press; for example, a press at (100,50) followed by a drag to (130,40) gives a delta of
    /// (30,-10), and oldPosition becomes (130,40).
    /// </summary>
    private void UpdateObderexTouchDelta(ObderexTouch touch)
    {
        Vector2 newPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        touch.deltaPosition = newPos - touch.oldPosition;
        touch.oldPosition = newPos;
        touch.position = newPos;
    }
}
