/*
 * Drives the in-level overlay dialogs by toggling them and setting the global Time.timeScale,
 * where 0 freezes gameplay while a dialog is open and 1 resumes it. The objective dialog opens
 * paused at start with its play-continue button. Help reopens it with its OK button instead, and
 * either button closes it and resumes. Pause, restart and main-menu work from the pause dialog,
 * and restart reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayController : MonoBehaviour {
	public GameObject pauseGameDialogueBg;
    public GameObject gameObjectiveDialog;
    public GameObject okBtn;
    public GameObject playContinueBtn;
    public AudioClip clickSound;
    AudioSource audiosource;

	// Use this for initialization
	void Start () {
        audiosource = Camera.main.gameObject.transform.GetComponent<AudioSource>();
        gameObjectiveDialog.SetActive(true);
        okBtn.SetActive(false);
        pauseGameDialogueBg.SetActive(false);
        // Time.timeScale is static and outlasts scene loads, so this pauses only when the scene
        // starts at normal speed. A reload from the pause dialog arrives already at 0.
        if (Time.timeScale==1)
        {
            Time.timeScale = 0;
        }
	}

    public void puaseBtnOnClick(){
        audiosource.PlayOneShot(clickSound);
        this.pauseGameDialogueBg.SetActive (true);
		Time.timeScale = 0f;
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("start_ad");
    }

    public void resumeBtnOnClick(){
        audiosource.PlayOneShot(clickSound);
        this.pauseGameDialogueBg.SetActive (false);
		Time.timeScale = 1;
    }

    public void restartBtnOnClick(){
        audiosource.PlayOneShot(clickSound);
        this.pauseGameDialogueBg.SetActive (false);
		Application.LoadLevel (Application.loadedLevel);
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("ShowAdmobInterstitial");
    }

    public void mainMenuBtnOnClick(){
        audiosource.PlayOneShot(clickSound);
		Application.LoadLevel ("MainMenuScene");
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("ShowAdmobInterstitial");
    }

	public void helpBtnOnClick() {
        audiosource.PlayOneShot(clickSound);
        gameObjectiveDialog.SetActive(true);
        okBtn.SetActive(true);
        // Hiding play-continue leaves OK as the way out, which closes the dialog through
        // OkBtnOnClickToHideHelpDialgue.
        playContinueBtn.SetActive(false);
		Time.timeScale = 0f;
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("start_ad");
    }

    public void playBtnContinueOnCliCk()
    {
        audiosource.PlayOneShot(clickSound);
		Time.timeScale = 1;
        gameObjectiveDialog.gameObject.SetActive(false);
    }


	public void OkBtnOnClickToHideHelpDialgue () {
        audiosource.PlayOneShot(clickSound);
        okBtn.SetActive (false);
		gameObjectiveDialog.gameObject.SetActive(false);
		Time.timeScale = 1;
	}
}
