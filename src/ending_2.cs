/*
 * On Start, passes ending flags to component. endEnding sets the flag on its ending script.
 * endTitles calls LevelComplete.lvlComplete and stores ending as 1 in PlayerPrefs.
 */
using UnityEngine;

public class ending_2 : MonoBehaviour
{

    public GameObject component;

    public bool endEnding;
    public bool endTitles;


    // Use this for initialization
    void Start()
    {
        if(endEnding)
        {
            component.GetComponent<ending>().endEnding = true;
        }

        if(endTitles)
        { 
            component.GetComponent<LevelComplete>().lvlComplete();
            PlayerPrefs.SetInt("ending", 1);
        }
    }
}
