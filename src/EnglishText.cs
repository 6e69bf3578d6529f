/*
 * Every frame, replaces the sibling Text with englishText whenever the system language is not
 * Russian; otherwise the authored text is left alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnglishText : MonoBehaviour {

    [TextArea]
    public string englishText;
   
    // Update is called once per frame
    void Update () {
        if (Application.systemLanguage != SystemLanguage.Russian)
        {
            GetComponent<Text>().text = englishText;
        }
	}
}
