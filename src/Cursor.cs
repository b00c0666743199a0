/*
 * Wraps a mouse button or a finger touch in one pointer record with its own id, positions, deltas
 * and phase timing. Ids come from a shared static stack that Initialize fills with 0 to 31. Each
 * constructor pops one id, and Kill pushes it back, so Initialize must run before the first cursor
 * is made. Touch cursors follow the phase Unity reports. Mouse cursors work out Moved, Stationary
 * or Ended from button state and pointer movement.
 */
using UnityEngine;
using System.Collections;

public class Cursor
{
    public enum Phase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
    
    public int id = 0;
    public int touchId = 0;

    /// <summary>
    /// Pool of free ids. With 32 cursors alive the stack is empty, and Stack.Pop throws
    /// InvalidOperationException on an empty stack.
    /// </summary>
    public static Stack idStack = new Stack();

    public Vector3 startPosition = Vector3.zero;
    public Vector3 position = Vector3.zero;
    public Vector3 totalDeltaPosition = Vector3.zero;
    public Vector3 deltaPosition = Vector3.zero;

    private float startTime = 0;
    public float deltaTime = 0;

    private float phaseStartTime = 0;
    public float totalDeltaTime = 0;

    public Phase phase = Phase.Began;
    
    public Cursor(Touch touch)
    {
        touchId = touch.fingerId;
        id = (int)idStack.Pop();
        position = touch.position;
        startPosition = position;
        startTime = Time.realtimeSinceStartup;
        phaseStartTime = Time.realtimeSinceStartup;
        // Applies the touch straight away, so a new cursor starts in whatever phase the touch
        // reports, with its deltas filled in.
        UpdateTouch(touch);
    }

    /// <summary>
    /// touchId holds the mouse button index here, and phase stays Began until the first
    /// UpdateClick.
    /// </summary>
    public Cursor(int button)
    {
        touchId = button;
        id = (int)idStack.Pop();
        position = Input.mousePosition;
        startPosition = position;
        startTime = Time.realtimeSinceStartup;
        phaseStartTime = Time.realtimeSinceStartup;
    }
    
    public static void Initialize()
    {
        // Pushed in ascending order, so the first cursor made gets id 31.
        for ( int i=0; i < 32; i++ )
        {
            idStack.Push(i);
        }
    }
    
    public bool IsDead()
    {
        return ( phase == Phase.Canceled || phase == Phase.Ended );
    }
    
    public void Kill()
    {
        idStack.Push(id);
    }
    
    /// <summary>
    /// A released button only ends the cursor, and position keeps its last value. Otherwise the
    /// frame's movement decides the phase. Starting at (10,10) and now at (15,10) gives a delta of
    /// (5,0) and Moved, while no change gives Stationary.
    /// </summary>
    public void UpdateClick()
    {
        if ( !Input.GetMouseButton(touchId) )
        {
            ChangePhase(Phase.Ended);
        }
        else
        {
            deltaPosition = Input.mousePosition - position;
            position = Input.mousePosition;
            totalDeltaPosition = position - startPosition;
            if ( deltaPosition == Vector3.zero )
            {
                ChangePhase(Phase.Stationary);
            }
            else
            {
                ChangePhase(Phase.Moved);
            }
        }   
    }
    
    public void UpdateTouch( Touch touch )
    {
        switch ( touch.phase )
        {
            case TouchPhase.Began:
                ChangePhase(Phase.Began);
                break;
            case TouchPhase.Stationary:
                ChangePhase(Phase.Stationary);
                break;
            case TouchPhase.Moved:
                ChangePhase(Phase.Moved);
                break;
            // Ended and Canceled return before the position update, so the cursor keeps its last
            // live position.
            case TouchPhase.Ended:
                ChangePhase(Phase.Ended);
                return;
            case TouchPhase.Canceled:
                ChangePhase(Phase.Canceled);
                return;
        }
        position = touch.position;
        deltaPosition = touch.deltaPosition;
        totalDeltaPosition = position - startPosition;
    }
    
    void ChangePhase(Phase newPhase)
    {
        // Only resets the phase timer on a real change.
        if ( phase == newPhase ) return;
        phaseStartTime = Time.realtimeSinceStartup;
        phase = newPhase;
    }

    /// <summary>
    /// Uses real time, so the result is not affected by Time.timeScale or pausing.
    /// </summary>
    public float PhaseTime()
    {
        return Time.realtimeSinceStartup - phaseStartTime;
    }
    
    public float TotalTime()
    {
        return Time.realtimeSinceStartup - startTime;
    }
}
