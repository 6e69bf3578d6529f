/*
 * level() loads the scene at the build index it is given.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChose : MonoBehaviour {

    void Start()
    {
    }

    void Update()
    { 
    }

    public void level(int lvl)
    {
        SceneManager.LoadScene(lvl);
    }

}
