using UnityEngine;
using UnityEngine.UI;

public class UIManagerMainMenu : MonoBehaviour 
{
	// field
	public GameObject uiMainMenu;
	public GameObject uiOption;
	public GameObject uiInfoBox;

	public Text buttonTextSound;
	public Text buttonTextVibrate;
	public string textSoundOn	= "Sound:On";
	public string textSoundOff = "Sound:Off";
	public string textVibrateOn  = "Vibrate:On";
	public string textVibrateOff = "Vibrate:Off";

	/// <summary>
	/// Stored as 0 or 1 so the flag can go straight into PlayerPrefs and AudioListener.volume; any
	/// value above zero counts as on.
	/// </summary>
	private int IsSoundOn;
	private int IsVibrateOn;


	public static string opSoundPrefName = "SoundOptionOn";
	public static string opVibratePrefName = "VibrateOptionOn";

	// Use this for initialization
	void Start () 
	{
		uiMainMenu.SetActive(true);
		uiOption.SetActive (false);
		uiInfoBox.SetActive (false);
		//State Value of Sound and Vibrate
		GetOptionSoundAndVibrate ();
		//Check Value for change Button's Text
		CheckSoundText();
		CheckVibrateText();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	#region main menu field
	public void StartGame()
	{
		// The name must match a scene included in the build.
		Application.LoadLevel("Playing");
	}

	public void OptionZone()
	{
		uiMainMenu.SetActive(false);
		uiOption.SetActive(true);
	}

    public void InfoBoxShow()
    {
        uiMainMenu.SetActive(false);
        uiInfoBox.SetActive(true);
    }

    #endregion

	#region option field	

	public void SoundOption()
	{
		// Any positive value becomes 0 and anything else becomes 1, so only 0 or 1 is ever saved.
		if (IsSoundOn > 0)
			IsSoundOn = 0;
		else
			IsSoundOn = 1;

		//Turn On,Off sound
		CheckSoundText ();
		//Save value of sound
		PlayerPrefs.SetInt (opSoundPrefName, IsSoundOn);
	}
	
	public void VibrateOption()
	{
		if (IsVibrateOn > 0)
			IsVibrateOn = 0;
		else
			IsVibrateOn = 1;
		//Check For Change button text;
		CheckVibrateText ();
		//Save value of vibrate
		PlayerPrefs.SetInt (opVibratePrefName, IsVibrateOn);
	}

	public void OptionBackToMainMenu()
	{
		uiOption.SetActive(false);
		uiMainMenu.SetActive(true);
	}

    public void InfoBackToMainMenu()
    {
        uiInfoBox.SetActive(false);
        uiMainMenu.SetActive(true);
    }

    // Check Sound setting
    void CheckSoundText()
	{
		// Must run after GetOptionSoundAndVibrate, because both the label and the volume read the
		// loaded flag.
		if (IsSoundOn > 0)
			buttonTextSound.text = textSoundOn;
		else
			buttonTextSound.text = textSoundOff;

		//Turn On/Off sound background
		AudioListener.volume = IsSoundOn;
	}

    // Check Vibrate setting
    void CheckVibrateText()
	{
		if (IsVibrateOn > 0)
			buttonTextVibrate.text = textVibrateOn;
		else
			buttonTextVibrate.text = textVibrateOff;
	}

	/// <summary>
	/// A missing key defaults to on and is written back, so later reads find the same value.
	/// </summary>
	void GetOptionSoundAndVibrate()
	{
		//if sound key already exists
		if (PlayerPrefs.HasKey (opSoundPrefName))
			//Get sound value
			IsSoundOn = PlayerPrefs.GetInt(opSoundPrefName);
		else
		{	//Set base on value is On
            IsSoundOn = 1;
			//and put this to save value
			PlayerPrefs.SetInt (opSoundPrefName, IsSoundOn);
		}
		//if vibrate key is exist
		if (PlayerPrefs.HasKey (opVibratePrefName))
			//Get vibrate value
			IsVibrateOn = PlayerPrefs.GetInt(opVibratePrefName);
		else
		{   //Set vibrate value is On
            IsVibrateOn = 1;
			//save it
			PlayerPrefs.SetInt (opVibratePrefName, IsVibrateOn);
		}
	}
	#endregion
}
