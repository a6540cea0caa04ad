// The host's part, as Unity does it: builds the scene, sends Awake then Start, and turns each typed
// device command or trigger contact into the scripts' messages, then runs one frame and prints one
// status line, the stand-in for the screen.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;

// Runs one scene for the whole input: each line read from standard input is one command, and each
// gets exactly one printed line back, until the input ends.
Scene scene = new Scene();
string line;
while ((line = System.Console.ReadLine()) != null)
{
    System.Console.WriteLine(scene.Run(line));
}

/// <summary>
/// Owns every object of the game and the handles that commands need. Players keeps the joined
/// players in join order, and a command's number is matched against their playerIndex, not against
/// their place in this list.
/// </summary>
public class Scene
{
    public readonly GameManager Manager;
    public readonly PlayersInputManager Inputs;
    public readonly PlayerInputManager Joining;
    public readonly Rocket[] Rockets;
    public readonly SparePartsPool Pool;
    public readonly List<PlayerInput> Players = new List<PlayerInput>();

    /// <summary>
    /// Only objects made through Make land here, so only they get Awake and Start. The player and
    /// part prefabs are built with new GameObject and stay out.
    /// </summary>
    private readonly List<GameObject> objects = new List<GameObject>();

    public Scene()
    {
        GameObject camera = Make("Main Camera", null, 0f);
        // The tag is what Camera.main searches for.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);

        // Prefabs: fuera de la escena, no reciben Awake ni Start.
        GameObject player = new GameObject("Player");
        player.AddComponent<PlayerInput>();
        player.AddComponent<PlayerInputController>();
        player.AddComponent<Collider>();
        // The Model is the player's first child. Status reads its y rotation as the player's turn,
        // and a picked part lands after it as child 1.
        new GameObject("Model").transform.SetParent(player.transform);
        GameObject[] parts = new[] { "Engine", "Wing", "Fuel Tank" }.Select(MakePart).ToArray();

        GameObject manager = Make("GameManager", null, 0f);
        Manager = manager.AddComponent<GameManager>();
        Inputs = manager.AddComponent<PlayersInputManager>();
        Joining = manager.AddComponent<PlayerInputManager>();
        Joining.playerPrefab = player;
        // Set writes the private serialized fields through reflection before Awake and Start are
        // sent, so each script already has them when it starts up.
        Set(Inputs, "yellowSpawnPoints", new[] { Make("Yellow Spawn", null, -3f).transform });
        Set(Inputs, "blueSpawnPoints", new[] { Make("Blue Spawn", null, 3f).transform });

        // Yellow is index 0 and Blue is index 1. The rocket command picks a rocket by that index.
        Rockets = new[] { MakeRocket(Teams.Yellow, -6f), MakeRocket(Teams.Blue, 6f) };

        GameObject pool = Make("SparePartsPool", null, 0f);
        Pool = pool.AddComponent<SparePartsPool>();
        Set(Pool, "partsPrefabs", parts);
        // Made under the pool at world (0, 3, 0). With the pool at the origin, a spawned part
        // shows as at (0.00, 3.00, 0.00).
        Set(Pool, "spawnPoint", Make("Spawn Point", pool, 0f, 3f));

        Set(Manager, "inputManager", Inputs);
        // Three deliveries end the match, and the tests count on that.
        Set(Manager, "amountForWin", 3);
        Set(Manager, "rockets", Rockets);
        Set(Manager, "sparePool", Pool);

        // Every object gets Awake before any object gets Start, and each pass runs in creation
        // order: camera, manager, the two spawns, each rocket followed by its ship parts, then the
        // pool and its spawn point.
        foreach (string message in new[] { "Awake", "Start" })
        {
            objects.ForEach(go => go.SendMessage(message));
        }
    }

