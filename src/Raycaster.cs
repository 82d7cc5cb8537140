/*
 * Casts a ray every physics step from this object toward ForwardObject. When the ray hits the tank
 * chosen by the confirmed shape, or a listed fitting, it moves the marker and water particles just
 * in front of the hit. It also passes a distance-based pressure to the trail. On each hit, the
 * trail stays unbroken only for a tank hit within PressureMax. The LineRenderer draws the ray and
 * collapses to a point once the run is finished.
 */
using UnityEngine;

[System.Serializable]
public class Raycaster : MonoBehaviour
{
    public UserInterface UserInterface;
    public GameObject TankCurved;
    public GameObject TankPointed;
    public GameObject TankSquare;
    GameObject Tank;
    public GameObject Marker;
    public GameObject Trail;
    public GameObject WaterParticles;
    public GameObject ForwardObject;
    public Vector3 Direction = Vector3.up;
    public float MaxDistance = 10;
    RaycastHit hit;

    public Vector3 HitPoint = Vector3.zero;
    public GameObject LastHit;
    public Vector3 LastHitPoint = Vector3.zero;

    public GameObject DownPipe;
    public GameObject DownPipe2;
    public GameObject Agitator;
    public GameObject Baffle;

    private float pressureControl;
    public ProductSettings ProductSettings;
    public float PressureMax = 100;

    public virtual void Awake()
    {
        // For example, a MaxThrowDiameter of 8 gives a PressureMax of 40.
        PressureMax = (ProductSettings.MaxThrowDiameter/2)*10;
    }

    public virtual void FixedUpdate()
    {
        if (UserInterface.Finished)
        {
            ((LineRenderer)GetComponent(typeof(LineRenderer))).SetPosition(0, transform.position);
            ((LineRenderer)GetComponent(typeof(LineRenderer))).SetPosition(1, transform.position);
        }
        else
        {
            // An unrecognised shape string leaves Tank at its previous value, which is null at
            // first.
            if (UserInterface.TankShapeConfirmed == "Curved")
            {
                Tank = TankCurved;
            }

            if (UserInterface.TankShapeConfirmed == "Pointed")
            {
                Tank = TankPointed;
            }

            if (UserInterface.TankShapeConfirmed == "Square")
            {
                Tank = TankSquare;
            }

            Direction = ForwardObject.transform.position - transform.position;

            // The ray has no length limit. On a miss nothing is updated and the line keeps its
            // last ends.
            if (Physics.Raycast(transform.position, Direction, out hit))
            {
                HitPoint = hit.point;

                // For example, a hit 20 away with PressureMax 40 gives 0.5, which is sent to
                // WaterTrail as 5.
                pressureControl = hit.distance/ PressureMax;

                // Both branches place the marker and particles in the same way. A hit on any other
                // object leaves them where they were.
                if (hit.collider.gameObject != LastHit)
                {
                    if (hit.collider.gameObject == Tank || hit.collider.gameObject == DownPipe || hit.collider.gameObject == DownPipe2 || hit.collider.gameObject == Agitator || hit.collider.gameObject == Baffle)
                    {
                        LastHit = null;

                        // Stepping 0.1 back keeps the marker off the surface. Looking at a point 1
                        // unit back turns it toward the sprayer.
                        Marker.transform.position = HitPoint - Direction.normalized * 0.1f;

                        Marker.transform.LookAt(HitPoint - Direction.normalized * 1);

                        ((WaterTrail)Trail.GetComponent(typeof(WaterTrail))).Pressure = pressureControl * 10;

                        WaterParticles.transform.position = HitPoint - Direction.normalized * 1;
                    }
                }
                else
                {
                    if (hit.collider.gameObject == Tank || hit.collider.gameObject == DownPipe || hit.collider.gameObject == DownPipe2 || hit.collider.gameObject == Agitator || hit.collider.gameObject == Baffle)
                    {
                        Marker.transform.position = HitPoint - Direction.normalized * 0.1f;
                        Marker.transform.LookAt(HitPoint - Direction.normalized * 1);

                        ((WaterTrail)Trail.GetComponent(typeof(WaterTrail))).Pressure = pressureControl * 10;

                        WaterParticles.transform.position = HitPoint - Direction.normalized * 1;
                    }
                }

                float distanceToHit = hit.distance;

                if (hit.collider.gameObject == Tank && distanceToHit <= PressureMax)
                {
                    ((WaterTrail)Trail.GetComponent(typeof(WaterTrail))).BreakTrail = false;
                }
                else
                {
                    ((WaterTrail)Trail.GetComponent(typeof(WaterTrail))).BreakTrail = true;                    
                }
                
                ((LineRenderer)GetComponent(typeof(LineRenderer))).SetPosition(0, transform.position);
                ((LineRenderer)GetComponent(typeof(LineRenderer))).SetPosition(1, HitPoint);
                
                LastHitPoint = hit.point;
                // Stored after use, so the check above compares against the previous step's hit.
                LastHit = hit.collider.gameObject;
            }            
        }        
    }
}
