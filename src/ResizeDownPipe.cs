/*
 * Each frame, casts a ray from Origin along this object's local Direction. On a hit it moves
 * Connect, and RotateGizmo if set, to the hit point and stretches the local z scale to the hit
 * distance. On a miss nothing changes.
 */
using UnityEngine;

[System.Serializable]
public class ResizeDownPipe : MonoBehaviour
{
    public UserInterface UserInterface;
    public Vector3 Direction = Vector3.up;
    public float OrginalDistance = 10f;
    RaycastHit hit;
    public float distance;
    public Vector3 hitPosition = Vector3.up;

    public Transform Origin;
    public GameObject Connect;
    public GameObject RotateGizmo;
    public GameObject HitObject;

    public virtual void Update()
    {
        // Only colliders on layer 8 are considered.
        int layerMask = 1 << 8;
        Vector3 fwd = transform.TransformDirection(Direction);

        if (Physics.Raycast(Origin.position, fwd, out hit,100000, layerMask))
        {
            hitPosition = hit.point;
            HitObject = hit.collider.gameObject;
            distance = hit.distance;

            Connect.transform.position = hitPosition;

            if (RotateGizmo != null)
            {
                RotateGizmo.transform.position = hitPosition;
            }

            // For example, a hit 25 away with OrginalDistance 10 gives a z scale of 2.5.
            float s = distance / OrginalDistance;

            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, s);
        }

    }
}
