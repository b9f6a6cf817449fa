/*
 * Scene transitions: triggers "Start" on the crossFade animator, waits one second of real time,
 * resets Time.timeScale to 1 and loads the named scene; PlayGame always asks for the scene "sss".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public GameObject crossFade;

    public void PlayGame()
    {
        StartCoroutine(LoadSceneTransition("sss"));


    }

    public void LoadLevel(string scene)
    {
        StartCoroutine(LoadSceneTransition(scene));
    }
    IEnumerator LoadSceneTransition(string scene)
    {
        Debug.Log("Start Corout");

        crossFade.GetComponent<Animator>().SetTrigger("Start");

        yield return new WaitForSecondsRealtime(1f);

        // Time.timeScale carries over across scene loads, so it is reset here in case the game was
        // paused.
        Time.timeScale = 1f;

        SceneManager.LoadScene(scene);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
