/*
 * Runs the main menu and hides the loading image and exit dialogue at start. Escape opens the exit
 * dialogue and asks for an interstitial ad. Each button plays the click sound through the main
 * camera's AudioSource before it acts.
 */
using UnityEngine;


public class MainMenuScene : MonoBehaviour {
	
	public GameObject moreAppBtn;
	public GameObject playBtn;
	public GameObject exitDialogue ;
	public GameObject loadingImage;
	public GameObject logoImage;
	public AudioClip clickSound;
	AudioSource audiosource;
	
	// Use this for initialization
	void Start () {
		
		loadingImage.gameObject.SetActive (false);
		exitDialogue.gameObject.SetActive (false);
		audiosource = Camera.main.gameObject.transform.GetComponent<AudioSource>();
		// Keeps the screen awake while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			exitDialogue.gameObject.SetActive (true);	
			
			// The scene needs an object tagged ads_obj; SendMessage finds the
			// ShowAdmobInterstitial method on it by name.
			GameObject.FindGameObjectWithTag("ads_obj").SendMessage("ShowAdmobInterstitial");
		}
		
		
	}

	public void YesButtonOnClick()
	{
		audiosource.PlayOneShot (clickSound);
		Application.Quit ();
	}
	
	public void NoButtonOnClick()
	{
		audiosource.PlayOneShot (clickSound);
		
		exitDialogue.gameObject.SetActive (false);
	}
	
	public void playPressed()
	{
		// Hides the menu items and shows the loading image before the scene change starts.
		logoImage.SetActive (false);
		moreAppBtn.SetActive (false);
		playBtn.SetActive (false);
		loadingImage.gameObject.SetActive (true);
		Application.LoadLevel ("LevelSelectionScene");

		audiosource.PlayOneShot (clickSound);
	}

	public void moreAppsPressed()
	{
		audiosource.PlayOneShot (clickSound);
		AGameUtils.moreAppsLink();
	}

	public void RateUsPressed()
	{
		audiosource.PlayOneShot (clickSound);
	}



} 
