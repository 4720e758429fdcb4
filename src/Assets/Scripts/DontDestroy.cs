/*
 * Keeps the first object registered for each objectIndex alive across scene loads and destroys
 * later copies; objectIndex must be 0 to 3 to fit the four-slot static array.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public int objectIndex;

    private static GameObject[] persistentGameObjects = new GameObject[4];

    private void Awake() {
        if(persistentGameObjects[objectIndex] == null) {
            persistentGameObjects[objectIndex] = this.gameObject;
            DontDestroyOnLoad(this.gameObject);
        } else if(persistentGameObjects[objectIndex] != this.gameObject) {
            Destroy(this.gameObject);
        }

    }
}
