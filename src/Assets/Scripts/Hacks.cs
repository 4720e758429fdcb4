/*
 * Handles debug and pause keys: R loads build index 0, keys 1 to 3 load scenes 1 to 3, and Escape
 * toggles the pause overlay. The overlay's Resume button hides it and its Quit button exits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Hacks : MonoBehaviour
{
    public GameObject pauseOverlay;
    private bool overlayActive;
    public Button resumeGameButton;
    public Button quitGameButton;

    // Start is called before the first frame update
    void Start()
    {
        resumeGameButton.onClick.AddListener(ResumeGame);
        quitGameButton.onClick.AddListener(QuitGame);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.R)) {
            SceneManager.LoadScene(0);
        }

        if(Input.GetKeyDown(KeyCode.Alpha1)) {
            SceneManager.LoadScene(1);
        }

        if(Input.GetKeyDown(KeyCode.Alpha2)) {
            SceneManager.LoadScene(2);
        }

        if(Input.GetKeyDown(KeyCode.Alpha3)) {
            SceneManager.LoadScene(3);
        }

        if(Input.GetKeyDown(KeyCode.Escape)) {
            // overlayActive mirrors the overlay's visibility so that Escape and Resume stay in
            // step; Resume clears it too.
            if(!overlayActive) {
                pauseOverlay.gameObject.SetActive(true);
                overlayActive = true;
            } else if(overlayActive) {
                pauseOverlay.gameObject.SetActive(false);
                overlayActive = false;
            }
        }
    }

    private void ResumeGame() {
        pauseOverlay.gameObject.SetActive(false);
        overlayActive = false;
    }

    private void QuitGame() {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }
}
