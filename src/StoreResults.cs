/*
 * Sends one question's result to a server, then moves to the next scene whether or not the send
 * worked. StoreResultsNow starts StoreResult for ThisQuestion, which posts the user ID, user code,
 * test number, question type, question name and Result as a form. If the request fails or the
 * reply contains "Error", the result is also saved in PlayerPrefs under ThisQuestion. Every path
 * ends with LoadSceneOnClick.LoadNewScene(NextScene), so Result, ThisQuestion and NextScene must
 * be set before the call.
 */
using System; 
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class StoreResults : MonoBehaviour
{
	//Progress URL should initially be the same but I can move it later if needbe
	public string URL = "http://localhost/evleria/unity_specific/store_results.php"; //The location of the php file
	public int ThisTest = 1; //the evleria test that we are updating
	
	/// <summary>
	/// Sent as the Question field, and used as the PlayerPrefs key when the result is kept locally.
	/// </summary>
	public string ThisQuestion = ""; //what our question string is set to
	
	public int QuestionType = 1; //1 = Dragging, 2 = Television screen
	
	//which question the form is on - pair with a For loop in the event triggering script
	public int Result = 0;
	
	//What scene to load next
	public string NextScene = "";
	
	public string DownloadError = ""; //Raw string of any reported issue.
	
	/// <summary>
	/// Only written inside this class, never read or displayed here.
	/// </summary>
	public string Notice = ""; //a string to affix to whatever message we want to print on the screen
	
	/// <summary>
	/// Must be assigned, because every path through StoreResult ends by calling LoadNewScene on it.
	/// </summary>
	public LoadSceneOnClick LoadSceneOnClick;
    
	void Start()
    {	
    }
	void Update()
    {       
    }
	
	/// <summary>
	/// StoreResult can be started with another name, but its local backup key is always
	/// ThisQuestion, not the name passed in.
	/// </summary>
	public void StoreResultsNow()
    {
		StartCoroutine(StoreResult(ThisQuestion));
    }
	
	//Copied from CardGame
	public IEnumerator StoreResult(string QuestionName)
    {
        //Post this progress along with their test number (should be 1 for the card game), as well as the UserId
		//We need to do this every time because we can't assume they will be the same all the time
		//they may also be updated from their server state, so we shouldn't count them as stateful, since we have no need
		//to store it at all
		string formUserId = PlayerPrefs.GetString("UserID");
		// Only UserID and User Code come from PlayerPrefs, and a missing key is sent as an empty
		// string.
		int formTest = ThisTest;
		int formType = QuestionType;
		string formCode = PlayerPrefs.GetString("User Code");
		string formQuestion = QuestionName;
		int formResult = Result;
		
		WWWForm form = new WWWForm();
		form.AddField("UserId", formUserId, Encoding.UTF8);
		form.AddField("Test", formTest.ToString(), Encoding.UTF8);
		form.AddField("Type", formType.ToString(), Encoding.UTF8);
		form.AddField("Code", formCode, Encoding.UTF8);
		form.AddField("Question", formQuestion.ToString(), Encoding.UTF8);
		form.AddField("Result", formResult.ToString(), Encoding.UTF8);
	
		
		
		//we need a place to store our download!
        WWW DownloadPage;

        //start the download process - 
        //You can check download.error here to see if it's null, and
        //you can do something based on the error message
        DownloadPage = new WWW(URL, form);

        // wait until the download is done
        yield return DownloadPage;
		
        if (DownloadPage.error != null)
        {
            //If there's an error set the error string so we can print it for the user
			DownloadError = DownloadPage.error;
			//cleanup download to make sure we didn't break anything
			DownloadPage.Dispose();
        	
			// The generic line is kept, and a hint is appended when the raw error text contains
			// "404" or "Host not found".
			Notice = "There was an error, please try again.\n\n";
			
			//debug the error
			Debug.Log(DownloadError);
			
			//we might want to see if we can figure out what the user's doing wrong and give appropriate feedback here
			if (DownloadError.Contains("404"))
			{
				Notice = Notice + "<color=red>Error: Server could not be found, please try again. If this problem persists please contact a member of EVLERIA staff.</color>";
			}
			if (DownloadError.Contains("Host not found"))
			{ 
				Notice = Notice + "<color=red>Error: It appears you are not connected to the internet, please try again.</color>";
			}
			
			//since we can't submit values into the form, let's save it to the player prefs so we can do it later maybe.
			PlayerPrefs.SetString(ThisQuestion, string.Empty + Result);
			// The result was stored as text under the ThisQuestion key, so Result 3 becomes "3".
			// Save writes it to disk before the scene changes.
			PlayerPrefs.Save();
			
			//Go ahead and load the next scene, we might need to disable/or offset the timer depending on what we want to do
			//or we can just let it roll on because they take the same amount of time to do.
			LoadSceneOnClick.LoadNewScene(NextScene);
		}
        else
		{
			//Start loading the form
			string FormText;
			
			//Load it from the form
			FormText = DownloadPage.data;
			DownloadPage.Dispose();
			
			//print it for debugging
			Debug.Log(FormText);
			
			//We want to check for an error first
			if (FormText.Contains("Error"))
			{
				// Only a reply containing "Error" gets a local copy. Any other reply, including an
				// empty one, counts as stored and leaves nothing in PlayerPrefs.
				Notice = "<color=red>There was a problem, please try again</color>";
				
				//We'll still want to save the results in here, in case we're missing something, so we do the same as before and try to sync later
				PlayerPrefs.SetString(ThisQuestion, string.Empty + Result);
				PlayerPrefs.Save();
			}
			
			//Go ahead and load the next scene, we might need to disable/or offset the timer depending on what we want to do
			//or we can just let it roll on because they take the same amount of time to do.
			LoadSceneOnClick.LoadNewScene(NextScene);	
		}
    }
}
