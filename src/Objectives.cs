/*
 * Puts the bus at the start position for the saved level and shows that level's objective text.
 * Each collision with an untagged object hides one heart and vibrates the device. Passengers
 * touched by a collision or a trigger are destroyed. Update watches the heart count and, once
 * every heart is gone, goes to the game-over scene with a fail result. The coroutines wait a
 * moment before they change physics, cameras or scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Objectives : MonoBehaviour {

	public GameObject Bus;
	public Text objectiveText;
	public Transform[] BusPosition;
	public GameObject pickDropCamera;
    public GameObject mainCamera;
    public GameObject[] heartLife;
    /// <summary>
    /// Counts the hearts lost so far; it stays between 0 and heartLife.Length.
    /// </summary>
    int lifeCounter;


    int levelno;

	void Start () {
		levelno = PlayerPrefs.GetInt("LevelID");
        lifeCounter = 0;
		// BusPosition is indexed by LevelID minus one, so level 3 starts at BusPosition[2].
		Bus.transform.position=BusPosition[levelno-1].transform.position;
		Bus.gameObject.transform.eulerAngles = BusPosition [levelno - 1].transform.eulerAngles;
		// A LevelID outside 1 to 15 leaves objectiveText as it was set in the scene.
		if (PlayerPrefs.GetInt ("LevelID") == 1) {
			objectiveText.text="Pick 3 passangers and drop safely to their stop.";
		}
		if (PlayerPrefs.GetInt ("LevelID") == 2) {
			objectiveText.text="Carry 2 passangers and drop to next station safely.";
		}
		if (PlayerPrefs.GetInt ("LevelID") == 3) {
			objectiveText.text="Take 3 passangers and drop them to their house.";
		}
		if (PlayerPrefs.GetInt ("LevelID") == 4) {
			objectiveText.text="Take 3 passangers and take them to the hospital.";
		}
		if (PlayerPrefs.GetInt ("LevelID") == 5) {
			objectiveText.text="Pick 3 passangers from different location and drop at business point.";
		}
		if (PlayerPrefs.GetInt ("LevelID") == 6) {
			objectiveText.text="Carry 5 passangers and drop 2 of them at meeting point.";
		}
		if (PlayerPrefs.GetInt ("LevelID") == 7) {
			objectiveText.text="Pick 3 passangers and drop 3 of them at meeting point.";
		}
		if (PlayerPrefs.GetInt ("LevelID") == 8) {
			objectiveText.text="Take 4 Business persons and drop them to meeting point.";
		}
        if (PlayerPrefs.GetInt("LevelID") == 9)
        {
            objectiveText.text = "Pick 6 persons and drop 5 of them at office point.";
        }
        if (PlayerPrefs.GetInt("LevelID") == 10)
        {
            objectiveText.text = "Pick 7 passangers and drop them to their apartment.";
        }
        if (PlayerPrefs.GetInt("LevelID") == 11)
        {
            objectiveText.text = "Pick 5 passangers and drop to their apartment.";
        }
        if (PlayerPrefs.GetInt("LevelID") == 12)
        {
            objectiveText.text = "Pick 6 passangers and drop to their apartment.";
        }
        if (PlayerPrefs.GetInt("LevelID") == 13)
        {
            objectiveText.text = "Pick 6 passangers and drop to their apartment.";
        }
        if (PlayerPrefs.GetInt("LevelID") == 14)
        {
            objectiveText.text = "Pick 8 passangers and drop to their apartment.";
        }
        if (PlayerPrefs.GetInt("LevelID") == 15)
        {
            objectiveText.text = "Pick 5 passangers and drop them to their house.";
        }



    }
    /// <summary>
    /// After 0.3 seconds, makes the bus rigidbody kinematic so physics no longer moves it.
    /// </summary>
    IEnumerator StopBus()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject.Find("CityBus").GetComponentInParent<Rigidbody>().isKinematic = true;
    }
    /// <summary>
    /// After 1.5 seconds, hands the bus back to physics and switches from the pick-drop camera to
    /// the main camera.
    /// </summary>
    IEnumerator StartBus()
    {
        yield return new WaitForSeconds(1.5f);
        GameObject.Find("CityBus").GetComponentInParent<Rigidbody>().isKinematic = false;
        pickDropCamera.SetActive(false);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "passenger")
        {
            Destroy(collision.gameObject);
        }
        // The length check keeps the index in range. With three hearts, the third untagged hit
        // hides heartLife[2] and lifeCounter becomes 3, and any later hit does nothing.
        if (collision.gameObject.tag == "Untagged" && lifeCounter<heartLife.Length)
        {
            heartLife[lifeCounter].gameObject.SetActive(false);
            lifeCounter++;
            Handheld.Vibrate();
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "passenger")
        {
            Destroy(collider.gameObject);
        }
        
    }

	/// <summary>
	/// Waits five seconds, then stores LevelComplete under GameOver and loads GameOverScene.
	/// </summary>
	IEnumerator LevelComplete()
	{
		yield return new WaitForSeconds (5);

			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel ("GameOverScene");

	}
    IEnumerator GameFail()
    {
        yield return new WaitForSeconds(1f);
        PlayerPrefs.SetString("GameOver", "GameFail");
        Application.LoadLevel("GameOverScene");
    }
    void Update () {
            // When lifeCounter reaches heartLife.Length, GameFail is started by name. It waits one
            // second, then stores GameFail and loads GameOverScene.
            if (lifeCounter == heartLife.Length)
            {
                StartCoroutine("GameFail");
            }
    }
}
