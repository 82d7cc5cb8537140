/*
 * Draws the LineRenderer from this object to the first collider along the direction pointing away
 * from ForwardObject. On a miss the line is left as it was.
 */
using UnityEngine;

[System.Serializable]
public class Raycaster2 : MonoBehaviour
{
    public GameObject Tank;
    public GameObject ForwardObject;
    public Vector3 Direction = Vector3.up;
    RaycastHit hit;

    public virtual void Update()
    {
        Direction = transform.position - ForwardObject.transform.position;

        if (Physics.Raycast(transform.position, Direction, out hit))
        {
            ((LineRenderer)GetComponent(typeof(LineRenderer))).SetPosition(0, transform.position);
            ((LineRenderer)GetComponent(typeof(LineRenderer))).SetPosition(1, hit.point);
        }
    }
}
