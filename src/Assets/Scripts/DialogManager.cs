/*
 * Runs a three-question dialog with a monster. ContinueTask raises a flag, and Update consumes it
 * by calling HandleDialog, which advances the stage and shows the next question. The three button
 * handlers show the chosen reply, count wrong picks, and hide the options until Continue is
 * pressed. The stage and the wrong-answer count are the shared state. Two wrong picks set
 * gameOver, and Update then loads a losing scene; reaching stage 4 credits the monster through
 * MonstersDefeatedTracker and loads a winning scene. Which scenes load depends on the build index
 * this object starts in.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class DialogManager : MonoBehaviour
{
    /// <summary>
    /// Receives addCount and one per-monster defeat call when the dialog is won in scene 1, 2 or 3,
    /// so it must be assigned there.
    /// </summary>
    public MonstersDefeatedTracker monsterTracker;
    public static int monsterIsDefeated;
    /// <summary>
    /// These flags are static, so they outlive this component across scene loads;
    /// MonstersDefeatedTracker sets them on a win and reads them to hide defeated monsters'
    /// colliders.
    /// </summary>
    public static bool spiderDefeated;
    public static bool clownDefeated;
    public static bool needlesDefeated;
    /// <summary>
    /// Set by ContinueTask and consumed by the next Update, so one Continue click advances at most
    /// one stage; the answer handlers also clear it, dropping a Continue press that is still
    /// waiting.
    /// </summary>
    private bool inputGiven;
    /// <summary>
    /// Becomes true once two wrong answers are counted; from then on Update loads the losing scene
    /// instead of advancing the dialog.
    /// </summary>
    private bool gameOver;
    public Animator animator;
    public Image optionOneImage;
    public Image optionTwoImage;
    public Image optionThreeImage;
    public Image optionContinueImage;
    public TextMeshProUGUI monsterText;
    public TextMeshProUGUI optionOne;
    public TextMeshProUGUI optionTwo;
    public TextMeshProUGUI optionThree;
    public Button optionOneButton;
    public Button optionTwoButton;
    public Button optionThreeButton;
    public Button continueButton;

    /// <summary>
    /// Each choice block holds the monster's question, three option labels, a wrong flag per option
    /// and the reply shown for each option; HandleDialog reads the question and labels for its
    /// stage, and the button handlers read the flags and replies.
    /// </summary>
    [Header("Choice One")]
    public string choiceOneMonsterText;
    public string choiceOneOptionOne;
    public bool choiceOneOptionOneisWrong;
    public string choiceOneOptionTwo;
    public bool choiceOneOptionTwoisWrong;
    public string choiceOneOptionThree;
    public bool choiceOneOptionThreeisWrong;
    public string choiceOneAnswerOne;
    public string choiceOneAnswerTwo;
    public string choiceOneAnswerThree;
    [Header("Choice Two")]
    public string choiceTwoMonsterText;
    public string choiceTwoOptionOne;
    public bool choiceTwoOptionOneisWrong;
    public string choiceTwoOptionTwo;
    public bool choiceTwoOptionTwoisWrong;
    public string choiceTwoOptionThree;
    public bool choiceTwoOptionThreeisWrong;
    public string choiceTwoAnswerOne;
    public string choiceTwoAnswerTwo;
    public string choiceTwoAnswerThree;
    [Header("Choice Three")]
    public string choiceThreeMonsterText;
    public string choiceThreeOptionOne;
    public bool choiceThreeOptionOneisWrong;
    public string choiceThreeOptionTwo;
    public bool choiceThreeOptionTwoisWrong;
    public string choiceThreeOptionThree;
    public bool choiceThreeOptionThreeisWrong;
    public string choiceThreeAnswerOne;
    public string choiceThreeAnswerTwo;
    public string choiceThreeAnswerThree;

    /// <summary>
    /// Counts wrong picks across all three stages and is never reset inside this component;
    /// checkIfGameLost turns it into gameOver.
    /// </summary>
    private int wrongAnswersCounter;
    private SceneManager sceneManager;
    /// <summary>
    /// 0 before the first Continue press, 1 to 3 while a question is on screen, and 4 once the
    /// dialog is won; only HandleDialog increments it.
    /// </summary>
    private int stage;
    /// <summary>
    /// Build index captured in Start; 1, 2 and 3 pick which monster is credited and which win or
    /// lose scene loads, and any other index makes both end branches in Update do nothing.
    /// </summary>
    private int currentScene;
    /// <summary>
    /// Written only on the losing path, just before that scene is loaded.
    /// </summary>
    private int sceneToLoad;
    // Start is called before the first frame update

    void Start()
    {
        // Wires each option button to its handler and Continue to the flag that Update polls.
        optionOneButton.onClick.AddListener(ButtonOneTask);
        optionTwoButton.onClick.AddListener(ButtonTwoTask);
        optionThreeButton.onClick.AddListener(ButtonThreeTask);
        continueButton.onClick.AddListener(ContinueTask);
        currentScene = SceneManager.GetActiveScene().buildIndex;

    }

    // Update is called once per frame
    void Update()
    {
        if(!gameOver) {
            // stage < 4 stops further advancing once the dialog is finished, and clearing
            // inputGiven afterwards means one Continue click moves exactly one stage.
            if(inputGiven == true && stage < 4) {
                HandleDialog();
                inputGiven = false;
            }
            // Runs in the same Update call in which HandleDialog moved stage to 4. Example: in
            // scene 1 the spider is counted and flagged defeated and scene 7 loads; scenes 2 and 3
            // do the same for the clown and needles with scenes 8 and 9.
            if(stage >= 4) {
                if(currentScene == 1) {
                    monsterTracker.addCount();
                    monsterTracker.spiderDefetead();
                    SceneManager.LoadScene(7);
                } else if(currentScene == 2) {
                    monsterTracker.addCount();
                    monsterTracker.clownDefetead();
                    SceneManager.LoadScene(8);
                } else if(currentScene == 3) {
                    monsterTracker.addCount();
                    monsterTracker.needlesDefetead();
                    SceneManager.LoadScene(9);
                }
            }
        } else if(gameOver) {
            
            // Losing path: scene 1 maps to 4, 2 to 5 and 3 to 6. Because gameOver is set inside
            // the click handler, this runs on the very next Update, without waiting for Continue.
            if(currentScene == 1) {
                sceneToLoad = 4;
                SceneManager.LoadScene(sceneToLoad);
            } else if(currentScene == 2) {
                sceneToLoad = 5;
                SceneManager.LoadScene(sceneToLoad);
            } else if(currentScene == 3) {
                sceneToLoad = 6;
                SceneManager.LoadScene(sceneToLoad);  
            }
           
        }

    }

    /// <summary>
    /// Only raises the flag; the dialog advances in Update, not inside the click callback.
    /// </summary>
    public void ContinueTask() {
        inputGiven = true;
    }

    /// <summary>
    /// Handles option one for the current stage: shows that option's reply, adds one to the wrong
    /// count if the option is flagged wrong, hides all three options, shows Continue, then
    /// re-evaluates gameOver. Both branches hide the same buttons and differ only in the increment.
    /// A click at stage 0 or 4 matches no branch and does nothing.
    /// </summary>
    public void ButtonOneTask() {
        if(stage == 1) {
            monsterText.text = choiceOneAnswerOne;
            if(choiceOneOptionOneisWrong == true) {
                wrongAnswersCounter += 1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                // Clears a Continue press still waiting for Update, so the reply stays until
                // Continue is clicked again.
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            Debug.Log(wrongAnswersCounter);
            // Example: a wrong pick at stage 1 leaves the count at 1 and gameOver false; a second
            // wrong pick at stage 2 or 3 makes it 2 and gameOver true.
            gameOver = checkIfGameLost(wrongAnswersCounter);
        } else if(stage == 2) {
            monsterText.text = choiceTwoAnswerOne;
            if(choiceTwoOptionOneisWrong == true) {
                wrongAnswersCounter += 1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            gameOver = checkIfGameLost(wrongAnswersCounter);
        } else if(stage == 3) {
            monsterText.text = choiceThreeAnswerOne;
            if(choiceThreeOptionOneisWrong == true) {
                wrongAnswersCounter += 1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            gameOver = checkIfGameLost(wrongAnswersCounter);
        }
    }

    /// <summary>
    /// Same flow as ButtonOneTask, but reads option two's wrong flag and reply for the current
    /// stage.
    /// </summary>
    public void ButtonTwoTask() {
        if(stage == 1) {
            monsterText.text = choiceOneAnswerTwo;
            if(choiceOneOptionTwoisWrong == true) {
                wrongAnswersCounter += 1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            gameOver = checkIfGameLost(wrongAnswersCounter);
        } else if(stage == 2) {
            monsterText.text = choiceTwoAnswerTwo;
             if(choiceTwoOptionTwoisWrong == true) {
                wrongAnswersCounter += 1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            gameOver = checkIfGameLost(wrongAnswersCounter);
        } else if(stage == 3) {
            monsterText.text = choiceThreeAnswerTwo;
            if(choiceThreeOptionTwoisWrong == true) {
                wrongAnswersCounter += 1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            gameOver = checkIfGameLost(wrongAnswersCounter);
        }
    }
    
    /// <summary>
    /// Same flow as ButtonOneTask, but reads option three's wrong flag and reply for the current
    /// stage.
    /// </summary>
    public void ButtonThreeTask() {
       if(stage == 1) {
            monsterText.text = choiceOneAnswerThree;
            if(choiceOneOptionThreeisWrong == true) {
                wrongAnswersCounter +=1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            gameOver = checkIfGameLost(wrongAnswersCounter);
       } else if(stage == 2) {
            monsterText.text = choiceTwoAnswerThree;
            if(choiceTwoOptionThreeisWrong == true) {
                wrongAnswersCounter += 1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            gameOver = checkIfGameLost(wrongAnswersCounter);
       } else if(stage == 3) {
            monsterText.text = choiceThreeAnswerThree;
            if(choiceThreeOptionThreeisWrong == true) {
                wrongAnswersCounter += 1;
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            } else {
                optionOneButton.gameObject.SetActive(false);
                optionTwoButton.gameObject.SetActive(false);
                optionThreeButton.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(true);
                inputGiven = false;
            }
            gameOver = checkIfGameLost(wrongAnswersCounter);
       }
    }

    /// <summary>
    /// Advances stage by one and lays out the next screen; called only from Update, after a
    /// Continue press, while stage was below 4. Continue is hidden first so the player must answer
    /// before advancing again.
    /// </summary>
    void HandleDialog() {
        stage += 1;
        continueButton.gameObject.SetActive(false);
        // Stage 1 shows the option images and fills the first question's labels, but leaves the
        // option buttons' active state as it already is in the scene.
        if(stage == 1) {
            monsterText.text = choiceOneMonsterText;
            optionOneImage.gameObject.SetActive(true);
            optionTwoImage.gameObject.SetActive(true);
            optionThreeImage.gameObject.SetActive(true);
            optionContinueImage.gameObject.SetActive(true);
            optionOne.text = choiceOneOptionOne;
            optionTwo.text = choiceOneOptionTwo;
            optionThree.text = choiceOneOptionThree;
        } else if(stage == 2) {
            // Stages 2 and 3 re-enable the option labels and buttons hidden by the previous
            // answer, then fill in that stage's question and labels.
            monsterText.text = choiceTwoMonsterText;
            optionOne.gameObject.SetActive(true);
            optionTwo.gameObject.SetActive(true);
            optionThree.gameObject.SetActive(true);
            optionOneButton.gameObject.SetActive(true);
            optionTwoButton.gameObject.SetActive(true);
            optionThreeButton.gameObject.SetActive(true);
            continueButton.gameObject.SetActive(false);
            optionOne.text = choiceTwoOptionOne;
            optionTwo.text = choiceTwoOptionTwo;
            optionThree.text = choiceTwoOptionThree;
        } else if(stage == 3) {
            monsterText.text = choiceThreeMonsterText;
            optionOne.gameObject.SetActive(true);
            optionTwo.gameObject.SetActive(true);
            optionThree.gameObject.SetActive(true);
            optionOneButton.gameObject.SetActive(true);
            optionTwoButton.gameObject.SetActive(true);
            optionThreeButton.gameObject.SetActive(true);
            optionOne.text = choiceThreeOptionOne;
            optionTwo.text = choiceThreeOptionTwo;
            optionThree.text = choiceThreeOptionThree;
            continueButton.gameObject.SetActive(false);
        } else if(stage == 4) {
            // Stage 4 hides the option labels and images; Update's stage >= 4 check runs right
            // after this call in the same frame, so the win scene is requested on this same
            // Continue press.
            optionOne.gameObject.SetActive(false);
            optionTwo.gameObject.SetActive(false);
            optionThree.gameObject.SetActive(false);
            optionOneImage.gameObject.SetActive(false);
            optionTwoImage.gameObject.SetActive(false);
            optionThreeImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Two or more wrong answers lose, so across three questions the player may miss at most one.
    /// </summary>
    bool checkIfGameLost(int wrongAnswersCount) {
        return wrongAnswersCount >= 2;
    }


}
