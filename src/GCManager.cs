/*
 * Signs in to a game service at Start, then shows achievements and leaderboards, posts scores and
 * unlocks achievements. When GamePrefManager.isAmazonBuild is set it uses the AGS clients, which
 * it initialises only if they are not yet ready; otherwise it activates Google Play Games and
 * authenticates through Social. A show request made while signed out sets a pending flag and
 * starts sign-in, and the authentication callback then replays one pending request. Posting scores
 * and unlocking achievements while signed out are simply dropped.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GCManager : SingeltonBase<GCManager>
{

    /// <summary>
    /// True from the Authenticate call until its callback runs; it blocks overlapping sign-in
    /// attempts.
    /// </summary>
    private bool   mAuthenticating = false; 

    /// <summary>
    /// Pending-request flags set by the show methods while signed out; the sign-in callback clears
    /// whichever one it handles.
    /// </summary>
    private bool isShowLeaderboards;
    private bool isShowAchivements;
    private bool isShowLeaderboard;
    private bool isPostScore;
    private bool isUnlockAchivement;
    /// <summary>
    /// Holds the leaderboard ID for a pending ShowLeaderboard call.
    /// </summary>
    private string keyVal;

    void Start()
    {
        GCLogin();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

	private void GCLogin(){

		if(GamePrefManager.isAmazonBuild){

			bool isServiceReady = AGSClient.IsServiceReady ();
			if(!isServiceReady){
				// The handlers are attached before Init, so ready and not-ready events raised
				// during Init reach them.
				AGSClient.ServiceReadyEvent += serviceReadyHandler;
				AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;
				AGSClient.Init (true, true, false);
				
			}

		}else{
			GoogleAuthenticate();
		}


	}

    public void GoogleAuthenticate()
    {


        // Returns early when already signed in or while a sign-in is in progress, so each pending
        // flag is handled by a single callback.
        if (Authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        // Enable this line to see more logs from game services during debugging.
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;

        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.Activate();

        GooglePlayGames.PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI("YOUR_LEADERBOARD_ID");


        mAuthenticating = true;
        Social.localUser.Authenticate((bool success) =>
        {
            // Cleared first, even on failure, so that a later call can try again.
            mAuthenticating = false;
            Debug.Log("++++ S:" + success);
            if (success)
            {
                // Only one pending request is replayed, in this order. If both achievements and
                // leaderboards were requested, only achievements opens, and isShowLeaderboards
                // stays set until the next successful sign-in.
                if (isShowAchivements){
                    isShowAchivements = false;
					ShowAchivements();

                }else if (isShowLeaderboards)
                {
                    isShowLeaderboards = false;
                   	ShowLeaderboards();
                }else if(isShowLeaderboard){
                    isShowLeaderboard = false;
                    ShowLeaderboard(keyVal);
                }else if(isUnlockAchivement){
                    isUnlockAchivement = false;
                }else if(isPostScore){
                	isPostScore = false;
            	}

            }
        });

    }






    public void ShowAchivements()
    {
		// On that build, a request made while the AGS service is not ready is dropped with no
		// retry.
		if (GamePrefManager.isAmazonBuild) {
			if (AGSClient.IsServiceReady ()) {
				AGSAchievementsClient.ShowAchievementsOverlay ();
			}

		} else {

	        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
	        {
	            Social.ShowAchievementsUI();
	        }
	        else
	        { 
	            isShowAchivements = true;
	            GCLogin();
	        }
		}
    }

    public void ShowLeaderboards()
    {
		if (GamePrefManager.isAmazonBuild) {

			if (AGSClient.IsServiceReady ()) {
				AGSLeaderboardsClient.ShowLeaderboardsOverlay ();
			}
		} else {
	        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
	        {
	            Social.ShowLeaderboardUI();
	        }
	        else
	        { 
	            isShowLeaderboards = true;
	            GCLogin();
	        }
		}
    }


    public void ShowLeaderboard(string leaderboard)
    {
        // While signed out, the requested ID is kept in keyVal so the sign-in callback can open
        // the same leaderboard.
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
        }
        else
        { 
            isShowLeaderboard = true;
            keyVal = leaderboard;
            GCLogin();
        }
    }

    public void PostToLeaderboard()
    {
        // The score is read from RotatioConstants.currentScore at call time rather than passed in.
        int gameScore = RotatioConstants.currentScore;
		if (GamePrefManager.isAmazonBuild) {
			if (AGSClient.IsServiceReady ()) {
				// Removed before they are added, so repeated submits keep one handler each.
				AGSLeaderboardsClient.SubmitScoreSucceededEvent -= submitScoreSucceeded;
				AGSLeaderboardsClient.SubmitScoreFailedEvent -= submitScoreFailed;
				AGSLeaderboardsClient.SubmitScoreSucceededEvent += submitScoreSucceeded;
				AGSLeaderboardsClient.SubmitScoreFailedEvent += submitScoreFailed;
				// Results arrive through the submit handlers attached just above.
				AGSLeaderboardsClient.SubmitScore ("YOUR_LEADERBOARD_ID", gameScore, 0);


			}
		} else {
	        // Without a session the score is discarded, and no sign-in is started here.
	        if (Authenticated)
	        {
	            Social.ReportScore(gameScore, "YOUR_LEADERBOARD_ID", (bool success) =>
	            {
	                // handle success or failure
	            });
	        }
		}
    }

    public void SignOut()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }


    /// <summary>
    /// Asks Play Games for its live state on every read rather than caching it.
    /// </summary>
    public bool Authenticated
    {
        // Check if signed in with Google Play Games
        get { return GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated(); } 
    }

    public void UnlockAchievement(string achId)
    {
		if (GamePrefManager.isAmazonBuild) {
			if (AGSClient.IsServiceReady ()) {

				AGSAchievementsClient.UpdateAchievementFailedEvent -= updateAchievementFailed;
				AGSAchievementsClient.UpdateAchievementSucceededEvent -= updateAchievementSucceeded;
				AGSAchievementsClient.UpdateAchievementFailedEvent += updateAchievementFailed;
				AGSAchievementsClient.UpdateAchievementSucceededEvent += updateAchievementSucceeded;

				// A progress value of 100 reports the achievement as fully complete, on both
				// paths.
				AGSAchievementsClient.UpdateAchievementProgress (achId,100.0f,0);

			}
		} else {
	        if (Authenticated)
	        {
	            Social.ReportProgress(achId, 100f, (bool success) =>
	            {
	                if (success)
	                {
	                    Debug.Log("GamePlay:: achId:" + achId + " :: success");
	                }
	                else
	                {
	                    Debug.Log("GamePlay:: achId:" + achId + " :: fail");
	                }
	            });
	        }
		}
    }


    public void FlushAchievements()
    {
        Debug.Log("GamePlay:: Authenticated:" + Authenticated);
        // Only writes log lines; nothing is sent to the service.
        if (Authenticated)
        {
            Debug.Log("GamePlay:: Authenticated: true");
        }
    }

	private void serviceNotReadyHandler(string error){

	}

	private void serviceReadyHandler(){
	}

	//delegate handlers for the AGSAchievementsClient//

	private void updateAchievementSucceeded(string achievementId){

	}

	private void updateAchievementFailed(string achievementId, string error){

	}

	public void OnGPGUnlockAchievementResult(string result){
	}

	private void submitScoreSucceeded(string leaderboardId){

	}
	
	private void submitScoreFailed(string leaderboardId, string error){

	}

}
