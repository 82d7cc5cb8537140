/*
 * Posts the locally stored progress, user ID and test number to a server, shows the outcome on
 * screen and decides which buttons appear. Logout runs once from Start and again whenever
 * LogoutNow is called, and each run reads PlayerPrefs afresh. The coroutine writes its message
 * into Notice, and Update copies Notice into the ReturnedText label every frame. A reply
 * containing "Success" deletes the stored login and progress keys and shows the continue and quit
 * buttons. A failed request or an "Error" reply shows the logout button again.
 */
using System.Collections; 
using UnityEngine;
using System.Text;
using UnityEngine.UI;

[System.Serializable]
public class LogoutSystem : MonoBehaviour
{
	public string ProgressURL = "http://localhost/evleria/unity_specific/update_progress.php"; //The location of the php file
	public int ThisTest = 1; //the evleria test that we are updating
	/// <summary>
	/// Logout writes this message and Update copies it to the ReturnedText label each frame.
	/// </summary>
	public string Notice = ""; //a string to affix to whatever message we want to print on the screen
	public string DownloadError = ""; //Raw string of any reported issue.
	
	/// <summary>
	/// This script only ever activates these buttons: the logout button after a failure, and the
	/// continue and quit buttons after a success.
	/// </summary>
	public GameObject LogoutButton;
	public GameObject ReturnedText;
	public GameObject ContinueButton;
	public GameObject QuitButton;


	//I know these are pointless but it makes it clear where the error is coming from
	void Start()
	{
		// Logout is attempted as soon as the scene starts, so reaching this scene posts progress
		// without any button press.
		StartCoroutine(Logout());
	}
	void Update()
	{
		//This is rather annoying but the first time we load this scene we only disable the canvas, so there isn't a Text object on UnityEngine.GameObject.
		//There might be a way around this but since it only throws an error the first time it's probably not a deal killer
		((Text)ReturnedText.GetComponent(typeof(Text))).text = Notice;
	}
	
	//Copied from CardGame, set to update progress
	public IEnumerator Logout()
    {
		//Get the player's current progress and print it out ouselves so we can see what we are doing
		string CurrentProgress = PlayerPrefs.GetString("User Progress");
		Debug.Log(CurrentProgress);
		
		//Post this progress along with their test number (should be 1 for the card game), as well as the UserId
		string ID = PlayerPrefs.GetString("UserID");
		string formID = ID;
		int formTest = ThisTest;
		string formProgress = CurrentProgress;
		// Three fields are posted as UTF-8: Progress (the raw stored string), UserId and Test. A
		// missing PlayerPrefs key yields an empty string, and that empty string is sent.
		WWWForm form = new WWWForm();
		form.AddField("Progress", CurrentProgress, Encoding.UTF8);
		form.AddField("UserId", formID, Encoding.UTF8);
		form.AddField("Test", formTest.ToString(), Encoding.UTF8);
       
		//we need a place to store our download!
        WWW progressDownloadPage;

        //start the download process - 
        //You can check download.error here to see if it's null, and
        //you can do something based on the error message
        progressDownloadPage = new WWW(ProgressURL, form);

        // wait until the download is done
        yield return progressDownloadPage;
		
        if (progressDownloadPage.error != null)
        {
            //If there's an error set the error string so we can print it for the user
			DownloadError = progressDownloadPage.error;
			//cleanup download to make sure we didn't break anything
			progressDownloadPage.Dispose();
        	
			// Notice is reset here and the specific hints are appended to it. Both checks are
			// substring matches on the raw error, so an error matching neither keeps only the
			// generic line.
			Notice = "There was an error, please try again.\n\n";
			
			//enable Logout button so they can try again
			LogoutButton.SetActive(true);

			//we might want to see if we can figure out what the user's doing wrong and give appropriate feedback here
			if (DownloadError.Contains("404"))
			{
				Notice = Notice + "<color=red>Error: Server could not be found, please try again. If this problem persists please contact a member of EVLERIA staff.</color>";
			}
			if (DownloadError.Contains("Host not found"))
			{ 
				Notice = Notice + "<color=red>Error: It appears you are not connected to the internet, please try again.</color>";
			}
		}
        else
		{
			//Start loading the form
			string ProgressFormText;
			
			//Load it from the form
			ProgressFormText = progressDownloadPage.data;
			
			//print it for debugging
			print(ProgressFormText);
			
			//since we can't dispose of form results, we'll release them here.
			progressDownloadPage.Dispose();
			
			
			//Start doing stuff with values
			string ProgressResponse = ProgressFormText;
			
			//We want to check for an error first
			if (ProgressResponse.Contains("Error"))
			{
				Notice = "<color=red>There was a problem, please try again</color>";
				
				//enable Logout button so they can try again
				LogoutButton.SetActive(true);
			}
			
			// This check is independent of the "Error" check above. A reply containing both words
			// runs both blocks, and the success notice ends up shown. A reply with neither word
			// leaves Notice and the buttons unchanged.
			if (ProgressResponse.Contains("Success"))
			{
				//we don't want to do stuff based on something being empty, so just clear all the PlayerPrefs that we desire
				PlayerPrefs.DeleteKey("User Progress");
				// Save writes the deletions to disk immediately, so the next user starts with no
				// stored progress, ID or code.
				PlayerPrefs.DeleteKey("UserID");
				PlayerPrefs.DeleteKey("UserHash");
				PlayerPrefs.DeleteKey("User Code");
				PlayerPrefs.DeleteKey("BoltCount");
				
				PlayerPrefs.Save();
				
				//Enable the continue button for normal folks
				ContinueButton.SetActive(true);
				//and the quit button
				QuitButton.SetActive(true);
				//update the notice so the user knows what's up
				Notice = "You have been successfully logged out, you may now close the program";
			}	
		}
    }
	
	/// <summary>
	/// Each call starts a separate coroutine and sends a new request.
	/// </summary>
	public void LogoutNow()
	{
		StartCoroutine(Logout());
	}
}
