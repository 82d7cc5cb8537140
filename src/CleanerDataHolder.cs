using UnityEngine;

/// <summary>
/// Carried by each washer prefab; UserInterface.AddNewWasher stores the washer's height on it.
/// </summary>
[System.Serializable]
public class CleanerDataHolder : MonoBehaviour {

	public float CleanerHeight;
}
