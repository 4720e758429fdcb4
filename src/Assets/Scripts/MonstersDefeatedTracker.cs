/*
 * Records monster defeats in DialogManager's static flags and, every frame, deactivates the
 * collider object of each defeated monster, so MouseHover's raycast no longer hits it.
 * DialogManager calls addCount plus one defeat method on a win, and MouseHover reads the flags
 * through the disable methods.
 */
using UnityEngine;

public class MonstersDefeatedTracker : MonoBehaviour
{
    /// <summary>
    /// Per-instance count raised by addCount; it is not static, so it only counts calls made on
    /// this component.
    /// </summary>
    private int numberOfDefeated;
    private bool allDefeated;
    public bool spiderDefeated;
    public bool clownDefeated;
    public bool needlesDefeated;
    public GameObject closetCollider;
    public GameObject windowCollider;
    public GameObject nightstandCollider;


    // Start is called before the first frame update

    void Start()
    {
        Debug.Log("Monster defeated start");
    }

    // Update is called once per frame

    void Update()
    {
        // Null checks let a scene leave any collider unassigned; because the checks repeat every
        // frame, a flag set by another scene's dialog hides the object as soon as this scene runs.
        if(closetCollider != null && DialogManager.spiderDefeated == true) {
            closetCollider.gameObject.SetActive(false);
            

        }
        if(windowCollider != null && DialogManager.clownDefeated == true) {
            windowCollider.gameObject.SetActive(false);
            Debug.Log("disabled window");
        }
        
        if(nightstandCollider != null && DialogManager.needlesDefeated == true) {
            nightstandCollider.gameObject.SetActive(false);
        }

        if (numberOfDefeated == 3) {
            Debug.Log("Win");
        }
    }

    void CheckIfExplored(bool isDefeated) {
        
    }

    public void addCount() {
        Debug.Log("Plus one");
        numberOfDefeated += 1;
    }
    public void spiderDefetead() {
        Debug.Log("Spider down!");
        DialogManager.spiderDefeated = true;
    }
    
    public void clownDefetead() {
        Debug.Log("Get clowned on");
        DialogManager.clownDefeated = true;

    }    
    public void needlesDefetead() {
        Debug.Log("Yikes");
        DialogManager.needlesDefeated = true;
    }
    public bool disableSpider() {
        return DialogManager.spiderDefeated;
    }

    public bool disableClown() {
        return DialogManager.clownDefeated;
    }

    public bool disableNeedles() {
        return DialogManager.needlesDefeated;
    }
}
