/*
 * Moves the object each frame along its own forward, right and up axes at Speed units per second
 * for each flag that is set. Several flags add together into a diagonal.
 */
using UnityEngine;

public class ObjectMoving : MonoBehaviour {

    public float Speed;
    public bool Forward;
    public bool Right;
    public bool Up;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(Forward == true)
        {
            transform.position += transform.forward * Speed * Time.deltaTime;
        }

        if (Right == true)
        {
            transform.position += transform.right * Speed * Time.deltaTime;
        }

        if (Up == true)
        {
            transform.position += transform.up * Speed * Time.deltaTime;
        }
    }
}
