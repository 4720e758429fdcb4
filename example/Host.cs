// The console host: does Unity's part for the game on the stand-in in stubs/. It builds each scene from the
// real scripts, wiring their fields as the inspector would, runs a frame for each command and prints the screen.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Build indexes this by scene: scenes 1 to 3 take their own entry, lose scenes 4 to 6 take the
    /// index minus 3 and win scenes from 7 take the index minus 6, so scene 5 gives monsters[2],
    /// the clown; scene 0 is the main room and reads no entry.
    /// </summary>
    static readonly string[] monsters = { "", "spider", "clown", "needles" };
    /// <summary>
    /// Spelled numbers for the DialogManager field names that Monster sets by reflection, so q = 0,
    /// o = 1 writes choiceOneOptionTwo.
    /// </summary>
    static readonly string[] numbers = { "One", "Two", "Three" };

    public static void Main() {
        NewGame();
        string line;
        // Stops once a script sets quit or the input ends, which ReadLine reports with null.
        while (!Player.quit && (line = Console.ReadLine()) != null) {
            Run(line);
        }
    }

    public static void NewGame() {
        // Player.Play marks every object destroyed, kept ones included, and builds scene 0 through
        // Build, so this also restarts a running game.
        Player.Play(Build);
        Show();
    }

    // press NAME, key NAME, click X Y: one frame; wait N: N frames, a blank line one.
    public static void Run(string command) {
        // Empty entries are dropped, so repeated spaces don't matter; a blank line has no words,
        // falls back to wait and runs one frame.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "wait";
        int x = 0, y = 0, frames = 1;
        if (verb == "press" && words.Length == 2) {
            // Only live buttons on active objects are searched, in build order, so of two buttons
            // with one name the first active one is pressed.
            Button button = Array.Find(Object.FindObjectsOfType<Button>(), b => b.name == words[1]);
            // A missing button prints a message and returns before any frame or Show.
            if (!button) {
                Console.WriteLine("No active button " + words[1]);
                return;
            }
            Player.Frame(button);
        } else if (verb == "key" && words.Length == 2 && Enum.IsDefined(typeof(KeyCode), words[1])) {
            // Enum.IsDefined matches the exact member name, so key r or an unknown key falls
            // through to Unknown command; the frame clears keyDown again.
            Input.keyDown = Enum.Parse<KeyCode>(words[1]);
            Player.Frame();
        } else if (verb == "click" && words.Length == 3 && int.TryParse(words[1], out x) && int.TryParse(words[2], out y)) {
            // The stub camera maps the screen to the world one to one, so x and y are compared
            // with the colliders' positions directly; mouseDown lasts this one frame.
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown = true;
            Player.Frame();
        } else if (verb == "wait" && (words.Length < 2 || words.Length == 2 && int.TryParse(words[1], out frames))) {
            for (int i = 0; i < frames && !Player.quit; i++) {
                Player.Frame();
            }
        } else {
            Console.WriteLine("Unknown command: " + command);
            return;
        }
        Show();
    }

    static void Show() {
        foreach (TextMeshProUGUI text in Object.FindObjectsOfType<TextMeshProUGUI>()) {
            // A text that shares its object with a Button prints as a button, as "[Continue]
            // Continue"; any other prints as "MonsterText: The spider is waiting."
            Console.WriteLine("  " + (text.GetComponent<Button>() ? "[" + text.name + "] " : text.name + ": ") + text.text);
        }
    }

    static void Build(int index) {
        // The tests look for "loaded" to tell when a scene was built.
        Console.WriteLine("-- scene " + index + " loaded");
        if (index == 0) {
            MainRoom();
        } else if (index <= 3) {
            Monster(monsters[index]);
        } else if (index <= 6) {
            Lose(monsters[index - 3]);
        } else {
            Win(monsters[index - 6]);
        }
    }

    static void MainRoom() {
        GameObject trackerObject = Make("Tracker");
        trackerObject.AddComponent<DontDestroy>();
        MonstersDefeatedTracker tracker = trackerObject.AddComponent<MonstersDefeatedTracker>();
        // The three places are children of the tracker's object, so they are kept and destroyed
        // along with it.
        tracker.closetCollider = Place("Closet", 50, trackerObject);
        tracker.windowCollider = Place("Window", 250, trackerObject);
        tracker.nightstandCollider = Place("Nightstand", 450, trackerObject);
        Make("Camera").AddComponent<Camera>();
        Text("Room", "A child's bedroom: the closet, the window, the nightstand.");
        GameObject room = Make("MouseHover");
        MouseHover hover = room.AddComponent<MouseHover>();
        // FindObjectOfType returns the first live one in build order, so a tracker kept from an
        // earlier scene is picked ahead of the copy this room just built.
        hover.tracker = Object.FindObjectOfType<MonstersDefeatedTracker>();
        // Firing the Clicked trigger starts a two-frame clip whose end calls LoadScene on this
        // object's scripts.
        hover.animator = Clip(room, "Clicked", 2, "LoadScene");
        Pause();
    }

    static GameObject Place(string tag, float x, GameObject parent) {
        GameObject place = Make(tag, parent);
        place.tag = tag;
        place.transform.position = new Vector3(x, 50, 0);
        // A hit needs the point to lie within half the size of the center on both axes, so the
        // closet covers x 0 to 100 and y 0 to 100.
        place.AddComponent<Collider2D>().size = new Vector3(100, 100, 0);
        return place;
    }

    static void Monster(string monster) {
        DialogManager dialog = Make("Dialog").AddComponent<DialogManager>();
        dialog.monsterTracker = Object.FindObjectOfType<MonstersDefeatedTracker>();
        dialog.optionContinueImage = Make("DialogBox").AddComponent<Image>();
        dialog.monsterText = Text("MonsterText", "The " + monster + " is waiting.");
        dialog.continueButton = MakeButton("Continue", "Continue");
        // Question q's wrong option is option q.
        for (int q = 0; q < 3; q++) {
            // The option buttons start inactive, so press can't find them until they are
            // activated.
            Button button = MakeButton("Option" + (q + 1), "", false);
            Set(dialog, "option" + numbers[q] + "Button", button);
            Set(dialog, "option" + numbers[q] + "Image", button.GetComponent<Image>());
            Set(dialog, "option" + numbers[q], button.GetComponent<TextMeshProUGUI>());
            Set(dialog, "choice" + numbers[q] + "MonsterText", "The " + monster + " asks question " + (q + 1) + ".");
            for (int o = 0; o < 3; o++) {
                string option = "choice" + numbers[q] + "Option" + numbers[o];
                Set(dialog, option, "Option " + (q + 1) + "." + (o + 1));
                // Only o == q is wrong, so the second question (q = 1) has Option 2.2 as its wrong
                // option.
                Set(dialog, option + "isWrong", o == q);
                Set(dialog, "choice" + numbers[q] + "Answer" + numbers[o], "Answer " + (q + 1) + "." + (o + 1));
            }
        }
        SoundHandler sound = Make("Sound").AddComponent<SoundHandler>();
        sound.theme = Audio("Theme", true);
        sound.jumpscare = Audio("JumpScare", false);
        // The jumpscare starts as the scene is built, so its three frames count from the first
        // frame that follows.
        sound.jumpscare.Play();
        Pause();
    }

    static void Set(DialogManager dialog, string field, object value) {
        // GetField without flags finds public fields only; a name with no such field gives null,
        // and the call then throws.
        typeof(DialogManager).GetField(field).SetValue(dialog, value);
    }

    static void Lose(string monster) {
        MenuHandler menu = Make("Menu").AddComponent<MenuHandler>();
        // Pause is built first, so its Quit comes ahead of the menu's Quit in build order; press
        // Quit reaches the menu's button only while the pause overlay is hidden.
        menu.scriptHacks = Pause();
        // The overlay, the game over text and both menu buttons start hidden, so at first only
        // LoseText shows.
        menu.imageOverlay = Make("Overlay", null, false).AddComponent<Image>();
        menu.loseText = Text("LoseText", "The " + monster + " got you.");
        menu.gameOverText = Text("GameOverText", "Game over", false);
        menu.restartGame = MakeButton("Restart", "Restart", false);
        menu.quitGame = MakeButton("Quit", "Quit", false);
        menu.theme = Audio("Theme", true);
        menu.jumpscare = Audio("JumpScare", false);
        menu.jumpscare.Play();
    }

    static void Win(string monster) {
        GameObject win = Make("Win");
        win.AddComponent<ChangeToMainRoom>();
        // Play starts the five-frame clip at once, with no trigger; when it ends it calls
        // SwitchScene on this object's scripts.
        Clip(win, "", 5, "SwitchScene").Play();
        Text("WinText", "The " + monster + " is gone.");
        Button skip = MakeButton("Skip", "Skip");
        ChangeScene change = skip.gameObject.AddComponent<ChangeScene>();
        skip.onClick.AddListener(() => change.LoadScene(change.sceneIndex));
    }

    // The debug keys and the pause overlay, with its Resume and Quit.
    static GameObject Pause() {
        GameObject hacksObject = Make("Hacks");
        Hacks hacks = hacksObject.AddComponent<Hacks>();
        // The overlay starts inactive and parents the Paused text and both buttons, so
        // activeInHierarchy hides all three until the overlay is shown.
        hacks.pauseOverlay = Make("PauseOverlay", null, false);
        Text("Paused", "Paused", true, hacks.pauseOverlay);
        hacks.resumeGameButton = MakeButton("Resume", "Resume", true, hacks.pauseOverlay);
        hacks.quitGameButton = MakeButton("Quit", "Quit", true, hacks.pauseOverlay);
        return hacksObject;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true) {
        GameObject obj = new GameObject(name);
        // A null parent leaves the object at the root.
        obj.transform.parent = parent?.transform;
        obj.SetActive(active);
        return obj;
    }

    static TextMeshProUGUI Text(string name, string text, bool active = true, GameObject parent = null) {
        TextMeshProUGUI label = Make(name, parent, active).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    // A button whose image and label are on its own object.
    static Button MakeButton(string name, string label, bool active = true, GameObject parent = null) {
        TextMeshProUGUI text = Text(name, label, active, parent);
        // The Image and the Button sit on the label's own object, which is how Show tells a button
        // from a plain text.
        text.gameObject.AddComponent<Image>();
        return text.gameObject.AddComponent<Button>();
    }

    static AudioSource Audio(string name, bool loop) {
        AudioSource source = Make(name).AddComponent<AudioSource>();
        // Lengths are in frames: a looping theme of 20 and a three-frame jumpscare.
        source.length = loop ? 20 : 3;
        source.loop = loop;
        return source;
    }

    static Animator Clip(GameObject obj, string trigger, int length, string clipEvent) {
        Animator animator = obj.AddComponent<Animator>();
        animator.trigger = trigger;
        animator.length = length;
        animator.clipEvent = clipEvent;
        return animator;
    }
}
