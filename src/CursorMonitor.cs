/*
 * Turns platform input into a shared list of Cursor objects once per frame. The list is pruned of
 * ended or canceled cursors first, and their ids go back to the pool. Then mouse buttons or
 * touches are polled, depending on the platform. Cursors are matched to input by touchId, which
 * holds a mouse button index or a finger id. On platforms not in the switch, no cursors are made.
 */
using UnityEngine;
using System.Collections;

public class CursorMonitor : MonoBehaviour 
{
    public static CursorMonitor singleton = null;
    public static ArrayList cursors = new ArrayList();
	
    void Awake()
    {
        singleton = this;
        Cursor.Initialize();
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Pruning before polling keeps a cursor that ends this frame in the list, in the Ended
        // phase, until the next Update, so other scripts can still read it for one frame.
        KillDeadCursors();
	    DoInput ();
    }
    
    void KillDeadCursors()
    {
        // Walks backwards so removing an entry does not skip the one after it.
        for ( int i = cursors.Count-1; i >= 0; i-- )
        {
            if ( ((Cursor)cursors[i]).IsDead() )
            {
                Cursor thisCursor = (Cursor)cursors[i];
                thisCursor.Kill();
                cursors.Remove(cursors[i]);
            }
        }
    }
    
    void DoInput()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
                DoMouseInput();
                break;
            case RuntimePlatform.IPhonePlayer:
                DoTouchInput();
                break;
        }
    }
    
    void DoMouseInput()
    {
        // Buttons 0 to 3. A new cursor is not updated on the frame it is created, so it is first
        // seen as Began.
        for ( int i = 0; i < 4; i++ )
        {
            Cursor thisCursor = FindCursorByTouchId(i);
            if ( thisCursor == null )
            {
                if ( Input.GetMouseButton(i) )
                {
                    cursors.Add(new Cursor(i));
                }
            }
            else
            {
                thisCursor.UpdateClick();
            }   
        }   
    }
    
    void DoTouchInput()
    {
        foreach ( Touch thisTouch in Input.touches )
        {
            // A finger id is matched against any cursor's touchId, so this relies on the list
            // holding only touch cursors on this platform.
            Cursor foundCursor = FindCursorByTouchId(thisTouch.fingerId);
            if ( foundCursor != null )
            {
                foundCursor.UpdateTouch(thisTouch);
            }
            else
            {
                // A touch with no matching cursor starts a new one in the phase it reports.
                cursors.Add(new Cursor(thisTouch));
            } 
        }
    }
    
    Cursor FindCursorByTouchId( int touchId )
    {
        foreach ( Cursor thisCursor in cursors )
        {
            if ( thisCursor.touchId == touchId )
            {
                return thisCursor;
            }
        }
        return null;
    }
}
