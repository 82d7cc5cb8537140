/// <summary>
/// On every physics step, copies its BreakTrail flag to the linked WaterTrail and sets the trail's
/// Pressure to 1.
/// </summary>
[System.Serializable]
public class FanHitController : UnityEngine.MonoBehaviour {
    public bool BreakTrail;
    
    public WaterTrail Trail;
    
    public FanHitController() {
    }
    
    public virtual void Start() {
    }
    
    public virtual void FixedUpdate() {
        this.Trail.BreakTrail = this.BreakTrail;
        this.Trail.Pressure = 1.0f;
    }
    
    public virtual void Main() {
    }
}
