/*
 * Drives a UFO that abducts one entity of the sub-spawner and drops it on another tile. It
 * descends onto a random entity, follows it, lowers a light beam, hides the entity, and raises the
 * beam. It then flies by iTween to a random valid tile, lowers the beam, restores the entity
 * there, raises the beam and rises away. Update calls the method for most states every frame;
 * SetState restarts stateDelay only when the state changes, so repeated calls continue one timed
 * phase, and the method moves on once the delay is done. If the target disappears before it is
 * stolen, the UFO aborts to raising the beam or leaving.
 */
using UnityEngine;
using System.Collections;

class EntityMovementUFO : MovementBase 
{
    public GameObject targetObject;
    public GameObject lightBeam;
    private GridLocation targetLocation;
    private Vector3 lightBeamScale = Vector3.zero;
    public State state;
    private Delay stateDelay = new Delay();

    public enum State
    {
        Spawned,
        FindTarget,
        DropOnTarget,
        FollowTarget,
        DropBeam,
        StealTarget,
        RaisBeam,
        FindLocation,
        MoveToLocation,
        AtLocation,
        DropBeam2,
        DropTarget,
        RaiseBeam2,
        GoAway
    }

    void Start()
    {
        transform.position = Vector3.up * 40;
        // The beam's authored scale is saved and then zeroed, so the beam phases can scale it from
        // nothing up to that size and back.
        lightBeamScale = lightBeam.transform.localScale;
        lightBeam.transform.localScale = Vector3.zero;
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
            case State.DropOnTarget:
                DoDropOnTarget();
                break;
            case State.FollowTarget:
                DoFollowTarget();
                break;
            case State.DropBeam:
                DoDropBeam();
                break;
            case State.StealTarget:
                DoStealTarget();
                break;
            case State.RaisBeam:
                DoRaisBeam();
                break;
            case State.FindLocation:
                DoFindLocation();
                break;
            case State.DropBeam2:
                DoDropBeam2();
                break;
            case State.DropTarget:
                DoDropTarget();
                break;
            case State.RaiseBeam2:
                DoRaiseBeam2();
                break;
            case State.GoAway:
                DoGoAway();
                break;
        }
    }
    
    private void DoFindTarget()
    {
        lightBeam.SetActiveRecursively(false);

        SetState(State.FindTarget, 0);

        if (subSpawner == null)
            return;
        if (subSpawner.entities.Count == 0)
            return;
        
        // The entry is cast to GameObject; a null pick keeps the state at FindTarget for another
        // try next frame.
        targetObject = (GameObject)subSpawner.entities[Randomize.Integer(0, subSpawner.entities.Count)];
        if (targetObject != null)
            DoDropOnTarget();
    }

    private void DoDropOnTarget()
    {
        SetState(State.DropOnTarget, 1);
        
        if (NoTargetGointAway())
            return;
        
        // Keeps above the moving target while the height is iDelta() of the one-unit phase times
        // 40, the height Start used.
        Vector3 newPosition = new Vector3(targetObject.transform.position.x, stateDelay.iDelta() * 40, targetObject.transform.position.z);
        transform.position = newPosition;

        if (stateDelay.IsDone())
            DoFollowTarget();
    }

    private void DoFollowTarget()
    {
        SetState(State.FollowTarget, 1);
        
        if (NoTargetGointAway())
            return;
        
        Vector3 newPosition = new Vector3(targetObject.transform.position.x, 0, targetObject.transform.position.z);
        transform.position = newPosition;

        if (stateDelay.IsDone())
            DoDropBeam();
    }
    
    private void DoDropBeam()
    {
        SetState(State.DropBeam, 1);

        if (NoTargetRaisingBeam())
            return;
        
        lightBeam.SetActiveRecursively(true);
        // Lowering phases scale the beam by Delta() and raising phases by iDelta(), against the
        // size saved in Start.
        lightBeam.transform.localScale = lightBeamScale * stateDelay.Delta();

        Vector3 newPosition = new Vector3(targetObject.transform.position.x, 0, targetObject.transform.position.z);
        transform.position = newPosition;

        if (stateDelay.IsDone())
            DoStealTarget();
    }

    private void DoStealTarget()
    {
        SetState(State.StealTarget, 0);

        if (NoTargetRaisingBeam())
            return;
        
        // Detaching from the tile stops the target from following the tile's transform while
        // hidden.
        targetObject.transform.parent = null;
        // SetCurrentTile null clears its tile until it is dropped; it goes first, since messages
        // do not reach an inactive object. Then it is hidden and moved up out of play.
        targetObject.SendMessage("SetCurrentTile", null, SendMessageOptions.DontRequireReceiver);
        targetObject.SetActiveRecursively(false);
        targetObject.transform.position = Vector3.up * 40;
        DoRaisBeam();
    }
    
    private void DoRaisBeam()
    {
        SetState(State.RaisBeam, 1);
        lightBeam.transform.localScale = lightBeamScale * stateDelay.iDelta();
        if (stateDelay.IsDone())
            DoFindLocation();
    }
    
    private void DoFindLocation()
    {
        lightBeam.SetActiveRecursively(false);
        SetState(State.FindLocation, 0);

        ArrayList pickList = TileManager.singleton.Tiles();
        if (pickList.Count == 0)
            return;
        
        Tile targetTile = (Tile)pickList[Randomize.Integer(0,pickList.Count)];
        // A failed pick leaves the state at FindLocation, so the next frame tries another tile.
        if (!ValidTile(targetTile))
            return;

        if (targetTile == null)
            return;
        targetLocation = targetTile.gridLocation;
        if (targetLocation == null)
            return;

        Hashtable tween = new Hashtable();
        // Travel time is distance divided by 24: a 48-unit trip takes 2 seconds.
        float duration = Vector3.Distance(transform.position, targetLocation.ToVector3()) / 8 / 3;
        tween.Add("position", targetLocation.ToVector3());
        tween.Add("time", duration);
        tween.Add("oncompletetarget", gameObject);
        // Update has no case for MoveToLocation, so the UFO waits until iTween calls
        // DoMoveToLocation by message, which also reaches private methods.
        tween.Add("oncomplete", "DoMoveToLocation");
        tween.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.MoveTo(gameObject, tween);
        state = State.MoveToLocation;
    }

    private void DoMoveToLocation()
    {
        DoDropBeam2();
    }
    
    private void DoDropBeam2()
    {
        SetState(State.DropBeam2, 1);

        lightBeam.SetActiveRecursively(true);
        Tile targetTile = TileManager.singleton.TileAtLocation(targetLocation);
        // These steps do not use NoTargetRaisingBeam, since the stolen target is inactive and
        // would fail it; an invalid tile instead raises the beam and, through DoRaisBeam, picks a
        // new location.
        if (!ValidTile(targetTile))
        {
            DoRaisBeam();
            return;
        }

        lightBeam.transform.localScale = lightBeamScale * stateDelay.Delta();
        
        if (stateDelay.IsDone())
            DoDropTarget();
    }

    private void DoDropTarget()
    {
        SetState(State.DropTarget, 0);

        Tile targetTile = TileManager.singleton.TileAtLocation(targetLocation);
        if (!ValidTile(targetTile))
        {
            DoRaisBeam();
            return;
        }
        
        targetObject.transform.position = targetTile.transform.position;
        targetObject.transform.parent = targetTile.transform;
        targetObject.SetActiveRecursively(true);
		targetObject.SendMessage("SetCurrentTile", targetTile, SendMessageOptions.DontRequireReceiver);
        targetObject.SendMessage("SetOnTile", targetTile, SendMessageOptions.DontRequireReceiver);
        // Start is sent by message because Unity runs a component's Start only once on its own;
        // this re-runs the target's setup now that it is active again.
        targetObject.SendMessage("Start", null, SendMessageOptions.DontRequireReceiver);
        
        DoRaiseBeam2();
    }
    
    private void DoRaiseBeam2()
    {
        SetState(State.RaiseBeam2, 1);
        lightBeam.transform.localScale = lightBeamScale * stateDelay.iDelta();
        if (stateDelay.IsDone())
            DoGoAway();
    }

    private void DoGoAway()
    {
        lightBeam.SetActiveRecursively(false);
        // The rise lasts a two-unit delay with the height at Delta() times 40, and then a Destroy
        // message goes to this object's components.
        SetState(State.GoAway, 2);
        
        Vector3 newPosition = new Vector3(transform.position.x, stateDelay.Delta() * 40, transform.position.z);
        transform.position = newPosition;

        if (stateDelay.IsDone())
            gameObject.SendMessage("Destroy", null, SendMessageOptions.DontRequireReceiver);
    }

    private void SetState(State newState, float delayTime)
    {
        if (state == newState)
            return;
        
        state = newState;
        stateDelay.Begin(delayTime);
    }
    
    /// <summary>
    /// Returns true after switching to GoAway when the target no longer exists, which includes a
    /// destroyed object.
    /// </summary>
    private bool NoTargetGointAway()
    {
        if (targetObject != null)
            return false;
        
        DoGoAway();
        return true;
    }
    
    private bool NoTargetRaisingBeam()
    {
        // An inactive target counts as lost as well; the reference is dropped and the beam raised,
        // after which the UFO leaves.
        if (targetObject != null && targetObject.active)
            return false;

        targetObject = null;
        DoRaiseBeam2();
        return true;
    }
    
}
