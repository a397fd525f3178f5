using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes; // <---- This line use for safe Score and HighScore

public class UIManagerPlaying : MonoBehaviour 
{
    // Field
    #region Field

    // Object UI field
    public GameObject uiPlaying;
	public GameObject uiPause;
	public GameObject uiGameOver;

	// text UI
	public Text scorePause;
	public Text scoreGameOver;
	public Text highScoreLabelPause;
	public Text highScoreLabelGameOver;

	/// <summary>
	/// The high score is held as an ObscuredInt so it does not sit in memory as a plain int.
	/// </summary>
	public ObscuredInt highScore;

	// static
	public static UIManagerPlaying Instance;

    //HighScore and time continue save name
	public string HIGH_SCORE_SAVE_NAME 		= "HighScore";
    public string DEATH_TIMES_SAVE_NAME     = "DeathTimes";

	// ad banner
	private bool IsBannerHide;

	// ad interstitial
	private int deathTimes;
	public  int MAX_DEATH_TIMES = 5;
    #endregion

	// Use this for initialization
	void Start () 
    {	 
		// Initialize UI
		uiPlaying.SetActive (true);
		uiPause.SetActive (false);
		uiGameOver.SetActive (false);

		// Get highScore
		highScore = ObscuredPrefs.GetInt (HIGH_SCORE_SAVE_NAME);
		// Set highscore to label
		highScoreLabelPause.text = highScore.ToString();
		highScoreLabelGameOver.text = highScore.ToString ();
		// Banner ad
		IsBannerHide = false;

		// interstitial
		deathTimes = PlayerPrefs.GetInt (DEATH_TIMES_SAVE_NAME);

		// Set static instance
		Instance = this;

	}
	
	// Update is called once per frame
	void Update () 
    {	
		// Pause and resume game when press ESC 
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Escape only switches between Playing and Pause; in any other state it does nothing.
			if( GameControler.Instance.stateGame == GameControler.GameState.Playing )
				this.PauseGame();

			else if (GameControler.Instance.stateGame == GameControler.GameState.Pause)
				this.ResumeGame();
		}

		//Hide Banner when playing game
		if (GameControler.Instance.stateGame == GameControler.GameState.Playing && !IsBannerHide) 
		{
			// The flag makes HideBanner run once per scene load, not every frame; only Start
			// resets it.
			IsBannerHide = true;
			AdmobManager.Instance.HideBanner ();
		}
	}


    #region Retry and Pause, Resume field
    public void RetryGame ()
	{
		// Reloading the scene runs Start again, which reloads the high score and the death count.
		Application.LoadLevel("Playing");
	}
	
	public void PauseGame()
	{
		//Update State Game
		if (GameControler.Instance.stateGame == GameControler.GameState.Playing) 
		{
			// The state changes first, so a repeated pause call fails the guard and does nothing.
			GameControler.Instance.stateGame = GameControler.GameState.Pause;

			//Change UI
			uiPlaying.SetActive (false);
			uiPause.SetActive (true);

			//Stop the time....
			Time.timeScale = 0;

			//Update the score
			UpdateScoreLabel ();
		}
	}
	public void ResumeGame()
	{
		//Update State Game
		if (GameControler.Instance.stateGame == GameControler.GameState.Pause) 
		{
			//Change UI
			uiPause.SetActive (false);
			uiPlaying.SetActive (true);
			// The Animator stays off from the first resume until the scene is reloaded.
			uiPlaying.GetComponent<Animator>().enabled = false;

			GameControler.Instance.stateGame = GameControler.GameState.Playing;

			//Continue time
			Time.timeScale = 1;
		}
	}
    #endregion

	// Update Score Text
	void UpdateScoreLabel()
	{
		// A negative score is clamped to 0 in the controller itself, not just in the labels, and
		// CheckingHighScore reads it afterwards.
		if (GameControler.Instance.score < 0)
			GameControler.Instance.score = 0;
		
		scorePause.text = GameControler.Instance.score.ToString();
		scoreGameOver.text = GameControler.Instance.score.ToString ();
	}

    // Call from gamecontroller class
	public void DoGameOver()
	{
		// Change UI form playing ui to game over ui
		uiPlaying.SetActive (false);
		// Update score
		UpdateScoreLabel ();
		// Check HighScore
		CheckingHighScore ();
		//Show Game Over
		uiGameOver.SetActive (true);

		// caculate for show ad
		this.DeathTimesCaculateWithFullAd ();
	}

	void CheckingHighScore()
	{
		// DoGameOver calls UpdateScoreLabel first, so this score is never negative.
		int score = GameControler.Instance.score;
		if (score > highScore)
		{
			//save highScore
			ObscuredPrefs.SetInt(HIGH_SCORE_SAVE_NAME,score);

			//Update HighScore 
			highScore = score;
			//Set highscore label
			highScoreLabelGameOver.text = highScore.ToString();
		}
	}

    // Change back to main menu
	public void Button_GoHome()
	{
		Application.LoadLevel ("MainMenu");
	}

	void DeathTimesCaculateWithFullAd()
	{
		// With MAX_DEATH_TIMES 5, the fifth death shows the full ad and resets the count to 0. The
		// count is saved every time, so it carries across scene loads.
		deathTimes++;
		if (deathTimes >= MAX_DEATH_TIMES) 
		{
			AdmobManager.Instance.ShowFullBanner ();

			deathTimes = 0;
		}

		// save death time value;
		PlayerPrefs.SetInt (DEATH_TIMES_SAVE_NAME, deathTimes);
	}
}
