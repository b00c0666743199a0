/*
 * Base for entity actions tagged with when they fire; Awake disables the component so it gets no
 * per-frame calls, and subclasses override DoAction.
 */
using UnityEngine;

class EntityActionBase : MonoBehaviour
{
    public enum ActionType { OnSpawn, OnMovement, OnState, OnKill, OnDestroy };
    public enum StateType { JumpStart, JumpEnd, WaitStart, WaitEnd, MoveStart, MoveEnd, AudioQueue };

    public ActionType actionType;
    public StateType stateType = StateType.WaitEnd;

    void Awake()
    {
        this.enabled = false;
    }

    public virtual void DoAction() { }
}
