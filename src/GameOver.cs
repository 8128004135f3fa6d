/*
 * Shows the end-of-level screen picked by the "GameOver" string saved in PlayerPrefs, which
 * GameplayController2's LevelComplete sets before loading this scene. Start caches the camera's
 * AudioSource and calls GameStatus, which opens the matching dialog, advances UnlockedLevel on a
 * completed level and may open the rate-us dialog. Every button plays a click, and the
 * scene-changing ones also ask the object tagged ads_obj to show an interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	public GameObject restart2;
	public GameObject rateUsDialog;
	public GameObject timesUpDialog;
	public GameObject levelCompleteDialog;
	public GameObject gameoverDialog;
	public GameObject NextButton;

	public AudioClip clickSound;
	public AudioClip levelCompleteSound;
	public AudioClip timesUpSound;
	public AudioClip levelFailSound;
	AudioSource audiosource;

	// Use this for initialization
	void Start () {
		loadingImage.gameObject.SetActive(false);
		audiosource = Camera.main.gameObject.transform.GetComponent<AudioSource> ();
		GameStatus ();
		// Needs an active object tagged ads_obj in this scene, or this call fails.
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("start_ad");
	}

	void GameStatus() {
		Debug.Log (PlayerPrefs.GetString ("GameOver"));
		// Branches are tested in order with Contains, so the first matching word wins, and a
		// string matching none opens no dialog.
		if (PlayerPrefs.GetString ("GameOver").Contains ("LevelComplete")) {
			// Unlocking advances only when the finished level is the highest unlocked one. With
			// UnlockedLevel 4, finishing level 4 unlocks 5, but replaying level 2 leaves it at 4.
			// It stops at 15, the last level button.
			if (PlayerPrefs.GetInt ("LevelID") == PlayerPrefs.GetInt ("UnlockedLevel") && PlayerPrefs.GetInt ("UnlockedLevel") < 15) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}
			audiosource.PlayOneShot (levelCompleteSound);
			levelCompleteDialog.SetActive (true);

			// Level 15 is the last, so Next is hidden to keep OnNextBtnClick from raising LevelID
			// past it.
			if (PlayerPrefs.GetInt("LevelID") == 15) {
				NextButton.SetActive (false);
			}
			//show rate us
			if (PlayerPrefs.GetInt("CallRU")==0)
			{
				PlayerPrefs.SetInt("CallRU",1);
			}
			else
			{
				PlayerPrefs.SetInt("CallRU",PlayerPrefs.GetInt("CallRU")+1);
			}

			// CallRU counts completions since the dialog last opened. While RateUs is 0 it goes
			// from 0 to 1 here, CallRateUs opens the dialog and sets it back to 0, so every
			// completion shows it. Once RateUs is 1 the count climbs to 2, 3 and so on, and this
			// never matches again.
			if (PlayerPrefs.GetInt("CallRU")==1)
			{
				CallRateUs();
			}
		}
		else if (PlayerPrefs.GetString ("GameOver").Contains ("Time'sUp")) {
			audiosource.PlayOneShot (timesUpSound);
			timesUpDialog.SetActive (true);
		}
		else if (PlayerPrefs.GetString ("GameOver").Contains ("GameFail")) {
			audiosource.PlayOneShot (levelFailSound);
			gameoverDialog.SetActive (true);
		}
		else if (PlayerPrefs.GetString ("GameOver").Contains ("Crashed")) {
			// Crash and violations reuse the level-failed panel by swapping the Tag sprite.
			// GameObject.Find only sees active objects, so the panel that holds Tag, Restart_1 and
			// Next is opened first.
			gameoverDialog.SetActive (true);
			GameObject.Find ("Tag").GetComponent<Image>().sprite=Resources.Load<Sprite>("2D/GameOver/Crashed");
			GameObject.Find ("Restart_1").SetActive (false);
			GameObject.Find ("Next").SetActive (false);
			restart2.SetActive (true);
		}
		else if (PlayerPrefs.GetString ("GameOver").Contains ("Violation1")) {
			gameoverDialog.SetActive (true);
			GameObject.Find ("Tag").GetComponent<Image>().sprite=Resources.Load<Sprite>("2D/GameOver/Violation1");
			GameObject.Find ("Restart_1").SetActive (false);
			GameObject.Find ("Next").SetActive (false);
			restart2.SetActive (true);
		}
		 else if (PlayerPrefs.GetString ("GameOver").Contains ("Violation2")) {
			gameoverDialog.SetActive (true);
			GameObject.Find ("Tag").GetComponent<Image>().sprite=Resources.Load<Sprite>("2D/GameOver/Violation2");
			GameObject.Find ("Restart_1").SetActive (false);
			GameObject.Find ("Next").SetActive (false);
			restart2.SetActive (true);
		}
	
	}

	public void OnMainMenueBtnClick() {
		audiosource.PlayOneShot (clickSound);
		SceneManager.LoadScene ("MainMenuScene");
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("ShowAdmobInterstitial");
	}

	public void OnRestartBtnClick() {
		audiosource.PlayOneShot (clickSound);
		// Loads the scene one build index before this one, so the gameplay scene must sit just
		// ahead of the game-over scene in the build list.
		Application.LoadLevel (Application.loadedLevel - 1);
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("ShowAdmobInterstitial");
	}

	public void OnNextBtnClick() {
		audiosource.PlayOneShot (clickSound);
		// GameplayController2.Start reads this incremented LevelID to activate the next level's
		// objects.
		PlayerPrefs.SetInt ("LevelID", PlayerPrefs.GetInt ("LevelID") + 1);
		loadingImage.gameObject.SetActive(true);
		Application.LoadLevel (Application.loadedLevel - 1);
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("ShowAdmobInterstitial");
	}
	public GameObject loadingImage;

	public void OnFeedback() {
		audiosource.PlayOneShot (clickSound);
		rateUsDialog.SetActive (false);
	}

	public void OnReview() {
		audiosource.PlayOneShot (clickSound);
		// RateUs 1 makes CallRateUs skip the dialog on later completions.
		PlayerPrefs.SetInt("RateUs",1);
		rateUsDialog.SetActive (false);
		AGameUtils.rateUsLink();
	}

	public void OnCross() {
		audiosource.PlayOneShot (clickSound);
		rateUsDialog.SetActive (false);
	}

	void CallRateUs()
	{
		if (PlayerPrefs.GetInt("RateUs")==0)
		{
			rateUsDialog.SetActive (true);
			PlayerPrefs.SetInt("CallRU",0);
		}
	}
}
