/*
 * Drives the Game scene through the delivery loop and checks the saved preferences, the active UI
 * paths and the spawned objects that result. Trigger phases such as "enter", "stay" and "exit" are
 * fed through EngineHost.Trigger in place of physics. Clicks go through Click, and Frames is
 * called before any check that needs later frames to settle. Every path constant is a
 * slash-separated scene hierarchy, so renaming or moving a scene object breaks these lookups. The
 * helpers build on each other: OpenBoard runs EnterBerlin first, and Park places the trailer
 * relative to the Leipzig park spot before it fires a trigger.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 4 to 8: city zones, the job board, hitching, delivering and cancelling a job.
public class DeliveryTests : GameTest
{
    const string Nav = "UI/SettingsPanel/Navigation";
    const string Jobs = Nav + "/Jobs";
    /// <summary>
    /// Job rows are the children of this node. The tests read each row's Header/Text and Load/Value
    /// and select a row by its name, such as Job1.
    /// </summary>
    const string Content = Jobs + "/ScrollView/Viewport/Content";
    /// <summary>
    /// The park spot is a runtime clone, marked by its "(Clone)" suffix, not a scene object. The
    /// tests expect it to be active after hitching and gone after delivery or cancelling.
    /// </summary>
    const string Spot = "Areas/DeliverAreas/Leipzig/ParkSpot(Clone)";

    /// <summary>
    /// Both lookups run again on every access, so they follow a reload or a respawn.
    /// Assert.False(Trailer) relies on the implicit bool, which is false for null or destroyed
    /// objects.
    /// </summary>
    static GameObject Truck => Find("Truck");
    static GameObject Trailer => GameObject.FindWithTag("Trailer");

    static void EnterBerlin()
    {
        // Fires the city zone first and then its load area, both with the truck as the other
        // object. Callers run Frames before checking the map state.
        EngineHost.Trigger("enter", Find("Areas/Cities/Berlin"), Truck);
        EngineHost.Trigger("enter", Find("Areas/Loads/BerlinLoad"), Truck);
    }

    static void OpenBoard()
    {
        EnterBerlin();
        // The job-board zone is triggered by the Truck/PlayerTraffic child, not the truck root.
        // Clicking Yes on the ShowJobList prompt then opens the list.
        EngineHost.Trigger("enter", Find("Map/Cities/Berlin/BerlinRepair/Jobs"), Find("Truck/PlayerTraffic"));
        Click("UI/ShowJobList/Bg/Yes");
        Frames(1);
    }

    static void Park(string phase, Vector3 offset, float yaw)
    {
        // offset is in world space from the spot, and yaw is an absolute turn about Y. For
        // example, (0,0,10) with yaw 180 puts the trailer 10 units along +Z, turned around. The
        // spot receives the trailer's Chassis child as the other object.
        Trailer.transform.position = Find(Spot).transform.position + offset;
        Trailer.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        EngineHost.Trigger(phase, Find(Spot), Trailer.transform.Find("Chassis").gameObject);
    }

    [Fact]
    public void CityZoneSetsTheCityAndLoadsItsArea()
    {
        Load("Game");
        EnterBerlin();
        Frames(1);
        Assert.Equal("Berlin", Prefs.CurrentCity);
        Assert.True(Active("Map/Cities/Berlin/BerlinRepair/Jobs"));
        Assert.DoesNotContain(EngineHost.Messages, m => m.StartsWith("[ad] interstitial shown")); // requested, no cooldown yet

        EngineHost.Trigger("exit", Find("Areas/Cities/Berlin"), Truck);
        EngineHost.Trigger("exit", Find("Areas/Loads/BerlinLoad"), Truck);
        Assert.Equal(string.Empty, Prefs.CurrentCity);
        Assert.False(Active("Map/Cities/Berlin"));

        // With a job in progress, re-entering Berlin loads the city map but keeps the job board
        // hidden. This visit shows the one interstitial, and entering the highway load straight
        // after must not add a second.
        Prefs.Job.JobID = 1;
        EnterBerlin();
        Frames(2);
        Assert.True(Active("Map/Cities/Berlin"));
        Assert.False(Active("Map/Cities/Berlin/BerlinRepair/Jobs"));
        Assert.Single(EngineHost.Messages, m => m.StartsWith("[ad] interstitial shown"));
        EngineHost.Trigger("enter", Find("Areas/Loads/HighwayLoad"), Truck);
        Assert.True(Active("Map/Highway"));
        Assert.Single(EngineHost.Messages, m => m.StartsWith("[ad] interstitial shown"));
    }

    [Fact]
    public void JobBoardPromptListsTheCitysJobs()
    {
        Load("Game");
        OpenBoard();
        Assert.True(Active(Jobs));
        Assert.False(Active("UI/ShowJobList"));
        Assert.False(Active("UI/OtherButtons"));
        // The headers are sorted before comparing, so only the set of four destinations is fixed,
        // not their row order.
        var rows = Find(Content).transform.Cast<Transform>().ToList();
        Assert.Equal(new[] { "To Bremen", "To Frankfurt", "To Leipzig", "To Prague" },
            rows.Select(r => r.Find("Header/Text").GetComponent<Text>().text).OrderBy(s => s));
        Assert.All(rows, r => Assert.Contains(r.Find("Load/Value").GetComponent<Text>().text, new[] { "Electronics", "Fuel", "Steel" }));
        // Substring(3) drops the "To " prefix, so "To Leipzig" gives "Leipzig".
        string to = TextOf(Content + "/Job1/Header/Text").Substring(3);
        Assert.True(Get<Button>(Jobs + "/GetJob/Button").interactable);
        Assert.True(Active("Assets/MenuNavigation/Canvas/Pins/" + to + "/To"));
        // Exactly one active route in Navs may name both Berlin and the destination.
        Assert.Single(Find("Assets/MenuNavigation/Navs").transform.Cast<Transform>(), n => n.gameObject.activeSelf && n.name.Contains(to) && n.name.Contains("Berlin"));

        Click("UI/SettingsPanel/Header/Close");
        Frames(1);
        Assert.True(Active("UI/OtherButtons"));
        // Closing the panel must leave time running at normal speed.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GetJobSpawnsTheTrailerAndStartsNavigation()
    {
        // Owning these three before the scene loads keeps Job1 from being refused for lack of a
        // trailer.
        foreach (string name in new[] { "Container", "Tanker", "Flatbed" })
        {
            Prefs.SetTruckBought(name);
        }
        Load("Game");
        OpenBoard();
        string to = TextOf(Content + "/Job1/Header/Text").Substring(3);
        Click(Jobs + "/GetJob/Button");
        // Get Job only opens the Warn/Sure confirmation; the job is created on Yes.
        Assert.True(Active(Jobs + "/Warn/Sure"));
        Click(Jobs + "/Warn/Sure/Yes");
        Frames(1);

        Assert.Equal(1, Prefs.Job.JobID);
        Assert.Equal("Berlin", Prefs.Job.From);
        Assert.Equal(to, Prefs.Job.To);
        Assert.Equal(Prefs.Job.Name + "(Clone)", Trailer.name);
        // The trailer must stand exactly on Berlin's spawn point, not merely near it.
        Assert.Equal(Find("Areas/SpawnPoints/Berlin/TrailerSpawn").transform.position, Trailer.transform.position);
        Assert.True(Active("Truck/Arrow"));
        Assert.False(Find("Map/Cities/Berlin/BerlinRepair/Jobs").activeSelf);
        Assert.True(Active(Nav + "/Panel/CurrentJob"));
        Assert.Equal("Berlin to " + to, TextOf(Nav + "/Panel/CurrentJob/Path"));
        Assert.Equal("To: " + to + ", " + TsTools.MoneyStr(Prefs.Job.Reward), TextOf("UI/DashBoard/BottomBg/CurrentJob"));
    }

    [Fact]
    public void GetJobWarnsWithoutTrailerOrLevelAndAnAdUnlocksIt()
    {
        // Level is 8 when the scene loads and the board opens, and 1 when Get Job is pressed, so
        // any trailer above level 1 fails the level check.
        Prefs.Level = 8;
        Load("Game");
        Random.InitState(7); // repeatable trailer picks
        OpenBoard();
        Prefs.Level = 1;
        var trailers = Get<TruckList>("UI/SettingsPanel/Garage/Garage").Trailers;
        // Each row is paired with the trailer whose Load matches the row's load text. Single
        // throws if two trailers share a load, so the loads must be unique.
        var rows = Find(Content).transform.Cast<Transform>()
            .Select(r => (row: r.name, trailer: trailers.Single(t => t.Load == r.Find("Load/Value").GetComponent<Text>().text))).ToList();
        var high = rows.First(r => r.trailer.Level > 1);
        var low = rows.First(r => r.trailer.Level == 1);

        // The warnings narrow step by step. With neither level nor trailer, both are named, for
        // example "Level 3 and a trailer". Once the trailer is bought, only the level is named,
        // and a level-1 row without its trailer names only ownership.
        Click(Content + "/" + high.row);
        Click(Jobs + "/GetJob/Button");
        Assert.StartsWith("You need to be Level " + high.trailer.Level + " and a trailer", TextOf(Jobs + "/Warn/NotOk/Text"));
        Prefs.SetTruckBought(high.trailer.Name);
        Click(Jobs + "/GetJob/Button");
        Assert.StartsWith("You need to be Level " + high.trailer.Level + " to get this job", TextOf(Jobs + "/Warn/NotOk/Text"));
        Click(Content + "/" + low.row);
        Click(Jobs + "/GetJob/Button");
        Assert.StartsWith("You don't own a trailer", TextOf(Jobs + "/Warn/NotOk/Text"));
        Assert.True(Active(Jobs + "/Warn/NotOk"));
        Assert.Equal(0, Prefs.Job.JobID);

        // After the ad and two frames the warning closes, and JobFromAd takes the selected low row
        // although its trailer is still not owned. Row "Job2", for instance, must give JobID 2.
        Click(Jobs + "/Warn/NotOk/Ad");
        Frames(2);
        Assert.False(Active(Jobs + "/Warn"));
        Click(Jobs + "/JobFromAd/Button");
        Frames(1);
        Assert.Equal(low.row, "Job" + Prefs.Job.JobID);
        Assert.Equal(low.trailer.Name + "(Clone)", Trailer.name);
    }

    [Fact]
    public void GarageBuysATrailerOnlyWithEnoughMoney()
    {
        const string row = "UI/SettingsPanel/Garage/Garage/ScrollView/Viewport/Content/Log";
        Load("Game");
        Click("UI/Pause");
        Click("UI/SettingsPanel/Header/Garage");
        Frames(1);
        Assert.Equal("Lvl 3", TextOf(row + "/Lvl"));
        // At 100 the purchase is refused. At 10000 it goes through and leaves 1000, so the asserts
        // fix the price at 9000, which is also recorded in MoneySpent.
        Prefs.Money = 100;
        Click(row + "/Buy");
        Assert.True(Active("UI/SettingsPanel/Garage/Garage/NoMoney"));
        Assert.False(Prefs.GetTruckBought("Log"));

        Prefs.Money = 10000;
        Click(row + "/Buy");
        Assert.True(Prefs.GetTruckBought("Log"));
        Assert.Equal(1000f, Prefs.Money);
        Assert.Equal(9000f, Prefs.MoneySpent);
        Assert.True(Active(row + "/Owned"));
        Assert.False(Active(row + "/Buy"));
        Assert.Equal(TsTools.MoneyStr(1000), TextOf(Nav + "/Panel/Profile/Panel/Balance"));
    }

    [Fact]
    public void HitchingConnectsTheTrailerAndPlacesTheParkSpot()
    {
        LoadWithJob(false);
        Assert.False(Active("UI/Controls/ConnectTrailer"));
        // The truck is put 7 units along +Z from the trailer, and one frame lets the
        // ConnectTrailer button appear.
        Truck.transform.position = Trailer.transform.position + new Vector3(0f, 0f, 7f);
        Frames(1);
        Click("UI/Controls/ConnectTrailer");
        Frames(1);

        Assert.True(Prefs.IsTrailerContacted);
        Assert.True(Trailer.GetComponent<RCC_TruckTrailer>().isTrailerConnected);
        // Hitching must join the trailer to the truck's own Rigidbody through the
        // ConfigurableJoint.
        Assert.Equal(Truck.GetComponent<Rigidbody>(), Trailer.GetComponent<ConfigurableJoint>().connectedBody);
        Assert.False(Active("UI/Controls/ConnectTrailer"));
        Assert.True(Active(Spot));
        Assert.True(Active("Truck/Arrow"));
    }

    [Fact]
    public void ParkingOnTheSpotPaysTheJob()
    {
        LoadWithJob(true);
        Prefs.Money = 1000;
        Prefs.Xp = 900;
        Prefs.TrailerDamage = 0.75f;
        // The spot is captured before delivery, so Assert.False(spot) checks that this same object
        // was destroyed.
        GameObject spot = Find(Spot);
        Park("enter", Vector3.zero, 0f);
        Park("stay", Vector3.zero, 0f);
        Frames(1);

        // 1000 + 7500 gives 8500. For XP, 900 + 1200 = 2100, and the asserts fit 1000 of that
        // going to reach level 2, leaving 1100. The trailer damage of 0.75 goes back to 1.
        Assert.Equal(8500f, Prefs.Money);
        Assert.Equal(7500f, Prefs.MoneyEarnt);
        Assert.Equal(1, Prefs.CompetedJobs);
        Assert.Equal(2, Prefs.Level);
        Assert.Equal(1100, Prefs.Xp);
        Assert.Equal(0, Prefs.Job.JobID);
        Assert.Equal(1f, Prefs.TrailerDamage);
        Assert.True(Active("UI/JobDone"));
        Assert.Equal(TsTools.MoneyStr(7500), TextOf("UI/JobDone/Panel/Reward/Value"));
        Assert.Equal("+1200 XP", TextOf("UI/JobDone/Panel/Xp/Value"));
        Assert.False(Trailer);
        Assert.False(spot);
        Assert.False(Active("Truck/Arrow"));
    }

    [Fact]
    public void ParkSpotShowsWrongWayAndSliderHints()
    {
        LoadWithJob(true);
        // At 10 units off, facing 180 shows the Wrong hint and facing 0 shows the slider. The
        // slider value is expected near 0.412, checked to three decimals, while the job stays
        // open.
        Park("enter", new Vector3(0f, 0f, 10f), 180f);
        Park("stay", new Vector3(0f, 0f, 10f), 180f);
        Assert.True(Active("UI/Autopark/Bg/Wrong"));
        Assert.False(Active("UI/Autopark/Bg/Slider"));

        Park("stay", new Vector3(0f, 0f, 10f), 0f);
        Assert.True(Active("UI/Autopark/Bg/Slider"));
        Assert.False(Active("UI/Autopark/Bg/Wrong"));
        Assert.Equal(1f - 100f / 170f, Get<Slider>("UI/Autopark/Bg/Slider").value, 3);
        Assert.Equal(1, Prefs.Job.JobID);
    }

    [Fact]
    public void AutoparkButtonPaysHalfXpAndDoubleAdPaysAgain()
    {
        LoadWithJob(true);
        Prefs.Money = 1000;
        // Entering at 10 units and exiting at 30 units brings up the Autopark button.
        Park("enter", new Vector3(0f, 0f, 10f), 0f);
        Park("exit", new Vector3(0f, 0f, 30f), 0f);
        Assert.True(Active("UI/Autopark/Bg/Button"));
        Click("UI/Autopark/Bg/Button");
        Frames(1);
        // 1000 + 10000 gives 11000, with 600 XP against the 1200 of a parked delivery. The Double
        // button then pays another 10000, giving 21000, shows 20000 as the reward and disables
        // itself.
        Assert.Equal(11000f, Prefs.Money);
        Assert.Equal("+600 XP", TextOf("UI/JobDone/Panel/Xp/Value"));
        Assert.False(Active("UI/Autopark"));

        Click("UI/JobDone/Panel/Double");
        Frames(2);
        Assert.Equal(21000f, Prefs.Money);
        Assert.Equal(TsTools.MoneyStr(20000), TextOf("UI/JobDone/Panel/Reward/Value"));
        Assert.False(Get<Button>("UI/JobDone/Panel/Double").interactable);
    }

    [Fact]
    public void CancelJobTakesThePenaltyAndRemovesTrailerAndParkSpot()
    {
        LoadWithJob(true);
        Prefs.Money = 10000;
        Click("UI/Pause");
        Assert.True(Active(Nav + "/Panel/CurrentJob"));
        // The confirmation names a 2000 penalty, and 10000 − 2000 leaves the 8000 asserted below.
        Assert.EndsWith("penalty of " + TsTools.MoneyStr(2000) + "?", TextOf(Nav + "/Panel/CurrentJob/Warn/Sure/Text"));
        Click(Nav + "/Panel/CurrentJob/Cancel");
        Click(Nav + "/Panel/CurrentJob/Warn/Sure/Yes");
        Frames(1);

        Assert.Equal(8000f, Prefs.Money);
        Assert.Equal(0, Prefs.Job.JobID);
        Assert.False(Prefs.IsTrailerContacted);
        Assert.False(Trailer);
        // Assert.Null compares the reference, so the clone must be gone from Leipzig's children,
        // not only marked destroyed.
        Assert.Null(Find("Areas/DeliverAreas/Leipzig").transform.Find("ParkSpot(Clone)"));
        Assert.True(Active(Nav + "/Panel/NoJob"));
        Assert.Equal(string.Empty, TextOf("UI/DashBoard/BottomBg/CurrentJob"));
        // activeSelf passes only if the arrow itself was switched off, not just a parent.
        Assert.False(Find("Truck/Arrow").activeSelf);
    }

    [Fact]
    public void QuitSavesAndAFreshGameRestoresTruckAndHitchedTrailer()
    {
        LoadWithJob(true);
        Truck.transform.position = new Vector3(500f, 0f, 300f);
        Truck.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Trailer.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        Frames(1);
        // The sky's tick count is read after a frame and before quitting. After the reload and one
        // frame it must match exactly.
        long ticks = Object.FindObjectOfType<TOD_Sky>().Cycle.Ticks;
        Click("UI/Pause");
        Click("UI/SettingsPanel/Header/Quit");
        Frames(1);
        Assert.Equal("Welcome", SceneManager.GetActiveScene().name);

        Load("Game");
        Frames(1);
        // The truck's position, its yaw of 90 and the trailer's yaw of 45 must come back from the
        // save, the yaws within two decimals, together with the hitch and the park spot.
        Assert.Equal(new Vector3(500f, 0f, 300f), Truck.transform.position);
        Assert.Equal(90f, Truck.transform.eulerAngles.y, 2);
        Assert.Equal(45f, Trailer.transform.eulerAngles.y, 2);
        Assert.True(Trailer.GetComponent<RCC_TruckTrailer>().isTrailerConnected);
        Assert.True(Active(Spot));
        Assert.Equal(ticks, Object.FindObjectOfType<TOD_Sky>().Cycle.Ticks);
    }
}
