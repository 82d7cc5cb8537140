/// <summary>
/// Sweeps a spray fan between the FanStart and FanEnd poses on each physics step, casting a ray at
/// about a hundred points along the way. Every hit moves Marker and Spray to the hit point, appends
/// a segment to this object's LineRenderer and adds a WaterTrail section. The trail breaks whenever
/// the surface hit is not on layer 8. At the end of the step, the sweep position, the line's vertex
/// count and the trail break are reset, so each step draws afresh.
/// </summary>
[System.Serializable]
public class FanRaycaster : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform FanStart;
    
    public UnityEngine.Transform FanEnd;
    
    public UnityScript.Lang.Array ObjectsForDeletion;
    
    public UnityEngine.GameObject Tank;
    
    public UnityEngine.GameObject Marker;
    
    public WaterTrail Trail;
    
    public UnityEngine.GameObject ForwardObject;
    
    public UnityEngine.Vector3 Direction;
    
    public float MaxDistance;
    
    private UnityEngine.Vector3 HitPoint;
    
    public UnityEngine.GameObject Spray;

    private UnityEngine.RaycastHit hit;
    
    private float lerp;
    
    private float counter;
    
    private int HitCount;
    
    private int VertexCount;
    
    public UserInterface UserInterface;
    
    private int CurrentRestarted;

    public UnityEngine.LayerMask LyrMask;
    
    public FanRaycaster() {
        this.ObjectsForDeletion = new UnityScript.Lang.Array();
        this.Direction = UnityEngine.Vector3.up;
        this.MaxDistance = 10.0f;
        this.HitPoint = UnityEngine.Vector3.zero;
        this.counter = 0.05f;
    }
    
    public virtual void Awake() {
    }
    
    public virtual void FixedUpdate() {
        // Clears the hit count once UserInterface reports a restart count above
        // CurrentRestarted.
        if (this.UserInterface.HasRestarted > this.CurrentRestarted) {
            this.HitCount = 0;
        }
        this.counter = 0.01f;
        int iterations = 0;
        while (true) {
            // lerp starts at 0 and gains 0.01 per pass, so the loop ends once it passes 1, after
            // about 100 samples; the cap of 1000 iterations bounds the loop in any case.
            this.lerp += this.counter;
            if (this.lerp > 1) {
                this.counter = -0.01f;
                break;
            }
            if (this.lerp < 0) {
                this.counter = 0.01f;
                break;
            }
            ++iterations;
            if (iterations > 1000) {
                break;
            }
            this.transform.position = UnityEngine.Vector3.Lerp(this.FanStart.position, this.FanEnd.position, this.lerp);
            this.transform.rotation = UnityEngine.Quaternion.Lerp(this.FanStart.rotation, this.FanEnd.rotation, this.lerp);
            // Aims along the line from ForwardObject through this object, pointing away from
            // ForwardObject.
            this.Direction = this.transform.position - this.ForwardObject.transform.position;
            if (UnityEngine.Physics.Raycast(this.transform.position, this.Direction, out this.hit, float.PositiveInfinity, this.LyrMask.value)) {
                // Each hit adds two vertices, so the line holds one fan-to-hit pair per hit, drawn
                // as a single connected strip.
                this.VertexCount += 2;
                this.HitPoint = hit.point;
                // Hits farther than MaxDistance*10 (100 with the default of 10) are replaced by the
                // point that far along Direction.
                if (!(UnityEngine.Vector3.Distance(this.transform.position, hit.point) <= this.MaxDistance * 10)) {
                    this.HitPoint = this.transform.position + this.Direction.normalized * (this.MaxDistance * 10);
                }
                this.HitCount++;
                this.Marker.transform.position = this.HitPoint;
                ((UnityEngine.LineRenderer)this.GetComponent(typeof(UnityEngine.LineRenderer))).SetVertexCount(VertexCount);
                ((UnityEngine.LineRenderer)this.GetComponent(typeof(UnityEngine.LineRenderer))).SetPosition(VertexCount - 2, this.transform.position);
                ((UnityEngine.LineRenderer)this.GetComponent(typeof(UnityEngine.LineRenderer))).SetPosition((VertexCount - 1), HitPoint);
                // Only layer-8 hits keep the trail continuous; any other surface marks a break
                // before the section is added.
                if (hit.transform.gameObject.layer != 8) {
                    this.Trail.BreakTrail = true;
                } else {
                    this.Trail.BreakTrail = false;
                }
                this.Spray.transform.position = HitPoint;
                this.Trail.AddSection();
            }
        }
        // Leaves the trail marked as broken between steps.
        this.Trail.BreakTrail = true;
        // Resetting lerp and VertexCount starts the next sweep at FanStart with an empty line.
        this.lerp = 0;
        this.counter = 0.025f;
        this.VertexCount = 0;
    }
    
    public virtual void Main() {
    }
}
