/*
 * Drives a helicopter that flies in from a point behind the origin, drops loot on a random tile
 * and flies back. Update dispatches on state, and each Do method first records its state through
 * SetState. Both flights are iTween moves that end in a waiting state (MoveingToTarget, GoingAway)
 * that Update ignores, so progress resumes only when iTween calls the oncomplete method by name.
 * The tile is picked, checked on arrival, and checked again before loot from subSpawner is placed
 * on it; any failed check starts a new search.
 */
using UnityEngine;
using System.Collections;

class EntityMovementHelicopter : MovementBase 
{
    private GridLocation targetLocation;
    public State state;
    private Delay stateDelay = new Delay();

    public enum State
    {
        Spawned,
        FindTarget,
        MoveToTarget,
        MoveingToTarget,
        CheckTarget,
        DropLoot,
        GoAway,
        GoingAway
    }

    void Start()
    {
        // Starts at the same point DoGoAway later flies back to.
        transform.position = Vector3.back * 10;
        state = State.Spawned;
    }

    void Update()
    {
        switch (state)
        {
            case State.Spawned:
                DoFindTarget();
                break;
            case State.FindTarget:
                DoFindTarget();
                break;
            case State.MoveToTarget:
                DoMoveToTarget();
                break;
            case State.CheckTarget:
                DoCheckTarget();
                break;
            case State.DropLoot:
                DoDropLoot();
                break;
            case State.GoAway:
                DoGoAway();
                break;
        }
    }
    
    private void DoFindTarget()
    {
        SetState(State.FindTarget, 0);

        ArrayList pickList = TileManager.singleton.Tiles();
        if (pickList.Count == 0)
            return;
        
        // A pick that fails a check leaves the state at FindTarget, so Update tries another random
        // tile next frame.
        Tile targetTile = (Tile)pickList[Randomize.Integer(0,pickList.Count)];
        if (targetTile == null)
            return;
        
        if (!ValidTile(targetTile))
            return;

        targetLocation = targetTile.gridLocation;
        DoMoveToTarget();
    }

    private void DoMoveToTarget()
    {
        SetState(State.MoveToTarget, 0);
        //turn to target
        //fly over target
        Hashtable tween = new Hashtable();
        tween.Add("looktarget", targetLocation.ToVector3());
        tween.Add("time", 0.1f);
        tween.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.LookTo(gameObject, tween);

        tween = new Hashtable();
        // Flight time grows with distance: 20 units at speed 5 gives 4, and the tween runs for
        // twice that, 8 seconds.
        float duration = Vector3.Distance(transform.position, targetLocation.ToVector3()) / speed;
        tween.Add("position", targetLocation.ToVector3());
        tween.Add("time", duration * 2);
        tween.Add("easetype", iTween.EaseType.easeInOutCubic);
        // iTween invokes DoCheckTarget by name when the move ends; the next step waits on this
        // call.
        tween.Add("oncomplete", "DoCheckTarget");
        tween.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, tween);
        state = State.MoveingToTarget;
    }
    
    public void DoCheckTarget()
    {
        SetState(State.CheckTarget, 0);
        
        // The tile is checked again since it may have changed during the flight.
        if (!LocationValid(targetLocation))
        {
            DoFindTarget();
            return;
        }
        
        DoDropLoot();
    }
    
    private void DoDropLoot()
    {
        SetState(State.DropLoot, 0);
        Tile targetTile = TileManager.singleton.TileAtLocation(targetLocation);
        
        if (!ValidTile(targetTile))
        {
            DoFindTarget();
            return;
        }
        
        if (subSpawner != null)
        {
            // SpawnObject returns null when the sub-spawner has no prefab; nothing is dropped then.
            GameObject lootObj = subSpawner.SpawnObject();
            if (lootObj != null)
            {
                lootObj.transform.parent = targetTile.transform;
                lootObj.transform.position = targetTile.transform.position;
                lootObj.SendMessage("SetCurrentTile", targetTile, SendMessageOptions.DontRequireReceiver);
                lootObj.SendMessage("SetOnTile", targetTile, SendMessageOptions.DontRequireReceiver);
            }
        }
        
        DoGoAway();
    }
    
    private void DoGoAway()
    {
        SetState(State.GoAway, 0);
        //turn to target
        //fly south
        Hashtable tween = new Hashtable();
        tween.Add("looktarget", Vector3.back * 10);
        tween.Add("time", 0.8f);
        tween.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.LookTo(gameObject, tween);

        tween = new Hashtable();
        float duration = Vector3.Distance(transform.position, Vector3.back * 10) / speed;
        tween.Add("position", Vector3.back * 10);
        tween.Add("time", duration);
        tween.Add("easetype", iTween.EaseType.easeInCubic);
        // The Destroy message reaches every component on this object that has a method of that
        // name.
        tween.Add("oncomplete", "Destroy");
        tween.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, tween);
        state = State.GoingAway;
    }
    
    public void Destroy()
    {
        
    }
    
    private void SetState(State newState, float delayTime)
    {
        // Re-entering the current state does not restart stateDelay.
        if (state == newState)
            return;
        
        state = newState;
        stateDelay.Begin(delayTime);
    }
    
}
