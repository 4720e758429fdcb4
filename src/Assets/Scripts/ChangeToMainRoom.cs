/*
 * Holds a private SwitchScene method that loads build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeToMainRoom : MonoBehaviour
{
    private void SwitchScene() {
            SceneManager.LoadScene(0);
        }

}
