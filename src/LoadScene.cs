using UnityEngine;

[System.Serializable]
public class LoadScene : MonoBehaviour {
	
	public string LevelToLoad = string.Empty; //Scene to Load
	
	private AsyncOperation async;
	
	public GameObject ProgressText; //Object to Adjust Scale of for progress bar
	
	public string LevelName = string.Empty;
	
	public GameObject LevelNameObject; //Name of level

	public virtual void Start () {
		async = Application.LoadLevelAsync(LevelToLoad); 
	}
	
	public virtual void Update () {
		
		//Iterate name to level to show what is specifccaly loading
		(LevelNameObject.GetComponent(typeof(TextMesh)) as TextMesh).text = LevelName;
		
		//Adjust progress bar UI length 
		var progress = async.progress;
		var scale = ProgressText.transform.localScale;
		scale.x = progress;
		ProgressText.transform.localScale = scale;
		
		//Once Loaded the level
		if (async.isDone == true) {
			Application.LoadLevel(LevelToLoad);
		}
	
	}
}
