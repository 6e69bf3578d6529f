/*
 * Reads the keys that LevelComplete saves. The level key enables the complete badge and, if it is
 * assigned, the next-level button; the "_boxes" and "_treasure" keys enable their badges. Missing
 * keys read as 0, so a fresh save shows everything locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInMenu : MonoBehaviour {

	public string levelNumber;

    public Button NextLevel;
    public Image complete;
	public Image boxes;
    public Image treasure;

    void Start() {

        if (PlayerPrefs.GetInt(levelNumber) == 1) {

            complete.GetComponent<Button>().interactable = true;

            if (NextLevel != null) {

                NextLevel.interactable = true;

            }

        }

		if (PlayerPrefs.GetInt(levelNumber + "_boxes") == 1) {

			boxes.GetComponent<Button>().interactable = true;

		}

        if (PlayerPrefs.GetInt(levelNumber + "_treasure") == 1)
        {

            treasure.GetComponent<Button>().interactable = true;

        }

    }

}
