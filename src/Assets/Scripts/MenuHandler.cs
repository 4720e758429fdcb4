/*
 * Controls the end screen: it turns off the debug-key object, wires Restart to build index 0 and
 * Quit to exit, and polls the audio each frame so the game-over UI appears once the jumpscare has
 * finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;


public class MenuHandler : MonoBehaviour
{
    public Button restartGame;
    public Button quitGame;
    public Image imageOverlay;
    public TextMeshProUGUI gameOverText;
    public TextMeshProUGUI loseText;
    public GameObject scriptHacks;
    public AudioSource theme;
    public AudioSource jumpscare;

    // Start is called before the first frame update
    void Start()
    {
        restartGame.onClick.AddListener(RestartGame);
        quitGame.onClick.AddListener(QuitGame);
        scriptHacks.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        ChangeMusic();
    }

    public void RestartGame() {
        SceneManager.LoadScene(0);
    }

    public void QuitGame() {
        Application.Quit();
    }

    public void ChangeMusic() {
        // While the jumpscare plays nothing changes. Once it has stopped and the theme is silent,
        // the lose text is swapped for the game-over panel and the theme starts; this repeats
        // whenever the theme stops again.
        if(jumpscare.isPlaying) {
            return;
        } else if(theme.isPlaying == false) {
            loseText.gameObject.SetActive(false);
            imageOverlay.gameObject.SetActive(true);
            gameOverText.gameObject.SetActive(true);
            restartGame.gameObject.SetActive(true);
            quitGame.gameObject.SetActive(true);
            theme.Play();
        }
    }
}
