/*
 * Survives scene loads and holds static flags recording whether the license and version warnings
 * were shown.
 */
using UnityEngine;

[System.Serializable]
public class Popups : MonoBehaviour
{
    [System.NonSerialized]
    public static bool LicenseWarningShown;

    [System.NonSerialized]
    public static bool VersionWarningShown;

    public virtual void Start()
    {
        DontDestroyOnLoad(transform.gameObject);
    }   
}
