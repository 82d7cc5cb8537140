/*
 * Posts a form to URL once at start-up and keeps the reply text. It stores the text between the
 * first and second '=' of that reply in the static ServerVersion, for comparison with ThisVersion.
 * The object survives scene loads, and on a network error only ErrorMessage is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class ProgramVersionControl : MonoBehaviour
{
    public string URL = "https://www.versioncheck.example/VersionControl.php";

    [NonSerialized]
    public static float ThisVersion = 1.16f;

    [NonSerialized]
    public static float ServerVersion;

    public string formText = string.Empty;
    public string ErrorMessage = string.Empty;

    public virtual void Start()
    {
        StartCoroutine(VersionControlCheck());

        DontDestroyOnLoad(transform.gameObject);
    }

    public virtual void Update()
    {

    }

    public virtual IEnumerator VersionControlCheck()
    {
        WWWForm form = new WWWForm();
        // Adding a field makes the request carry form data, so it is sent as a POST.
        form.AddField("Dummy", string.Empty);

        WWW downloadPage = new WWW(URL, form);

        yield return downloadPage;

        if (downloadPage.error != null)
        {
            ErrorMessage = downloadPage.error;

            downloadPage.Dispose();
        }
        else
        {
            print("Test ok");

            formText = downloadPage.data;

            print(formText);

            downloadPage.Dispose();
        }

        if (formText != string.Empty)
        {
            // For example, a reply of "v=1.2" parses to 1.2 whatever the machine's culture. After an
            // error formText stays empty, so this step is skipped.
            ServerVersion = float.Parse(formText.Split(new char[] { "=" [0] })[1], CultureInfo.InvariantCulture);
        }        
    }
}
