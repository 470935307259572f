// The start: does the engine's part for the game's scripts in the engine stand-in. Logs in with the user and password
// given, and when that succeeds builds the map and runs a frame (0.1 s) for each line of standard input, whose words
// name the keys pressed in that frame (space, e).
using System;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Drives the game's scripts through the stub Engine's single scene, where time moves only when
// Engine.Step is called, so the order here matters. The login objects are stepped until ready and
// then checked through the menu tabs. The player, house, troop and dropped-item trees are then
// built, taken out of the scene and registered by name. The map objects stay in the scene and get
// their first Start in the input loop's first Step.
Environment.SetEnvironmentVariable("WWW_BASE_URL", new AccountServer().Address);
menuTabManager menu = Make("Menu").AddComponent<menuTabManager>();
menu.tabs = new[] { Make("Tab 0"), Make("Tab 1"), Make("Tab 2"), Make("Tab 3"), Make("Tab 4") };
accountLoginManager login = Make("Login").AddComponent<accountLoginManager>();
login.user = Make("User").AddComponent<InputField>();
login.user.text = args[0];
login.pass = Make("Password").AddComponent<InputField>();
login.pass.text = args[1];
while (login.items == null) Engine.Step();
// Calls the accept handler directly, as a click would, then runs three more frames, 0.3 s on the
// stub clock, before the result is checked.
login.Acceptbutton();
for (int i = 0; i < 3; i++) Engine.Step();
// Tab 3 being active is the only success test; otherwise the program ends before any map or input.
if (!menu.tabs[3].activeSelf) return;

PhotonNetwork.CurrentRoom = new Room();
PhotonNetwork.CurrentRoom.CustomProperties["mapSelected"] = "Island";
SceneManager.LoadScene("Island");

// Prefabs, by the names the scripts instantiate them by.
GameObject player = Make("Player");
player.AddComponent<PhotonView>();
player.AddComponent<playerMovement>();
// FindGameObjectWithTag searches only the scene, so once this tree is made a prefab below,
// MainCamera is found only on a spawned player's camera.
Make("Camera", player).AddComponent<buildingInteraction>().gameObject.tag = "MainCamera";
biomeDetector detector = player.AddComponent<biomeDetector>();
detector.winterob = Make("Snow", player);
detector.beachob = Make("Waves", player);
detector.riverob = Make("Stream", player);
detector.alpineob = Make("Wind", player);
Make("Head", player).AddComponent<clothingAnchr>().anchor = ClothingAnchor.h;
clothingTemplate none = new clothingTemplate(), hat = new clothingTemplate { clothingID = 1, prefab = Make("Hat") };
Make("Brim", hat.prefab).AddComponent<clothingPart>().anchor = ClothingAnchor.h;
Engine.Prefab(hat.prefab);
player.AddComponent<clothingDictionary>().dictionary = new[] { null, hat };
player.AddComponent<clothingManager>().currentSelection = new clothingManager.clothingSelection { head = hat, body = none, pants = none, feet = none };

GameObject house = Make("House");
house.AddComponent<PhotonView>();
GameObject building = Make("Building", house);
house.AddComponent<worldBuildingController>().buildings = new[] { building.AddComponent<worldBuildingManager>() };
building.GetComponent<worldBuildingManager>().hp = 100;
building.AddComponent<entityHealth>();
Audible(building);
SyncedDoor door = building.AddComponent<SyncedDoor>();
door.anim = building.AddComponent<Animator>();
door.animBool = "open";
door.open = new AudioClip { name = "door open" };
door.close = new AudioClip { name = "door close" };
GameObject doorway = Make("Door", building, new Vector3(0, 1, 3));
doorway.AddComponent<syncedDoorDoor>();
// The box is centred on the doorway: with the house at the origin it spans x -1 to 1, y 0 to 2 and
// z 2.9 to 3.1.
doorway.AddComponent<Collider>().size = new Vector3(2, 2, 0.2f);

GameObject troop = Make("Troop");
troop.AddComponent<PhotonView>();
troop.AddComponent<enemyNpcBrain>();
troop.AddComponent<Animator>();
troop.AddComponent<NavMeshAgent>();
GameObject dropped = Make("DroppedItem");
dropped.AddComponent<droppedItem>();
// Engine.Prefab takes each tree out of the scene and returns it unchanged; none of them has run,
// since no Step happens between building them and this line.
foreach (GameObject prefab in new[] { player, house, troop, dropped }) PhotonNetwork.Prefabs[prefab.name] = Engine.Prefab(prefab);

// The map.
GameObject client = Make("Client");
client.AddComponent<PhotonView>();
client.AddComponent<spawnPlayer>();
foreach (float x in new[] { 0f, 20f })
{
    Make("Spawn", null, new Vector3(x, 0, 0)).AddComponent<spawnPos>();
    buildingManager site = Make("Site", null, new Vector3(x, 0, 0)).AddComponent<buildingManager>();
    site.prefabName = "House";
}
stormManager weather = Audible(Make("Weather")).AddComponent<stormManager>();
weather.lightning = Make("Lightning");
weather.lightning.SetActive(false);
weather.clip = new AudioClip { name = "thunder" };
weather.min = 1;
weather.max = 3;
weather.length = 0.5f;
expandStromShieldButton button = Make("Shield Button", null, new Vector3(0, 0, -30)).AddComponent<expandStromShieldButton>();
button.storm = Make("Shield Storm");
button.cyclones = new[] { Make("Cyclone", null, new Vector3(-10, 0, -40)), Make("Cyclone", null, new Vector3(10, 0, -40)) };
button.pyramid = Make("Pyramid", null, new Vector3(0, 0, -50));
button.pyramid.AddComponent<Animator>();
button.table = new[] { new expandStromShieldButton.troop { name = "Troop", amt = 2 } };
button.waitTime = 2;
// Step and FindObjectsOfType skip inactive objects, so these stay idle until something activates
// them.
foreach (GameObject hidden in new[] { button.storm, button.cyclones[0], button.cyclones[1] }) hidden.SetActive(false);

for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    // Words match KeyCode ignoring case, so "space" or "E" work and any other word makes
    // Enum.Parse throw, ending the program; a blank line still runs one frame with no keys.
    foreach (string key in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) Input.Press(Enum.Parse<KeyCode>(key, true));
    Engine.Step();
}

static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
{
    GameObject made = new GameObject(name);
    made.transform.SetParent(parent?.transform);
    // The position is an offset from the parent's world position, or from the origin without a
    // parent: (0, 1, 3) under a parent at (20, 0, 0) gives (20, 1, 3).
    made.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + position;
    return made;
}

static GameObject Audible(GameObject obj)
{
    obj.AddComponent<reloadAudio>();
    obj.AddComponent<AudioSource>();
    return obj;
}
