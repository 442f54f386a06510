/*
 * When a body whose GameObject carries an ObjectActor hits this object, its CrashGround is called.
 */
using UnityEngine;

public class GroundActor : MonoBehaviour
{
    private void OnCollisionEnter(Collision coll)
    {
        if (coll == null) return;
        ObjectActor objActor = coll.gameObject.GetComponent<ObjectActor>();
        if (objActor == null) return;
        objActor.CrashGround();
    }
}
