/*
 * Turns left clicks in the room into a chosen destination. Each click is raycast into the 2D
 * scene, and a hit on an object tagged Closet, Window or Nightstand sets sceneToLoad to 1, 2 or 3
 * and fires the animator's Clicked trigger. LoadScene then loads whichever index was last chosen;
 * the click itself loads nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseHover : MonoBehaviour
{
    public MonstersDefeatedTracker tracker;
    private MonstersDefeatedTracker trackerForDisabling;
    private Vector3 mousePosition;
    RaycastHit2D raycastHit2d;
    Transform clickObject;
    public GameObject closetCollider; 
    public GameObject windowCollider; 
    public GameObject nightstandCollider; 
    private int sceneIndex;
    public SpriteRenderer spriteRenderer;
    public int sceneToLoad;
    public Animator animator;
    private bool disableSpider;
    private bool disableClown;
    private bool disableNeedles;
    // Start is called before the first frame update
    void Start()
    {
        // Copies the three defeat flags once at start, so flags set later in this scene are not
        // picked up.
        trackerForDisabling = tracker.GetComponent<MonstersDefeatedTracker>();
        disableSpider = trackerForDisabling.disableSpider();
        disableClown = trackerForDisabling.disableClown();
        disableNeedles = trackerForDisabling.disableNeedles();
    }

    // Update is called once per frame
    void Update()
    {
        mousePosition = Input.mousePosition;
        if(Input.GetMouseButtonDown(0)) {
            MouseWasClicked();
        }

    }

    public void LoadScene() {
        SceneManager.LoadScene(sceneToLoad);
    }

    private void MouseWasClicked() {
        // Needs a camera tagged MainCamera; the 2D raycast starts at the clicked point and reports
        // the first collider along the ray's direction.
        Ray ray = Camera.main.ScreenPointToRay(mousePosition);
        raycastHit2d = Physics2D.Raycast(ray.origin, ray.direction);
        // RaycastHit2D converts to true only when a collider was hit, so a miss leaves clickObject
        // null and the click is ignored.
        clickObject = raycastHit2d ? raycastHit2d.collider.transform : null;

        if(clickObject) {
            if(clickObject.tag == "Closet") {
                Debug.Log("Closet");
                sceneToLoad = 1;
                animator.SetTrigger("Clicked");
            } else if(clickObject.tag == "Window") {
                Debug.Log("Window");
                sceneToLoad = 2;
                animator.SetTrigger("Clicked");
            } else if(clickObject.tag == "Nightstand") {
                Debug.Log("Nightstand");
                sceneToLoad = 3;
                animator.SetTrigger("Clicked");
            }
        }

    }
}
