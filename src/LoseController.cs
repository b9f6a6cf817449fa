using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoseController : MonoBehaviour
{
    public TextMeshProUGUI textScore;
    public GameObject levelLoader;

    // Start is called before the first frame update
    void Start()
    {
        // Turns this component on, so Update refreshes the score.
        enabled = true;
        // Unlocks the cursor that gameplay locked, so the buttons can be clicked.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

    }

    // Update is called once per frame
    void Update()
    {
        // finalScore must be stored as a float, or the unboxing throws.
        textScore.SetText(((float)SettingsScript.Instance.Vars["finalScore"]).ToString("F3"));
    }

    // Buttons
    // Is called from button
    public void PlayGame()
    {
        StartCoroutine(LoadSceneTransition("sss"));

        
    }

    IEnumerator LoadSceneTransition(string scene)
    {
        // Scaled wait; it stalls if timeScale is still 0 when this screen loads.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(scene);

    }

    public void OpenOptions()
    {

        SceneManager.LoadScene("menu");
    }
}
