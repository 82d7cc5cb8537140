using UnityEngine;

/// <summary>
/// Loads the named scene when asked; StoreResults hands it NextScene once a result is sent or kept.
/// </summary>
[System.Serializable]
public class LoadSceneOnClick : MonoBehaviour {

	public virtual void LoadNewScene (string SceneName) {
		Application.LoadLevel(SceneName);
	}
}
