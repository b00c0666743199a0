/*
 * Spins the object about its own up axis by speed degrees each physics step.
 */
using UnityEngine;

class EntityMovementRotateInSpot : MovementBase
{
    
    void Start()
    {

    }

    void FixedUpdate()
    {
        Vector3 motion = Vector3.up * speed;
        transform.Rotate(motion, Space.Self);
    }

}
