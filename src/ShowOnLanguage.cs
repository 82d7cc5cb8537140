/*
 * Shows its objects only when the stored language preference equals ThisLanguage, and hides them
 * otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowOnLanguage : MonoBehaviour
{
    public string ThisLanguage = "ENG";
    public GameObject[] ObjectsToShow;
    int Obj;

    public virtual void Start()
    {
        // With no stored language, the objects keep their scene state. CheckLanguage is public, so
        // the same check can be run again.
        if (PlayerPrefs.GetString("Language") != string.Empty) CheckLanguage();
    }

    public virtual void Update()
    {
    }

    public virtual void ActivateObjects(bool Show)
    {
        for (Obj = 0; Obj < ObjectsToShow.Length; Obj++)
        {
            ObjectsToShow[Obj].SetActive(Show);
        }
    }

    public virtual void CheckLanguage()
    {
        print(PlayerPrefs.GetString("Language"));
        if (PlayerPrefs.GetString("Language") == ThisLanguage) ActivateObjects(true);
        else ActivateObjects(false);
    }
}
