/*
 * Runs the level menu, where buttons named 1 to 15 each have a lock overlay as child 0. Start
 * unlocks the buttons up to UnlockedLevel and preselects the highest one. SelectLevel sets LevelID
 * from the tapped button's name and loads GamePlay, or shows the lock popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScene : MonoBehaviour
{


	public GameObject loadImage;
	public GameObject lockImage;
	public GameObject okBtn;
	public AudioClip clickSound;
	AudioSource audioSource;
	// Use this for initialization
	void Start ()
	{
		lockImage.SetActive (false);
		audioSource = Camera.main.gameObject.transform.GetComponent<AudioSource> ();
		SetDefaultLevel ();
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("start_ad");
	}

	void SetDefaultLevel ()
	{
		loadImage.SetActive (false);
		// GetInt returns 0 for a key never saved, so a first run starts with level 1 unlocked.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
		}

		// GameObject.Find needs the buttons active and named by number. With UnlockedLevel 3,
		// buttons 1 to 3 lose their lock overlays.
		for (int i = 1; i <= PlayerPrefs.GetInt ("UnlockedLevel"); i++) {
			GameObject.Find (i.ToString ()).transform.GetChild (0).gameObject.SetActive (false);
		}

		PlayerPrefs.SetInt ("LevelID", PlayerPrefs.GetInt ("UnlockedLevel"));
		GameObject.Find (PlayerPrefs.GetInt ("UnlockedLevel").ToString ()).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/LevelSelection/" + PlayerPrefs.GetInt ("UnlockedLevel").ToString () + "_2");

	}

	public void SelectLevel (Button button)
	{
		audioSource.PlayOneShot (clickSound);
		// An active overlay means the level is locked. With UnlockedLevel 3, tapping 2 sets
		// LevelID 2, shows 2_2, resets the other 14 buttons to their _1 sprites and loads, while
		// tapping 5 opens the lock popup.
		if (!GameObject.Find (button.name).transform.GetChild (0).gameObject.activeSelf) {
			// int.Parse throws on a button name that is not a number.
			PlayerPrefs.SetInt ("LevelID", int.Parse (button.name));
			GameObject.Find (button.name).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/LevelSelection/" + button.name + "_2");

			for (int i = 1; i <= 15; i++) {
				if (i == int.Parse (button.name)) {
					continue;
				}
				GameObject.Find (i.ToString ()).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/LevelSelection/" + i.ToString () + "_1");		

			}
		

			if (PlayerPrefs.GetInt ("LevelID") <= PlayerPrefs.GetInt ("UnlockedLevel")) {
				OnSelect ();
			}
		} else {
			lockImage.SetActive (true);
		}
	}

	public void OnBack ()
	{
		audioSource.PlayOneShot (clickSound);
		Application.LoadLevel ("MainMenuScene");
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("ShowAdmobInterstitial");
	}


	public void okBtnOnClick()
	{
		audioSource.PlayOneShot (clickSound);
		lockImage.SetActive(false);
	}

	public void OnSelect ()
	{
		audioSource.PlayOneShot (clickSound);
		loadImage.SetActive (true);
		Application.LoadLevel ("GamePlay");
	}


}
