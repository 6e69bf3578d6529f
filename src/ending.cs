/*
 * Runs the ending sequence on a timer. Start shows startEnding. From 2 seconds the object is moved
 * to camPosition each frame. At 5.5 seconds dialog appears and the timer stops. Once endEnding is
 * set, as ending_2 can do, titles are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ending : MonoBehaviour
{
    public Image startEnding;
    private float timer;
    public Transform camPosition;
    private bool endingOn = true;
    public Image dialog;

    public bool endEnding;
    public Image titles;

    private void Start()
    {
        startEnding.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (endingOn)
        {
            timer += Time.deltaTime;
            if (timer >= 2f)
            {
                transform.position = camPosition.position;
            }

            if (timer >= 5.5f)
            {
                dialog.gameObject.SetActive(true);
                endingOn = false;
            }
        }

        if(endEnding)
        {
            titles.gameObject.SetActive(true);
        }
    }
}
