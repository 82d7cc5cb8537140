/// <summary>
/// Keeps the GameObject that carries this component alive across scene loads by registering it in
/// Awake, before any later scene change.
/// </summary>
[System.Serializable]
public class DontDestroyOnLoad : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject ObjectToControl;
    
    public DontDestroyOnLoad() {
    }
    
    public virtual void Awake() {
        UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
    }
    
    public virtual void OnLevelWasLoaded(int level) {
    }
    
    public virtual void Main() {
    }
}