    // Un comando, un cuadro y una linea de estado; un comando erroneo solo dice que lo es.
    public string Run(string line)
    {
        // A run of spaces counts as one separator, so "move  0 1 0" still gives four words.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // The second word, when it is an integer, names a joined player by playerIndex. A missing,
        // bad or unknown index leaves player null, which fails every guarded case that needs a
        // player and drops the line to default.
        PlayerInput player = words.Length > 1 && int.TryParse(words[1], out int index) ? Players.Find(p => p.playerIndex == index) : null;
        // An empty or blank line gives null here and lands in default.
        switch (words.FirstOrDefault())
        {
            case "join" when words.Length == 1:
                // This is null while joining is off, and the frame and status line still follow.
                PlayerInput joined = Joining.JoinPlayer();
                if (joined != null)
                {
                    Players.Add(joined);
                }
                break;

            case "leave" when player != null && words.Length == 2:
                Players.Remove(player);
                Joining.LeavePlayer(player);
                break;

            // Both numbers parse with the invariant culture, so "0.5" uses a dot as the decimal
            // mark whatever the machine's locale.
            case "move" when player != null && words.Length == 4 && Number(words[2], out float x) && Number(words[3], out float y):
                player.gameObject.SendMessage("OnMovement", new InputValue(new Vector2(x, y)));
                break;

            case "button" when player != null && words.Length == 3 && int.TryParse(words[2], out int button) && button >= 1 && button <= 4:
                // "button 0 3" sends OnButton3 to player 0's components, carrying an InputValue of
                // 1.
                player.gameObject.SendMessage($"OnButton{button}", new InputValue(1f));
                break;

            case "pick" when player != null && words.Length == 2:
                // This is the pool's current part, whether it lies on the field or is held. With
                // none, the command ends early and no frame runs.
                GameObject part = SparePart();
                if (part == null)
                {
                    return "no spare part in the field";
                }
                Touch(player.gameObject, part);
                break;

            case "rocket" when player != null && words.Length == 3 && (words[2] == "yellow" || words[2] == "blue"):
                GameObject rocket = Rockets[words[2] == "yellow" ? 0 : 1].gameObject;
                // The player goes first, then each direct child that has a Collider, such as a
                // carried part, and each one touches the rocket in turn. The Model child has no
                // Collider and is left out.
                List<GameObject> colliders = Children(player.transform).Where(go => go.GetComponent<Collider>() != null).Prepend(player.gameObject).ToList();
                colliders.ForEach(go => Touch(go, rocket));
                break;

            default:
                // Unknown or malformed lines return here before the frame, so they change nothing.
                return $"not a command, or a bad number: {line}";
        }
        // Each accepted command runs one frame before the status line is built.
        Frame.Run();
        return Status();
    }

    /// <summary>
    /// Builds six fields joined by " | ": state, joining, score, rockets, part and players. The
    /// tests index into this order.
    /// </summary>
    public string Status()
    {
        GameObject part = SparePart();
        // A part counts as held only when its parent carries a PlayerInput.
        PlayerInput holder = part == null ? null : part.transform.parent?.GetComponent<PlayerInput>();
        string spare = part == null ? "none" : $"{part.name} at {part.transform.position} " + (holder == null ? "on field" : $"held by {holder.playerIndex}");
        // Each rocket shows its team, then its active children over all its children, as in
        // "Yellow 1/3".
        string rockets = string.Join(" ", Rockets.Select(r => $"{Get(r, "currentTeam")} {Children(r.transform).Count(go => go.activeSelf)}/{r.transform.childCount}"));
        // Each player shows as index:turn, where turn is the Model child's y angle, as in "0:50".
        string players = string.Join(" ", Players.Select(p => $"{p.playerIndex}:{p.transform.GetChild(0).localRotation.eulerAngles.y}"));
        return $"state {Get(Manager, "currentGameState")} | joining {(Joining.joiningEnabled ? "on" : "off")} | score Yellow {Get(Manager, "scoreYellow")} Blue {Get(Manager, "scoreBlue")} | rockets {rockets} | part {spare} | players {players}";
    }

    private GameObject SparePart() => (GameObject)Get(Pool, "currentPart");

    // Contacto de triggers: OnTriggerEnter en ambos lados.
    private static void Touch(GameObject a, GameObject b)
    {
        // Each side gets the other side's Collider, so an object without one passes null.
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
    }

    /// <summary>
    /// Walks only direct children, not grandchildren.
    /// </summary>
    private static IEnumerable<GameObject> Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject);

    private static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>
    /// The position is set after the parent, so x and y are world coordinates. Registering the
    /// object here gives it Awake and Start.
    /// </summary>
    private GameObject Make(string name, GameObject parent, float x, float y = 0f)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.position = new Vector3(x, y, 0f);
        objects.Add(go);
        return go;
    }

    private static GameObject MakePart(string name)
    {
        // Not registered in objects, so the prefab gets no Awake or Start. The tag marks it as a
        // spare part.
        GameObject part = new GameObject(name) { tag = "SpareParts" };
        part.AddComponent<Part>();
        part.AddComponent<Collider>();
        return part;
    }

    private Rocket MakeRocket(Teams team, float x)
    {
        GameObject go = Make($"Rocket {team}", null, x);
        go.AddComponent<Collider>();
        Rocket rocket = go.AddComponent<Rocket>();
        // Adds three ship parts as children at heights 1, 2 and 3. Status counts how many of them
        // are active out of 3.
        Set(rocket, "shipParts", Enumerable.Range(1, 3).Select(i => Make($"Ship Part {i}", go, x, i)).ToArray());
        Set(rocket, "currentTeam", team);
        return rocket;
    }

    // Los campos [SerializeField], como Unity al cargar la escena.
    private static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    private static void Set(object target, string name, object value) => Field(target, name).SetValue(target, value);

    private static object Get(object target, string name) => Field(target, name).GetValue(target);
}
