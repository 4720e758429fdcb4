using UnityEngine;

public class SoundHandler : MonoBehaviour
{
    public AudioSource theme;
    public AudioSource jumpscare;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ChangeMusic();
    }

    /// <summary>
    /// The theme restarts only after the jumpscare has finished and the theme itself has stopped.
    /// </summary>
    public void ChangeMusic() {
        if(jumpscare.isPlaying) {
            return;
        } else if(theme.isPlaying == false) {
            theme.Play();
        }
    }
}
