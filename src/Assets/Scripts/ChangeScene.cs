/*
 * Loads a scene by build index; LoadScene uses its parameter, not the sceneIndex field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public int sceneIndex;

    public void LoadScene(int sceneIndex) {
            SceneManager.LoadScene(sceneIndex);
        }
}
