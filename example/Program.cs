// The start: the host's part of the engine. It builds the scenes of the build settings in code from the
// game's classes, sends typed commands as PlayerInput's Invoke Unity Events would, runs frames and prints
// what a player would see.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.XInput;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Engine.log = Console.WriteLine;
        Boot();
        Console.WriteLine(Status());
        string line;
        while((line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Status());
        }
    }

    // Build settings: 0 boot, 1 title, 2 level, 3 transition, 4 end; scene 0 loads, then a first frame.
    public static void Boot()
    {
        Engine.Boot(Systems, Title, Level, Transition, EndScene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if(words.Length == 0)
        {
            return;
        }
        switch(words[0])
        {
            case "wait":
                for(int i = int.Parse(words[1]); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "mouse":
                Mouse.current.position.value = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                Engine.Frame();
                break;
            case "pad":
                Gamepad.current = words[1] == "xinput" ? new XInputController() : words[1] == "dualshock" ? new DualShockGamepad() : null;
                Engine.Frame();
                break;
            default:
                // A press: started and performed, one frame, then canceled on release.
                Send(words[0], InputActionPhase.Started);
                Send(words[0], InputActionPhase.Performed);
                Engine.Frame();
                Send(words[0], InputActionPhase.Canceled);
                break;
        }
    }

    // Each action's Unity Events, bound to the handlers on the loaded objects.
    public static void Send(string action, InputActionPhase phase)
    {
        InputAction.CallbackContext ctx = new InputAction.CallbackContext { phase = phase };
        switch(action)
        {
            case "start":
                Each<Start>(c => c.OnStart(ctx));
                Each<End>(c => c.OnStart(ctx));
                break;
            case "edit":
                Each<AfterEdit>(c => c.OnEdit(ctx));
                break;
            case "move":
                Each<MoveBlock>(c => c.LikeToMoveItMoveIt(ctx));
                break;
            case "rotate":
                Each<RotateAxis>(c => c.RotateAroud(ctx));
                break;
            case "restart":
                Each<PlayerController>(c => c.Restart(ctx));
                break;
            case "mute":
                Each<Mute>(c => c.ShutShutShut(ctx));
                break;
        }
    }

    static void Each<T>(Action<T> call) where T : Component
    {
        foreach(T c in Object.FindObjectsOfType<T>())
        {
            call(c);
        }
    }

    public static string Status()
    {
        string s = "scene " + SceneManager.GetActiveScene().buildIndex;
        Each<Mute>(m => s += $" | {m.muteText.text} (volume {AudioListener.volume})");
        Each<ChangeIcons>(c => s += " | icon " + (c.xIcon.activeSelf ? "xinput" : c.psIcon.activeSelf ? "dualshock" : "keyboard"));
        Each<Start1>(c => s += $" | camera {c.Camera.position}" + (Start1.allowInput ? " ready" : ""));
        Each<Follow>(c => s += $" | cursor {c.transform.position}");
        Each<Stamp>(c => s += $" | target {c.transform.position} type {c.type} " + (c.GetComponent<MeshRenderer>().material == c.Correct ? "correct" : c.GetComponent<MeshRenderer>().material == c.Incorrect ? "incorrect" : "unscored"));
        Each<EntitiesMove>(c => s += $" | block x {c.transform.position.x}");
        Each<PlayerController>(c => s += $" | piece {c.transform.position} {c.gameObject.tag} scored {Portal.memCount}/{c.GetComponent<Portal>().memAlloc}");
        Each<Transition1>(c => s += $" | wipe {c.transform.position}");
        Each<Transition2>(c => s += $" | wipe {c.transform.position}");
        return s;
    }

    static GameObject Point(float x, float y, float z, string tag = "Untagged")
    {
        GameObject g = new GameObject();
        g.transform.position = new Vector3(x, y, z);
        g.tag = tag;
        return g;
    }

    static GameObject Box(float x, float y, float z, string tag, bool trigger)
    {
        GameObject g = Point(x, y, z, tag);
        g.AddComponent<Collider>().isTrigger = trigger;
        return g;
    }

    // Sounds and materials are blank placeholders with a name.
    static AudioClip Clip(string name) => new AudioClip { name = name };

    // Parts of the kept systems object, kept with it as Unity keeps its children.
    static GameObject Kept()
    {
        GameObject g = new GameObject();
        Object.DontDestroyOnLoad(g);
        return g;
    }

    static void Systems()
    {
        GameObject systems = new GameObject();
        systems.AddComponent<LoadSystems>();
        Mute mute = systems.AddComponent<Mute>();
        mute.muteText = Kept().AddComponent<TextMeshProUGUI>();
        mute.muteText.text = "Mute";
        ChangeIcons icons = systems.AddComponent<ChangeIcons>();
        icons.psIcon = Kept();
        icons.xIcon = Kept();
        icons.keyIcon = Kept();
    }

    // Title and end: a camera that Start1 moves in; its AudioSource comes first, as Awake reads it.
    static GameObject IntroCamera()
    {
        GameObject camera = Point(0f, 10f, -10f);
        camera.AddComponent<AudioSource>();
        Start1 intro = camera.AddComponent<Start1>();
        intro.Camera = camera.transform;
        intro.endPos = new Vector3(0f, 5f, -5f);
        return camera;
    }

    static void Title()
    {
        GameObject camera = IntroCamera();
        Start start = camera.AddComponent<Start>();
        start.Camera = camera.transform;
        start.endPos = new Vector3(0f, 5f, 0f);
        start.impact = Clip("start");
    }

    static void EndScene()
    {
        GameObject camera = IntroCamera();
        End end = camera.AddComponent<End>();
        end.Camera = camera.transform;
        end.endPos = new Vector3(0f, 5f, 0f);
        end.impact = Clip("end");
    }

    static void Transition()
    {
        Point(-5f, 5f, 0f).AddComponent<Transition1>().endPos = new Vector3(0f, 5f, 0f);
    }

    // The level from above, x -2..3 left to right; the floor under the cursor spans it all.
    //   z  1:  .  .  .  R* D  .    R, U, D, L: arrow tiles; *: the dripping tile
    //   z  0:  .  .  S  U  D  .    S: the piece's start, on an R; T1 lies on the U at (1, 0)
    //   z -1:  .  .  .  P  L  .    T2 lies on the L at (2, -1); P: the portal
    //   z -3:  H  .  X  B  .  B    H: shift handle; X: fail zone at minPos; B: blocks on the MoveId strip
    static void Level()
    {
        Camera camera = Point(0f, 10f, 0f).AddComponent<Camera>();
        for(int x = -2; x <= 3; x++)
        {
            for(int z = -3; z <= 1; z++)
            {
                Box(x, -1f, z, "Untagged", false).layer = 8;
            }
        }

        GameObject cursor = Box(0f, 0f, 0f, "CFR", true);
        cursor.layer = 2;
        Follow follow = cursor.AddComponent<Follow>();
        Engine.Set(follow, "mainCamera", camera);
        Engine.Set(follow, "layerMask", (LayerMask)(1 << 8));
        Engine.Set(cursor.AddComponent<Snap>(), "gridSize", new Vector3(1f, 1f, 1f));

        GameObject input = new GameObject();
        input.AddComponent<RotateAxis>();
        input.AddComponent<MoveBlock>();
        input.AddComponent<AfterEdit>().tool = cursor;

        // T1 is met going right (type 2) after one turn, T2 going down (type 3) after three.
        Target(1f, 0f, 1);
        Target(2f, -1f, 4);

        for(int x = 1; x <= 3; x++)
        {
            Box(x, -0.5f, -3f, "MoveId", true);
        }
        foreach(float x in new[] { 1f, 3f })
        {
            EntitiesMove block = Box(x, 0f, -3f, "Object", false).AddComponent<EntitiesMove>();
            block.maxVal = 3f;
            block.minPos = 0f;
        }
        Box(-2f, 0f, -3f, "Untagged", false).AddComponent<ChangeForMove>();
        Box(0f, 0f, -3f, "Untagged", true).AddComponent<CheckNext>();

        Box(0f, -0.5f, 0f, "MR", true);
        Box(1f, -0.5f, 0f, "MU", true);
        Box(1f, -0.5f, 1f, "MR", true);
        Box(2f, -0.5f, 1f, "MD", true);
        Box(2f, -0.5f, 0f, "MD", true);
        Box(2f, -0.5f, -1f, "ML", true);
        Box(1f, -0.5f, 1f, "Untagged", false).AddComponent<Drip>().dripMass = 2f;
        Box(1f, 0f, -1f, "Portal", true);

        GameObject piece = Box(0f, 0f, 0f, "Player", false);
        piece.AddComponent<AudioSource>();
        PlayerController controller = piece.AddComponent<PlayerController>();
        controller.dot = new GameObject().transform;
        controller.playerC = new GameObject().transform;
        Portal portal = piece.AddComponent<Portal>();
        portal.memAlloc = 2;
        portal.impact = Clip("portal");
        new GameObject().AddComponent<Tagger>().player = piece.transform;

        Point(5f, 5f, 0f).AddComponent<Transition2>().startPos = new Vector3(0f, 5f, 0f);
        Stopper stopper = Point(-4f, 0f, 3f).AddComponent<Stopper>();
        stopper.startPos = new Vector3(-4f, 0f, 3f);
    }

    static void Target(float x, float z, int type)
    {
        GameObject target = Box(x, 0f, z, "Untagged", false);
        target.AddComponent<MeshRenderer>();
        target.AddComponent<AudioSource>();
        Stamp stamp = target.AddComponent<Stamp>();
        stamp.type = type;
        stamp.Correct = new Material { name = "Correct" };
        stamp.Incorrect = new Material { name = "Incorrect" };
        stamp.impact = Clip("impact");
        stamp.impact2 = Clip("impact2");
        target.AddComponent<ChangeForRotate>().impact = Clip("rotate");
    }
}
