// The scenes in build order, laid out in code: what a scene file and its inspector values would
// hold (objects, components, field values, which button calls which method). Art and sounds are
// blank placeholders.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Stands in for the EventTrigger a scene puts on a pedal or an arrow: press calls down, release up.
public class Pedal : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Hold sets these; Program's down and up commands reach them through the pointer handlers.
    /// </summary>
    public UnityAction down;
    public UnityAction up;
    public void OnPointerDown(PointerEventData eventData) => down();
    public void OnPointerUp(PointerEventData eventData) => up();
}

static class Scenes
{
    static readonly string[] clips = { "click", "Select", "coin", "crash", "ambient", "pedal", "brake", "stop", "start",
        "transmission_d", "transmission_r", "horn", "reverse", "engineOn", "engineOff" };

    /// <summary>
    /// The flag is static, so it outlives Engine.Reset, and a second Program.Start adds no
    /// duplicate scenes.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        // Build order gives the indices: Menu 0, Select 1, Preloader 2, city0 3, city1 4. city0
        // and city1 share one layout.
        SceneManager.AddToBuild("Menu", MenuScene);
        SceneManager.AddToBuild("Select", SelectScene);
        SceneManager.AddToBuild("Preloader", PreloaderScene);
        SceneManager.AddToBuild("city0", CityScene);
        SceneManager.AddToBuild("city1", CityScene);
    }

    /// <summary>
    /// A child of a RectTransform parent gets a RectTransform too, so a whole UI tree is
    /// rect-based. Position is in world space, and a null parent makes a root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = parent != null && parent.transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// With no parent, a fresh root named Canvas with a RectTransform is made, and the named object
    /// hangs under it.
    /// </summary>
    static GameObject Canvas(string name, GameObject parent = null) => Make(name, parent ?? new GameObject("Canvas", typeof(RectTransform)));

    /// <summary>
    /// The object is deactivated while the scene is still being built, so its behaviours are not
    /// awoken at load and wait until something shows it.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject go = Make(name, parent);
        go.SetActive(false);
        return go;
    }

    static GameObject Picture(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Image>().sprite = Blank(name);
        return go;
    }

    static Button Click(string name, GameObject parent, UnityAction call = null)
    {
        Button button = Picture(name, parent).AddComponent<Button>();
        // Without a call, the Button gets no listener here.
        if (call != null) button.onClick.AddListener(call);
        return button;
    }

    static void Hold(string name, GameObject parent, UnityAction down, UnityAction up)
    {
        Pedal pedal = Picture(name, parent).AddComponent<Pedal>();
        pedal.down = down;
        pedal.up = up;
    }

    /// <summary>
    /// The text child is named after its parent: Label on Privacy makes Privacy_text, whose L18n
    /// key is PrivPolice.
    /// </summary>
    static void Label(GameObject parent, string key)
    {
        GameObject go = Make(parent.name + "_text", parent);
        go.AddComponent<Text>();
        go.AddComponent<L18n>().key = key;
    }

    static Sprite Blank(string name)
    {
        // The sprite is a 100 by 100 texture with its pivot at the centre.
        Sprite sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static void MenuScene()
    {
        // The SoundController starts with an empty source list and one clip per name in clips.
        SoundController sound = Make("SoundController").AddComponent<SoundController>();
        sound.src = new List<AudioSource>();
        // 8000 samples at 8000 Hz, mono, makes each clip one second long.
        sound.clip = clips.Select(c => AudioClip.Create(c, 8000, 1, 8000, false)).ToList();
        Make("ShowUnityAd").AddComponent<ShowUnityAd>();
        GameObject canvas = Canvas("menu");
        // The logo carries a second sprite, logo_ru, for ImageLocalizer.
        Picture("logo", canvas).AddComponent<ImageLocalizer>().russian = Blank("logo_ru");
        MainMenuControll menu = canvas.AddComponent<MainMenuControll>();
        // The menu buttons get no calls here; MainMenuControll receives them through its fields.
        menu._Do = Click("Play", canvas);
        menu._More = Click("More", canvas);
        menu._PrivPolice = Click("Privacy", canvas);
        Label(menu._PrivPolice.gameObject, "PrivPolice");
        menu._rate = Click("Rate", canvas);
    }

    static void SelectScene()
    {
        GameObject canvas = Canvas("select");
        for (int i = 0; i < 2; i++)
        {
            // There are two level tiles, numbered 0 and 1 in numberBag. Only city1 starts locked,
            // and each tile has a lock child.
            Selector level = Picture("city" + i, canvas).AddComponent<Selector>();
            level.numberBag = i;
            level.isLock = i == 1;
            level.lockObject = Make("lock", level.gameObject);
        }
        GameObject choice = Make("CarSelector", canvas);
        choice.AddComponent<CarSelector>();
        for (int i = 0; i < 3; i++)
            Toogle("car" + i, choice, typetoogle.car, i, i == 2);
        for (int i = 0; i < 2; i++)
            Toogle("cityToogle" + i, choice, typetoogle.city, i, false);
        // The ad offer's window starts hidden, and its description and its yes and no labels are
        // keyed for L18n.
        popup offer = Make("popup", canvas).AddComponent<popup>();
        offer.window = Hidden("window", offer.gameObject);
        Label(offer.window, "ShowAdDesc");
        offer.yes = Click("yes", offer.window);
        Label(offer.yes.gameObject, "do");
        offer.no = Click("no", offer.window);
        Label(offer.no.gameObject, "close");
        Click("back", canvas).gameObject.AddComponent<BackHandler>().Index = 0;
    }

    static void Toogle(string name, GameObject parent, typetoogle type, int number, bool locked)
    {
        CarToogle toogle = Click(name, parent).gameObject.AddComponent<CarToogle>();
        toogle.thisType = type;
        toogle.number = number;
        // A locked toggle starts at lock and any other at notSelected; selected is never set here.
        toogle.status = locked ? ToogleStatus.@lock : ToogleStatus.notSelected;
        toogle.SelectedObject = Make("selected", toogle.gameObject);
        toogle.LockObject = Make("lock", toogle.gameObject);
    }

    static void PreloaderScene()
    {
        GameObject loading = Canvas("loading");
        loading.AddComponent<Text>();
        loading.AddComponent<L18n>().key = "loading";
        // Preloader's Start asks for the scene GlobalObserver holds, and that load runs in the
        // next frame.
        loading.AddComponent<Preloader>();
    }

    static void CityScene()
    {
        GameObject main = Make("MainCamera");
        // The camera object carries both controllers, which the buttons below call.
        MainController controller = main.AddComponent<MainController>();
        ScreenController screens = main.AddComponent<ScreenController>();
        main.AddComponent<Camera>();
        controller.engineOnSprite = Blank("engine_on");
        controller.engineOffSprite = Blank("engine_off");
        controller.wheelOnSprite = Blank("wheel_on");
        controller.wheelOffSprite = Blank("wheel_off");
        controller.accOnSprite = Blank("acc_on");
        controller.accOffSprite = Blank("acc_off");
        controller.arrowOnSprite = Blank("arrows_on");
        controller.arrowOffSprite = Blank("arrows_off");

        controller.Cars = new List<CarController>();
        for (int i = 0; i < 3; i++)
        {
            // Each of the three cars is hidden, tagged Player, and has hidden brake and reverse
            // lights and a collider of radius 1.5. Being hidden, their behaviours stay asleep at
            // load.
            GameObject body = Hidden("car" + i, null);
            body.tag = "Player";
            CarController car = body.AddComponent<CarController>();
            car.stopLights = Hidden("brake_lights", body);
            car.backLights = Hidden("reverse_lights", body);
            Make("car_body", body);
            body.AddComponent<ResetPosition>();
            body.AddComponent<Collider>().radius = 1.5f;
            controller.Cars.Add(car);
        }

        GameObject menu = screens.gameMenu = Canvas("gameMenu");
        Click("engine", menu, controller.CheckEnngine);
        // icon_wheel, icon_acc and icon_arrows pass 1, 2 and 3 to ChangeType.
        Click("icon_wheel", menu, () => controller.ChangeType(1));
        Click("icon_acc", menu, () => controller.ChangeType(2));
        Click("icon_arrows", menu, () => controller.ChangeType(3));
        // The lever is a Button with a leverHandler that holds its two marker children, both lever
        // sprites and the Button's own Image.
        leverHandler lever = Click("lever", menu, controller.CheckLever).gameObject.AddComponent<leverHandler>();
        lever.lD = Make("lever_d", lever.gameObject);
        lever.lR = Make("lever_r", lever.gameObject);
        lever.LDSprite = Blank("lever_D");
        lever.LRSprite = Blank("lever_R");
        lever.LImage = lever.GetComponent<Image>();
        GameObject steer = Make("icons_steer", menu);
        // Left and right act while held: a press calls the Down method and a release calls the Up
        // one.
        Hold("left", steer, controller.LeftDown, controller.LeftUp);
        Hold("right", steer, controller.RightDown, controller.RightUp);
        Picture("wheel", menu, 1000, 200).AddComponent<Wheel>();
        for (int i = 0; i < 3; i++)
        {
            // Three hidden cabins are made, each with speed and tacho arrows and an inner wheel.
            GameObject cabin = Hidden("cabin" + i, menu);
            Picture("speed_arrow", cabin);
            Picture("taho_arrow", cabin);
            Picture("wheel_inner", cabin);
        }
        Hold("gas", menu, controller.GasDown, controller.GasUp);
        Hold("brake", menu, controller.StopDown, controller.StopUp);
        Click("camera", menu, controller.ChangeCam);
        Click("horn", menu, controller.beepButton);
        Click("back", menu, screens.Back);
        radarRotator radar = Picture("radar", menu).AddComponent<radarRotator>();
        // This cast holds because radar_line sits under the menu canvas and so was made with a
        // RectTransform.
        radar.radarLineRect = (RectTransform)Picture("radar_line", radar.gameObject).transform;

        controller.cameraFollow = Make("cameraRig").AddComponent<CameraFolowTarger>();
        controller.cameraIn = Make("cameraIn");
        controller.map1 = Hidden("map1", null);

        Pointer coins = Make("Pointer").AddComponent<Pointer>();
        coins.ActualObjectlist = new List<pointer>();
        // There are five coin points: four at 20 units out along an axis and one on a diagonal.
        Vector3[] spots = { new Vector3(0, 0, 20), new Vector3(20, 0, 0), new Vector3(-20, 0, 0), new Vector3(0, 0, -20), new Vector3(20, 0, 20) };
        for (int i = 0; i < spots.Length; i++)
            coins.ActualObjectlist.Add(new pointer { ActualPoints = Make("point" + i, null, spots[i].x, spots[i].y, spots[i].z) });
        // Prefab keeps the coin out of the hierarchy, so Find misses it and its behaviours stay
        // unwoken; a clone is made with the prefab flag cleared.
        GameObject coin = Engine.Prefab(Make("coin"));
        coin.AddComponent<CashTrigger>();
        Collider trigger = coin.AddComponent<Collider>();
        trigger.isTrigger = true;
        coins.CoinPrefab = new List<GameObject> { coin };

        // The arrow floats 2 units up, with a Rigidbody and ArrowRotation.
        GameObject arrow = Make("arrow", null, 0, 2, 0);
        arrow.AddComponent<Rigidbody>();
        arrow.AddComponent<ArrowRotation>();

        for (int i = 0; i < 2; i++)
        {
            // Two NPC cars tagged Car each loop a 20 by 30 rectangle. npc0 goes through (60,60),
            // (60,90), (80,90) and (80,60), npc1 runs 40 further along x, and each starts on its
            // first point.
            GameObject npc = Make("npc" + i, null, 60 + 40 * i, 0, 60);
            npc.tag = "Car";
            WayPintCars way = npc.AddComponent<WayPintCars>();
            way.points = new[] { new Vector3(60 + 40 * i, 0, 60), new Vector3(60 + 40 * i, 0, 90), new Vector3(80 + 40 * i, 0, 90), new Vector3(80 + 40 * i, 0, 60) };
            // PathSplines follows way's points, and CarNPCHandl gets that path.
            PathSplines path = npc.AddComponent<PathSplines>();
            path.way = way;
            npc.AddComponent<CarNPCHandl>().path = path;
            npc.AddComponent<Collider>().radius = 1.5f;
        }

        Make("SoundManager").AddComponent<SoundManager>();
        GameObject road = Make("road");
        // The road lies flat: it is turned 90 degrees about x.
        road.transform.eulerAngles = new Vector3(90, 0, 0);
        road.AddComponent<SpriteRenderer>().sprite = Blank("road");
        road.AddComponent<RepeatImage>();
    }
}
