/*
 * Plays the city0 scene through Run's scripted steps (clicks, presses, drags, tilts and waits in
 * seconds) and then checks game state through singletons such as MainController.instance,
 * ScreenController.instance, SoundController.Instance and Pointer.inst. Every test except Language
 * starts with City(), and the helpers below look up menu children, sprite names, sound sources and
 * label texts by name. PlayerPrefs carries the steering mode from one scene load to the next.
 * Language sets LANG before a fresh run and puts it back afterwards, so later tests read English
 * again.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The city jobs, played in the example's city0 scene.
public class CityTests
{
    /// <summary>
    /// Shared start: click Play, then city0, then wait 0.1 s, so the scene has run before any check
    /// reads it.
    /// </summary>
    static void City() => Run.Fresh("click Play", "click city0", "wait 0.1");

    static CarController Car => MainController.instance.car;

    static GameObject Menu(string name) => ScreenController.instance.gameMenu.getChildGameObject(name);

    static Transform Cabin(string name) => Menu("cabin0").getChildGameObject(name).transform;

    static string SpriteOf(string name) => Menu(name).GetComponent<Image>().sprite.name;

    static AudioSource Sound(string name) => SoundController.Instance.src.GetElementAtName(name);

    static string Text(string name) => Run.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Single throws unless exactly one pointer has isInst set, so callers expect one live coin at
    /// a time; the two-coin test filters with Where instead.
    /// </summary>
    static pointer CoinSpot() => Pointer.inst.ActualObjectlist.Single(p => p.isInst);

    [Fact]
    public void Driving()
    {
        City();
        MainController main = MainController.instance;
        // The engine is on 2 s after the start; one click turns it off and shows engine_off.
        Run.Play("wait 2");
        Assert.True(main.engineOn);
        Run.Play("click engine");
        Assert.False(main.engineOn);
        Assert.Equal("engine_off", SpriteOf("engine"));
        // After the second click the sprite reads engine_on at once, but engineOn is still false
        // at 1.9 s and true by 2.1 s, so the restart takes between 1.9 and 2.1 s.
        Run.Play("click engine", "wait 1.9");
        Assert.Equal("engine_on", SpriteOf("engine"));
        Assert.False(main.engineOn);
        Run.Play("wait 0.2");
        Assert.True(main.engineOn);

        Transform car = Car.transform;
        Run.Play("down gas", "wait 1");
        Assert.True(Car.CurrentSpeed > 0);
        Assert.True(car.position.z > 0.5f);
        // Driving straight from the start keeps x at 0 to three decimals, and both cabin needles
        // move into the 1 to 149 degree range.
        Assert.Equal(0, car.position.x, 3);
        Assert.InRange(Cabin("speed_arrow").eulerAngles.z, 1, 149);
        Assert.InRange(Cabin("taho_arrow").eulerAngles.z, 1, 149);

        Run.Play("down left", "wait 0.5", "up left");
        // DeltaAngle maps the yaw into -180..180, so a left turn reads negative: a yaw of 350
        // gives -10. The right turn afterwards only has to raise that value.
        float left = Mathf.DeltaAngle(0, car.eulerAngles.y);
        Assert.True(left < 0);
        Run.Play("down right", "wait 0.5", "up right");
        Assert.True(Mathf.DeltaAngle(0, car.eulerAngles.y) > left);

        float fast = Car.CurrentSpeed;
        Run.Play("up gas", "down brake", "wait 0.2");
        Assert.True(Car.CurrentSpeed < fast);
        Assert.True(Car.stopLights.activeSelf);
        // After the brake is released and 1 s passes, the car is expected to be at rest: speed 0
        // and the same position 0.1 s later.
        Run.Play("up brake", "wait 1");
        Vector3 stopped = car.position;
        Run.Play("wait 0.1");
        Assert.Equal(0, Car.CurrentSpeed);
        Assert.Equal(stopped, car.position);

        // With the lever on R, gas gives a negative speed, back lights and the reverse sound.
        // Letting go of gas and sounding the horn stops the reverse sound.
        Run.Play("click lever", "down gas", "wait 0.5");
        Assert.Equal("lever_R", SpriteOf("lever"));
        Assert.True(Car.CurrentSpeed < 0);
        Assert.True(Car.backLights.activeSelf);
        Assert.True(Sound("reverse").isPlaying);
        Run.Play("up gas", "click horn");
        Assert.False(Sound("reverse").isPlaying);
        Assert.True(Sound("horn").isPlaying);
    }

    [Fact]
    public void SteeringModes()
    {
        City();
        // After City() the mode is 3: the steering icons show and the wheel stays hidden.
        Assert.Equal(3, PlayerPrefs.GetInt("drivetype"));
        Assert.True(Menu("icons_steer").activeSelf);
        Assert.False(Menu("wheel").activeSelf);

        // Picking the wheel sets mode 1. Pressing at (1000, 300) and dragging to (1100, 200) turns
        // the on-screen wheel and the cabin's inner wheel alike, both to 270 degrees.
        Run.Play("wait 2", "click icon_wheel", "down wheel 1000 300", "drag wheel 1100 200");
        Assert.Equal(1, PlayerPrefs.GetInt("drivetype"));
        Assert.Equal("wheel_on", SpriteOf("icon_wheel"));
        Assert.False(Menu("icons_steer").activeSelf);
        Assert.Equal(270, Menu("wheel").transform.eulerAngles.z, 1);
        Assert.Equal(270, Cabin("wheel_inner").eulerAngles.z, 1);

        // Picking the accelerometer, a tilt of 0.3 puts the inner wheel at 252 degrees, 18 degrees
        // from the 270 that the drag left.
        Run.Play("click icon_acc", "tilt 0.3");
        Assert.Equal(252, Cabin("wheel_inner").eulerAngles.z, 1);
        Run.Play("tilt 0");
        Assert.Equal(2, PlayerPrefs.GetInt("drivetype"));
        Assert.False(Menu("wheel").activeSelf);

        // Loading the scene again with Run.Next, the icons and hidden wheel must match mode 2,
        // which PlayerPrefs kept.
        Run.Next("click Play", "click city0", "wait 0.1");
        Assert.Equal("acc_on", SpriteOf("icon_acc"));
        Assert.Equal("wheel_off", SpriteOf("icon_wheel"));
        Assert.False(Menu("icons_steer").activeSelf);
        Assert.False(Menu("wheel").activeSelf);
    }

    [Fact]
    public void CameraViews()
    {
        City();
        MainController main = MainController.instance;
        GameObject body = Car.gameObject.getChildGameObject("car_body");
        // The first click switches to the cabin view: cabin menu and cameraIn shown, car body
        // hidden, main camera off. The second click undoes every one of these.
        Run.Play("click camera");
        Assert.True(Menu("cabin0").activeSelf);
        Assert.False(body.activeSelf);
        Assert.False(main.GetComponent<UnityEngine.Camera>().enabled);
        Assert.True(main.cameraIn.activeSelf);
        Run.Play("click camera");
        Assert.False(Menu("cabin0").activeSelf);
        Assert.True(body.activeSelf);
        Assert.True(main.GetComponent<UnityEngine.Camera>().enabled);
        Assert.False(main.cameraIn.activeSelf);

        // The car is moved and turned to a yaw of 40. After 0.1 s the follow rig sits on the car
        // within 0.01, but its yaw must lie between 1 and 40, so it has turned toward the car
        // without reaching its heading.
        Car.transform.position = new Vector3(5, 0, 3);
        Car.transform.eulerAngles = new Vector3(0, 40, 0);
        Run.Play("wait 0.1");
        Transform rig = main.cameraFollow.transform;
        Assert.True(Vector3.Distance(Car.transform.position, rig.position) < 0.01f);
        Assert.InRange(rig.eulerAngles.y, 1, 40);
    }

    [Fact]
    public void Righting()
    {
        City();
        Transform car = Car.transform;
        // The car is rolled 30 degrees. It is still rolled after 0.5 s, and 4.2 s in it must be
        // upright and lifted to y 1 at the same x and z.
        car.position = new Vector3(3, 0, 4);
        car.eulerAngles = new Vector3(0, 0, 30);
        Run.Play("wait 0.5");
        Assert.Equal(30, car.eulerAngles.z, 1);
        Run.Play("wait 3.7");
        Assert.True(car.up.y > 0.9999f);
        Assert.Equal(new Vector3(3, 1, 4), car.position);
    }

    // The other branches of checkPosition; the 4 s delay is the Righting test's, so it is cut here.
    [Theory]
    [InlineData(-20, 0, 0, true)]
    [InlineData(0, -10, 0, false)]
    [InlineData(0, 0, -4, true)]
    public void RightingByTiltOrHeight(float x, float z, float y, bool righted)
    {
        City();
        // Cutting the check time to 0.2 s lets 0.4 s cover it. Pitch -20 and height -4 are righted
        // to y 1, while a roll of -10 leaves the car as it is, still at y 0.
        MainController.instance.checkCarTimeInSeconds = 0.2f;
        Transform car = Car.transform;
        car.position = new Vector3(3, y, 4);
        car.eulerAngles = new Vector3(x, 0, z);
        Run.Play("wait 0.4");
        Assert.Equal(righted, car.up.y > 0.9999f);
        Assert.Equal(righted ? 1 : y, car.position.y, 3);
    }

    [Fact]
    public void Coins()
    {
        City();
        pointer spot = CoinSpot();
        // The coin sits on its point's ActualPoints position and is the pointer's current target.
        Assert.Equal(spot.ActualPoints.transform.position, spot.CoinObject.transform.position);
        Assert.Equal(spot.CoinObject, Pointer.inst.ActualGameObject);

        // The arrow, set a right angle off the coin, turns back toward it.
        Transform arrow = Run.Find("arrow").transform;
        Vector3 to = spot.CoinObject.transform.position - arrow.position;
        // Atan2(x, z) gives a yaw measured from +z, the same convention as eulerAngles.y. Turning
        // the arrow 90 degrees off and zeroing its spin, a gap under 80 degrees after 0.1 s means
        // it turned back by more than 10.
        float bearing = Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg;
        arrow.eulerAngles = new Vector3(0, bearing + 90, 0);
        arrow.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Run.Play("wait 0.1");
        Assert.InRange(Math.Abs(Mathf.DeltaAngle(bearing, arrow.eulerAngles.y)), 0, 80);

        // The new coin's point is drawn at random, so several pickups are played.
        int cash = 0;
        for (int i = 0; i < 20; i++)
        {
            GameObject coin = CoinSpot().CoinObject;
            Vector3 taken = coin.transform.position;
            // Putting the car on the coin must, within 0.02 s, add between 10 and 19 cash, make
            // the old coin compare equal to null, and place the next coin elsewhere. Twenty rounds
            // sample the random placement.
            Car.transform.position = taken;
            Run.Play("wait 0.02");
            Assert.InRange(PlayerPrefs.GetInt("cash") - cash, 10, 19);
            cash = PlayerPrefs.GetInt("cash");
            Assert.True(coin == null);
            Assert.NotEqual(taken, CoinSpot().CoinObject.transform.position);
        }
        Assert.True(Sound("coin").isPlaying);
    }

    [Fact]
    public void ArrowTargetsTheNearestOfTwoCoins()
    {
        City();
        // CreateCoin adds a second live coin. The car is parked 3 units in x from each coin in
        // turn, and that coin must become the target, the nearer of the two.
        Pointer.inst.CreateCoin();
        GameObject[] coins = Pointer.inst.ActualObjectlist.Where(p => p.isInst).Select(p => p.CoinObject).ToArray();
        Assert.Equal(2, coins.Length);
        foreach (GameObject coin in coins)
        {
            Car.transform.position = coin.transform.position + new Vector3(3, 0, 0);
            Run.Play("wait 0.1");
            Assert.Equal(coin, Pointer.inst.ActualGameObject);
        }
    }

    [Fact]
    public void Traffic()
    {
        City();
        Transform npc = Run.Find("npc0").transform;
        // npc0 drives along x = 60 and passes z = 60.5 within 0.2 s.
        Run.Play("wait 0.2");
        Assert.Equal(60, npc.position.x, 3);
        Assert.True(npc.position.z > 60.5f);

        // With the car 15 units away in -x, the 0.04 s wait lets the npc come to a halt before its
        // position is recorded. It must then stay put for 0.2 s, and move again once the car is
        // back at the origin.
        Car.transform.position = npc.position + new Vector3(-15, 0, 0);
        Run.Play("wait 0.04");
        Vector3 held = npc.position;
        Run.Play("wait 0.2");
        Assert.Equal(held, npc.position);
        Car.transform.position = Vector3.zero;
        Run.Play("wait 0.1");
        Assert.NotEqual(held, npc.position);

        // A crash holds it 4 s, even when the player has gone at once.
        Car.transform.position = npc.position;
        // Putting the car on the npc plays the crash sound within 0.02 s. The npc stays still 1 s
        // after the car leaves and moves again by 4.1 s.
        Run.Play("wait 0.02");
        Assert.True(Sound("crash").isPlaying);
        held = npc.position;
        Car.transform.position = Vector3.zero;
        Run.Play("wait 1");
        Assert.Equal(held, npc.position);
        Run.Play("wait 3.1");
        Assert.NotEqual(held, npc.position);
    }

    [Theory]
    [InlineData("ru_RU.UTF-8", true, "logo_ru", "Да")]
    [InlineData("uk_UA.UTF-8", true, "logo", "Yes")]
    [InlineData("en_US.UTF-8", false, "logo", "Yes")]
    public void Language(string lang, bool russian, string logo, string yes)
    {
        // Each case sets LANG before the fresh run. For uk_UA the dialog and loading texts are
        // expected in Russian, while the logo and GetString("yes") stay English.
        Environment.SetEnvironmentVariable("LANG", lang);
        try
        {
            Run.Fresh();
            Assert.Equal(logo, Run.Find("logo").GetComponent<Image>().sprite.name);
            // Clicking city1 opens a prompt offering a new element after watching ads. Clicking no
            // closes it, and city0 then shows the loading text.
            Run.Play("click Play", "click city1");
            Assert.Equal(russian ? "Открыть новый элемент после просмотра рекламы?" : "Open new element for viewing ads?", Text("window_text"));
            Assert.Equal(russian ? "Да" : "Yes", Text("yes_text"));
            Assert.Equal(russian ? "Нет" : "No", Text("no_text"));
            Run.Play("click no", "click city0", "wait 0.02");
            Assert.Equal(russian ? "Загрузка.." : "Loading...", Text("loading"));
            Assert.Equal(yes, LanguageController.GetString("yes"));
        }
        finally
        {
            // Run in finally so that a failed assert still restores English for the tests that
            // follow.
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        }
    }

    [Fact]
    public void Sounds()
    {
        City();
        SoundController sound = SoundController.Instance;
        AudioSource horn = Sound("horn");
        // 1600 samples at 8000 Hz make a 0.2 s clip. PlayNotPlaying at 0.1 s does not restart it,
        // so it has ended by 0.22 s. A second Play at 0.1 s does restart it, so 0.12 s later only
        // 0.12 of its 0.2 s have passed and it still plays.
        horn.clip = AudioClip.Create("horn", 1600, 1, 8000, false);
        sound.Play("horn");
        Run.Play("wait 0.1");
        sound.PlayNotPlaying("horn");
        Run.Play("wait 0.12");
        Assert.False(horn.isPlaying);
        sound.Play("horn");
        Run.Play("wait 0.1");
        sound.Play("horn");
        Run.Play("wait 0.12");
        Assert.True(horn.isPlaying);
        sound.Stop("horn");
        Assert.False(horn.isPlaying);
        Assert.True(Sound("ambient").isPlaying);
        // AllStop also stops ambient, which was playing since the scene started.
        sound.AllStop();
        Assert.False(Sound("ambient").isPlaying);

        SoundManager manager = Run.Find("SoundManager").GetComponent<SoundManager>();
        // The pitch set before Play is applied to the s_horn source that Play loads. That source's
        // clip, read from Resources, must be named horn and last 0.5 s.
        manager.SetPitch(1.5f);
        manager.Play("horn", true);
        AudioSource loaded = Run.Find("s_horn").GetComponent<AudioSource>();
        Assert.Equal("horn", loaded.clip.name);
        Assert.Equal(0.5f, loaded.clip.length, 3);
        Assert.Equal(1.5f, loaded.pitch);
        Assert.True(manager.IsPlaying("horn"));
        manager.SetMute(true);
        Assert.True(loaded.mute);
        // Unmuting after a second Play clears mute and leaves the volume at 1. Clicking back stops
        // the sound.
        manager.Play("horn", true);
        manager.SetMute(false);
        Assert.False(loaded.mute);
        Assert.Equal(1, loaded.volume);
        Run.Play("click back");
        Assert.False(loaded.isPlaying);
    }

    [Fact]
    public void UiPieces()
    {
        City();
        Transform line = Run.Find("radar_line").transform;
        // The radar line turns -20 degrees in each 0.1 s. It stops turning once the radar object
        // is inactive.
        float angle = line.eulerAngles.z;
        Run.Play("wait 0.1");
        Assert.Equal(-20, Mathf.DeltaAngle(angle, line.eulerAngles.z), 1);
        Run.Find("radar").SetActive(false);
        angle = line.eulerAngles.z;
        Run.Play("wait 0.1");
        Assert.Equal(angle, line.eulerAngles.z);

        // The lever starts on D. A click shows lever_R and swaps the lever_d marker for lever_r.
        Assert.Equal("lever_D", SpriteOf("lever"));
        Assert.True(Menu("lever_d").activeSelf);
        Run.Play("click lever");
        Assert.Equal("lever_R", SpriteOf("lever"));
        Assert.False(Menu("lever_d").activeSelf);
        Assert.True(Menu("lever_r").activeSelf);

        GameObject road = Run.Find("road");
        // The road's own renderer is off and has 1000 child tiles, all with the road sprite.
        // Sorted by z, tile i sits at z = i, so tile 0 is at 0 and tile 999 at 999, to two
        // decimals.
        SpriteRenderer[] tiles = road.GetComponentsInChildren<SpriteRenderer>().Where(r => r.gameObject != road).OrderBy(r => r.transform.position.z).ToArray();
        Assert.False(road.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1000, tiles.Length);
        for (int i = 0; i < tiles.Length; i++)
        {
            Assert.Equal(i, tiles[i].transform.position.z, 2);
            Assert.Equal("road", tiles[i].sprite.name);
        }
    }
}
