/*
 * Pauses the game and shows a rating prompt the first time the player reaches this trigger, unless
 * PlayerPrefs already holds this level's key or the global valuation key. The store button opens a
 * Google Play page and sets both keys. later sets only this level's key, so other levels can still
 * ask.
 */
using UnityEngine;
using UnityEngine.UI;

public class Valuation : MonoBehaviour
{

    public Image valuat;
    public string level;
    private bool one;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && !one && !PlayerPrefs.HasKey("valu" + level) && !PlayerPrefs.HasKey("valuation"))
        {
            Time.timeScale = 0;
            valuat.gameObject.SetActive(true);
            one = true;
        }
    }

    public void googlePlayLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.Platformer");
        PlayerPrefs.SetInt("valuation", 1);
        PlayerPrefs.SetInt("valu" + level, 1);
        PlayerPrefs.Save();
    }

    public void later()
    {
        PlayerPrefs.SetInt("valu" + level, 1);
        PlayerPrefs.Save();
    }
}
