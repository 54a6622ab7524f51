/*
 * Plays the example through its scenes with Run: Fresh wipes the saves and leaves no ad result
 * before starting, Next starts again keeping what was saved, and Play goes on in the current run
 * and returns what the game printed. Commands are clicks on named objects, keys, held buttons and
 * waits in seconds. The checks read the active scene, objects found by name, PlayerPrefs,
 * GlobalObserver's choices and the printed url, toast and quit lines. A city is reached through
 * Preloader, so tests wait briefly before checking the loaded scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The menu, choice and unlock jobs, played through the example's scenes.
public class MenuTests
{
    [Fact]
    public void MenuOpensSelectAndItsLinksAndEscapeQuits()
    {
        // The three link buttons only print the url they would open, and the scene stays Menu
        // until Play is clicked.
        string printed = Run.Fresh("click More", "click Privacy", "click Rate");
        Assert.Contains("open url: market://search?q=pub:NorriRel+Apps", printed);
        Assert.Contains("open url: this is URL on Priv police", printed);
        Assert.Contains("open url: this is URL on rate up", printed);
        Run.Play("click Play");
        Assert.Equal("Select", Run.Scene);
        Run.Play("click back");
        // Escape in the menu prints quit and sets the engine's quit flag.
        Assert.Contains("quit", Run.Play("key Escape"));
        Assert.True(StandIn.Engine.QuitRequested);
    }

    [Fact]
    public void BackFromSelectByButtonAndByEscape()
    {
        Run.Fresh("click Play", "click back");
        Assert.Equal("Menu", Run.Scene);
        // Escape goes back like the back button, but the scene is checked only after a short wait.
        Run.Play("click Play", "key Escape", "wait 0.02");
        Assert.Equal("Menu", Run.Scene);
    }

    [Fact]
    public void UnlockedLevelLoadsThroughPreloaderWithTheChosenCar()
    {
        // The short wait stops in Preloader with the chosen city stored; the longer wait lets it
        // load that city.
        Run.Fresh("click Play", "click car1", "click city0", "wait 0.02");
        Assert.Equal("Preloader", Run.Scene);
        Assert.Equal("city0", GlobalObserver.inst.NameScenes);
        Run.Play("wait 0.1");
        Assert.Equal("city0", Run.Scene);
        // The car in the city is the one picked in Select, and it is active.
        Assert.Equal("car1", MainController.instance.car.name);
        Assert.True(MainController.instance.car.gameObject.activeSelf);
    }

    [Fact]
    public void LockedLevelOpensThePopupAndItsLockIsSavedUnderItsName()
    {
        // city1 starts locked, so clicking it opens the window and stays in Select.
        Run.Fresh("click Play", "click city1");
        Assert.Equal("Select", Run.Scene);
        Assert.True(Run.Find("window").activeSelf);
        // Locks are saved under the city name, 0 for locked and 1 for open, and city0 is open from
        // the start.
        Assert.Equal(0, PlayerPrefs.GetInt("city1"));
        Assert.Equal(1, PlayerPrefs.GetInt("city0"));
        Run.Play("click no");
        // No closes the window, so it is no longer found.
        Assert.Null(Run.Find("window"));

        // Saving 1 under the name and starting the next run is enough to open city1.
        PlayerPrefs.SetInt("city1", 1);
        Run.Next("click Play", "click city1", "wait 0.1");
        Assert.Equal("city1", Run.Scene);
    }

    [Fact]
    public void CarAndCityChoiceMarksOneToggleAndSetsTheNumbers()
    {
        Run.Fresh("click Play", "click car1", "click cityToogle1");
        // car1 sets carNumber and cityToogle1 sets bearNumber, both to 1.
        Assert.Equal(1, GlobalObserver.inst.carNumber);
        Assert.Equal(1, GlobalObserver.inst.bearNumber);
        CarToogle[] cars = { Run.Find("car0").GetComponent<CarToogle>(), Run.Find("car1").GetComponent<CarToogle>(), Run.Find("car2").GetComponent<CarToogle>() };
        // Only the clicked car is selected and shows its marker, while car2 stays locked.
        Assert.Equal(new[] { ToogleStatus.notSelected, ToogleStatus.selected, ToogleStatus.@lock }, new[] { cars[0].status, cars[1].status, cars[2].status });
        Assert.False(cars[0].SelectedObject.activeSelf);
        Assert.True(cars[1].SelectedObject.activeSelf);

        // A locked car opens the window instead and leaves carNumber as it was.
        Run.Play("click car2");
        Assert.True(Run.Find("window").activeSelf);
        Assert.Equal(1, GlobalObserver.inst.carNumber);
    }

    [Fact]
    public void UnlockByAdNeedsAFinishedAd()
    {
        string printed = Run.Fresh("click Play", "click city1", "click yes");
        // With no ad result set, yes shows the failed-to-load toast and the city stays locked.
        Assert.Contains("toast: Failed to load the video. Check internet connection", printed);
        Assert.True(Run.Find("city1").GetComponent<Selector>().lockObserv);

        // A skipped ad does not unlock, and a failed one prints a toast.
        Advertisement.nextResult = ShowResult.Skipped;
        Run.Play("click city1", "click yes");
        Assert.Equal(0, PlayerPrefs.GetInt("city1"));
        Advertisement.nextResult = ShowResult.Failed;
        Assert.Contains("toast: ", Run.Play("click city1", "click yes"));
        Assert.Equal(0, PlayerPrefs.GetInt("city1"));

        // Only a finished ad saves 1 for the city and hides its lock.
        Advertisement.nextResult = ShowResult.Finished;
        Run.Play("click city1", "click yes");
        Assert.Equal(1, PlayerPrefs.GetInt("city1"));
        Assert.False(Run.Find("city1").GetComponent<Selector>().lockObserv);
        Assert.False(Run.Find("city1").GetComponent<Selector>().lockObject.activeSelf);

        Run.Play("click car2", "click yes");
        CarToogle car2 = Run.Find("car2").GetComponent<CarToogle>();
        Assert.Equal(1, PlayerPrefs.GetInt("car2"));
        // An unlocked car becomes notSelected, not selected, so it still has to be clicked before
        // it is driven.
        Assert.Equal(ToogleStatus.notSelected, car2.status);
        Assert.False(car2.LockObject.activeSelf);
        Run.Play("click car2", "click city1", "wait 0.1");
        Assert.Equal("car2", MainController.instance.car.name);
    }

    [Fact]
    public void BackFromTheCityResetsTheCarAndStopsTheSounds()
    {
        Run.Fresh("click Play", "click city0", "wait 0.1", "click engine", "wait 2", "down gas", "wait 1");
        CarController car = MainController.instance.car;
        // After driving, the car has moved off the origin.
        Assert.NotEqual(Vector3.zero, car.transform.position);
        Run.Play("click back");
        // Back puts the car at the origin and stops every sound but the click, before the scene
        // changes.
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.DoesNotContain(SoundController.Instance.src, s => s.isPlaying && s.clip.name != "click");
        Run.Play("wait 0.1");
        Assert.Equal("Menu", Run.Scene);

        // Escape in the city goes back to Menu just as the button does.
        Run.Play("click Play", "click city0", "wait 0.1", "key Escape", "wait 0.1");
        Assert.Equal("Menu", Run.Scene);
    }
}
