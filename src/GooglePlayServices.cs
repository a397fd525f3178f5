/*
 * Keeps one persistent object that activates the Play Games platform and signs the user in on the
 * first Awake, while later copies destroy themselves. UpdateAndShowScoreBoard does nothing unless
 * the user is signed in. It reports the high score stored under UIManagerPlaying's key to the
 * leaderboard and opens the leaderboard UI only once the report succeeds.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;

public class GooglePlayServices : MonoBehaviour {

	public static GooglePlayServices Instance
	{
		get{ return instance; }
	}
	static GooglePlayServices instance = null;

	const string leaderBoardId = "YOUR_LEADERBOARD_ID";

	void Awake () {
		if(instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		LoginGooglePlayService();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateAndShowScoreBoard()
	{
		if (Social.localUser.authenticated)
		{
			long newScore = ObscuredPrefs.GetInt(UIManagerPlaying.Instance.HIGH_SCORE_SAVE_NAME);
			Social.ReportScore(newScore, leaderBoardId,(bool success) =>
			{
				if(success)
				{
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderBoardId);
				}
				else
				{
					Debug.Log("You are not login");
				}
			});
		}
	}

	void LoginGooglePlayService()
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				Debug.Log("Login success");
			}
			else
			{
				Debug.Log("Login fail");
			}
		});
	}

	
}
