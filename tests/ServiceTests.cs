/*
 * Drives the game scene through its service features by loading it, stepping frames, clicking UI
 * paths and firing trigger and collision events through EngineHost. It then checks saved values in
 * Prefs, dashboard texts and which objects are active. Each test sets the Prefs values it relies
 * on before or just after Load, because prices, gauges and messages read them. Money checks are
 * exact differences from the prices shown on the buttons. Rewarded-video paths are checked by the
 * same refill with money left unchanged. The ad tests read only the log lines collected in
 * EngineHost.Messages.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 9 to 13 and 18: stations, rescue, dashboard, its buttons, damage and the ads.
public class ServiceTests : GameTest
{
    /// <summary>
    /// Looked up on each access, so every use reads the controller of whatever Truck the most
    /// recent Load created.
    /// </summary>
    static RCC_CarControllerV3 Car => Get<RCC_CarControllerV3>("Truck");
    /// <summary>
    /// Gauges are the Radial images under a dashboard entry, and their fillAmount is the level the
    /// tests compare, with 1 meaning full.
    /// </summary>
    static Image Gauge(string name) => Get<Image>("UI/DashBoard/" + name + "/Radial");

    /// <summary>
    /// Fires exit before enter so each call reaches the station as a fresh arrival, even when the
    /// previous call left the truck inside the same trigger.
    /// </summary>
    static void Enter(string station)
    {
        EngineHost.Trigger("exit", Find("Map/Cities/Berlin/Berlin" + station), Find("Truck/PlayerTraffic"));
        EngineHost.Trigger("enter", Find("Map/Cities/Berlin/Berlin" + station), Find("Truck/PlayerTraffic"));
    }

    [Fact]
    public void StationsOfferAndChargeTheirPriceOrRefillForAVideo()
    {
        Load("Game");
        EngineHost.Trigger("enter", Find("Areas/Loads/BerlinLoad"), Find("Truck"));
        Prefs.Money = 10000;
        // Half a gauge missing is what makes the station ask for 400, the number checked on the
        // next lines.
        Gauge("Fuel").fillAmount = 0.5f;
        Enter("Gas");
        Assert.True(Active("UI/RepairGas"));
        Assert.Equal("Pay 400", TextOf("UI/RepairGas/Bg/Pay/Text"));
        Assert.Contains("Fuel Needed : 400 L", TextOf("UI/RepairGas/Bg/Text"));
        Click("UI/RepairGas/Bg/Pay");
        // 10000 minus the 400 shown on the Pay button; paying also fills the gauge and closes the
        // panel.
        Assert.Equal(9600f, Prefs.Money);
        Assert.Equal(1f, Gauge("Fuel").fillAmount);
        Assert.Equal("Truck\r\nRefilled!", TextOf("UI/DashBoard/Fuel/Message/Image/Text"));
        Assert.False(Active("UI/RepairGas"));

        Prefs.TruckDamage = 0.4f;
        Enter("Repair");
        // A damage value of 0.4 is priced at 300 here, so money goes from 9600 to 9300 and damage
        // returns to 1.
        Assert.Equal("Pay 300", TextOf("UI/RepairGas/Bg/Pay/Text"));
        Click("UI/RepairGas/Bg/Pay");
        Assert.Equal(9300f, Prefs.Money);
        Assert.Equal(1f, Prefs.TruckDamage);
        // After 151 frames the damage message must be hidden again.
        Frames(151);
        Assert.False(Active("UI/DashBoard/TruckDamage/Message"));

        Gauge("Fuel").fillAmount = 0.5f;
        Prefs.TruckDamage = 0.5f;
        Enter("Gas");
        // The Watch button refills through a rewarded video; the two frames let its reward arrive
        // before Prefs.Fuel is read.
        Click("UI/RepairGas/Bg/Watch");
        Frames(2);
        Assert.Equal(1f, Prefs.Fuel);
        Enter("Repair");
        Click("UI/RepairGas/Bg/Watch");
        Frames(1);
        Assert.Equal(1f, Prefs.TruckDamage);
        Assert.Equal(1f, Gauge("TruckDamage").fillAmount);
        // Still 9300 from the paid repairs, which shows both video refills were free.
        Assert.Equal(9300f, Prefs.Money);
    }

    [Fact]
    public void RescueTakesTheTruckToTheNearestPlace()
    {
        Load("Game");
        Frames(1);
        Prefs.Money = 600;
        // A point a few units from city 1, which the rescue below treats as nearest to Bremen.
        Find("Truck").transform.position = GameScene.CityPos(1) + new Vector3(5f, 0f, 5f);
        Click("UI/DashBoard/Rescue");
        // The rescue menu pauses the game by setting the time scale to 0 while it is open.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Road assistance will take your vehicle to Bremen for 500", TextOf("UI/RescueMenu/Window/Text"));
        Click("UI/RescueMenu/Window/Yes");
        // 600 minus the quoted 500; the truck is then moved to Bremen's spawn point and the time
        // scale goes back to 1.
        Assert.Equal(100f, Prefs.Money);
        Assert.Equal(Find("Areas/SpawnPoints/Bremen/TruckSpawn").transform.position, Find("Truck").transform.position);
        Assert.False(Active("UI/RescueMenu"));
        Assert.Equal(1f, Time.timeScale);

        Find("Truck").transform.position = GameScene.CityPos(2);
        Click("UI/DashBoard/Rescue");
        Click("UI/RescueMenu/Window/Yes");
        // With only 100 left the 500 rescue cannot be paid, so the NoMoney notice shows and the
        // menu stays open for the video option.
        Assert.True(Active("UI/RescueMenu/NoMoney"));
        Assert.True(Active("UI/RescueMenu"));
        Click("UI/RescueMenu/Window/Video");
        Frames(1);
        Assert.Equal(Find("Areas/SpawnPoints/Leipzig/TruckSpawn").transform.position, Find("Truck").transform.position);
        // The video rescue to Leipzig leaves money at 100.
        Assert.Equal(100f, Prefs.Money);
        Assert.False(Active("UI/RescueMenu"));
    }

    [Fact]
    public void RescueWithTrailerPutsBothOnTheNearestRoadPoint()
    {
        LoadWithJob(true);
        Vector3 road = Find("NavigationPath/Berlin-Bremen/P1").transform.position;
        // Ten units beside the first point of the Berlin-Bremen path, so the nearest place is that
        // road point and not a city.
        Find("Truck").transform.position = road + new Vector3(10f, 0f, 0f);
        Click("UI/DashBoard/Rescue");
        Assert.Equal("Road assistance will take your vehicle to the road for 500", TextOf("UI/RescueMenu/Window/Text"));
        Click("UI/RescueMenu/Window/Yes");
        // The truck lands 3 units below the road point.
        Assert.Equal(road - new Vector3(0f, 3f, 0f), Find("Truck").transform.position);
        Transform trailer = GameObject.FindWithTag("Trailer").transform;
        Vector3 hitch = trailer.Find("Static/ConnectPoint").position - Find("Truck/Static/ConnectPoint").transform.position;
        // Only the horizontal gap between the two connect points is checked, so the trailer may
        // differ in height but must line up in x and z.
        Assert.True(new Vector2(hitch.x, hitch.z).magnitude < 0.01f);
        Assert.Equal(Find("Truck").transform.rotation, trailer.rotation);
    }

    [Fact]
    public void DashboardFollowsTheCarAndWarnsOfLowFuel()
    {
        // Starts just above 0.3 so that driving below pushes the gauge under that mark and the
        // low-fuel warning appears.
        Prefs.Fuel = 0.301f;
        Load("Game");
        Car.speed = 100f;
        Frames(30);
        Assert.Equal("100", TextOf("UI/DashBoard/KMH/Value"));
        Assert.Equal("D11", TextOf("UI/DashBoard/Gear"));
        // At speed 100 the needle's z angle must be 336, compared to two decimal places.
        Assert.Equal(336f, Find("UI/DashBoard/KMH/Needle").transform.eulerAngles.z, 2);
        Click("UI/Controls/Gear");
        // The gear display passes through N after 4 frames and reaches R after 12 more.
        Frames(4);
        Assert.Equal("N", TextOf("UI/DashBoard/Gear"));
        Frames(12);
        Assert.Equal("R", TextOf("UI/DashBoard/Gear"));
        Assert.True(Active("Truck/Chassis/Lights/Reverse"));
        Click("UI/Controls/Gear");
        // Checked straight after the click with no frames stepped, so leaving reverse turns the
        // reverse lamp off at once.
        Assert.False(Active("Truck/Chassis/Lights/Reverse"));

        Find("Truck").transform.position = GameScene.CityPos(1);
        Car.speed = 260f;
        Frames(300);
        // After 300 frames at 260 the level must fall just below 0.3, but not by more than 0.01.
        Assert.InRange(Gauge("Fuel").fillAmount, 0.29f, 0.2999f);
        Assert.True(Active("UI/DashBoard/Fuel/Message"));
        Assert.Equal("Low fuel!", TextOf("UI/DashBoard/Fuel/Message/Image/Text"));
        // By then the truck is expected at Bremen's truck spawn.
        Assert.Equal(Find("Areas/SpawnPoints/Bremen/TruckSpawn").transform.position, Find("Truck").transform.position);
    }

    [Fact]
    public void FuelRunOutStopsTheEngineUntilTheServiceIsPaid()
    {
        Prefs.Fuel = 0f;
        Load("Game");
        // With an empty tank the run-out panel is up after 300 frames.
        Frames(300);
        Assert.True(Active("UI/DashBoard/Fuel/FuelRunOut"));
        Assert.False(Car.engineRunning);
        Click("UI/DashBoard/StartStop");
        // StartStop cannot restart the engine while the fuel run-out state holds.
        Assert.False(Car.engineRunning);

        Click("UI/DashBoard/Fuel/FuelRunOut");
        // The price is shown with a thousands separator.
        Assert.Equal("Pay 1,580", TextOf("UI/RepairGas/Bg/Pay/Text"));
        Prefs.Money = 1000;
        Click("UI/RepairGas/Bg/Pay");
        // 1000 is below the 1580 price, so the NoMoney notice shows instead of a charge.
        Assert.True(Active("UI/RepairGas/NoMoney"));
        Prefs.Money = 2000;
        Click("UI/RepairGas/Bg/Pay");
        // 2000 minus 1580; paying also restarts the engine and fills the gauge.
        Assert.Equal(420f, Prefs.Money);
        Assert.True(Car.engineRunning);
        Assert.Equal(1f, Gauge("Fuel").fillAmount);
        Assert.False(Active("UI/DashBoard/Fuel/FuelRunOut"));
        Click("UI/DashBoard/StartStop");
        Assert.False(Car.engineRunning);
    }

    [Fact]
    public void CameraButtonCyclesTheModesFromTheSavedOne()
    {
        Prefs.Camera = 0;
        Load("Game");
        Transform cam = Camera.main.transform;
        // Saved mode 0 is labelled 3/3, so the label shows the mode number with 0 written as 3.
        Assert.Equal("3/3", TextOf("UI/DashBoard/Change Camera Button/Text"));
        Assert.Equal(Find("Truck/CameraPos").transform.position, cam.position);
        Click("UI/DashBoard/Change Camera Button");
        Frames(1);
        Assert.Equal("1/3", TextOf("UI/DashBoard/Change Camera Button/Text"));
        Assert.Equal(1, Prefs.Camera);
        // Mode 1 places the camera 4 units up and 10 back from the truck.
        Assert.Equal(Find("Truck").transform.position + new Vector3(0f, 4f, -10f), cam.position);
        Click("UI/DashBoard/Change Camera Button");
        EngineHost.SetAxis("Mouse X", 1f);
        Frames(1);
        float yaw = cam.eulerAngles.y;
        Frames(1);
        Assert.Equal("2/3", TextOf("UI/DashBoard/Change Camera Button/Text"));
        Assert.Equal(2, Prefs.Camera);
        // Mode 2 follows the Mouse X axis, so its yaw changes between two frames while the axis is
        // held at 1.
        Assert.NotEqual(yaw, cam.eulerAngles.y);
        Click("UI/DashBoard/Change Camera Button");
        Assert.Equal("3/3", TextOf("UI/DashBoard/Change Camera Button/Text"));
        // The third click wraps from mode 2 back to 0 and saves it.
        Assert.Equal(0, Prefs.Camera);
    }

    [Fact]
    public void LightsAndIndicatorsSwitchTheTrucksLamps()
    {
        Load("Game");
        Click("UI/Controls/Headlight");
        // One click lights both the head lamps and the brake lamps and tints the button green.
        Assert.True(Active("Truck/Chassis/Lights/HeadLight") && Active("Truck/Chassis/Lights/Brake"));
        Assert.Equal(Color.green, Get<Image>("UI/Controls/Headlight").color);
        Click("UI/Controls/Headlight");
        Assert.True(Active("Truck/Chassis/Lights/HeadLight/Head1/LightPoint1"));
        Click("UI/Controls/Headlight");
        // The third click switches the lamps off and the button returns to white.
        Assert.False(Active("Truck/Chassis/Lights/HeadLight"));
        Assert.Equal(Color.white, Get<Image>("UI/Controls/Headlight").color);

        Click("UI/Controls/LeftIndicator");
        Frames(1);
        Assert.True(Active("Truck/Chassis/Lights/IndicatorLeft"));
        Assert.False(Active("Truck/Chassis/Lights/IndicatorRight"));
        // 26 frames later the left lamp has blinked off.
        Frames(26);
        Assert.False(Active("Truck/Chassis/Lights/IndicatorLeft"));
        Frames(250);
        // By 250 more frames the blinker sound object is inactive again.
        Assert.False(Active("Truck/Sounds/Blinker"));

        Click("UI/OtherButtons/More");
        // More opens the extra buttons, so Hazard can be clicked.
        Click("UI/OtherButtons/Hazard");
        Frames(300);
        Assert.True(Active("Truck/Sounds/Blinker"));
        bool both = false;
        // The increment checks first, then steps one frame, so 30 consecutive frames are sampled
        // for a moment when both lamps are lit together.
        for (int i = 0; i < 30; i++, Frames(1))
        {
            both |= Active("Truck/Chassis/Lights/IndicatorLeft") && Active("Truck/Chassis/Lights/IndicatorRight");
        }
        Assert.True(both);
    }

    [Fact]
    public void WipersGearsAndCruiseControlChangeTheCar()
    {
        Load("Game");
        Click("UI/OtherButtons/More");
        Click("UI/OtherButtons/Wiper");
        Frames(10);
        // One click sets wiper speed 1, and after 10 frames the left arm has turned past 10
        // degrees.
        Assert.Equal(1, Get<WeatherTs>("Assets/Weather").wiperSpeed);
        Assert.True(Find("Truck/Chassis/Head/Wipers/Left").transform.localEulerAngles.z > 10f);
        Click("UI/OtherButtons/Wiper");
        // Two more clicks bring the speed back to 0 and the arm to rest at 0 degrees.
        Click("UI/OtherButtons/Wiper");
        Frames(1);
        Assert.Equal(0, Get<WeatherTs>("Assets/Weather").wiperSpeed);
        Assert.Equal(0f, Find("Truck/Chassis/Head/Wipers/Left").transform.localEulerAngles.z);

        // Manual mode is set so the GearUp and GearDown buttons change gears directly.
        Car.automaticGear = false;
        Click("UI/Controls/ManualGear/GearUp");
        Frames(15);
        Assert.Equal(1, Car.currentGear);
        Click("UI/Controls/ManualGear/GearDown");
        Frames(15);
        Click("UI/Controls/ManualGear/GearDown");
        Frames(15);
        // A second GearDown from neutral puts the car in reverse, which lights the reverse lamp.
        Assert.Equal(-1, Car.direction);
        Assert.True(Active("Truck/Chassis/Lights/Reverse"));

        Car.speed = 50f;
        Click("UI/Controls/CC");
        // At speed 50 the cruise control button does not engage.
        Assert.False(Car.isCCOn);
        Frames(30);
        Car.speed = 65f;
        Click("UI/Controls/CC");
        Assert.True(Car.isCCOn);
        // 65 divided by 130 gives an input of 0.5.
        Assert.Equal(65f / 130f, Get<RCC_MobileButtons>("UI/Controls").ccInput);
        Click("UI/Controls/LeftIndicator");
        // Two indicator clicks, then 160 frames at speed 60, take the input to 0.53.
        Click("UI/Controls/LeftIndicator");
        Car.speed = 60f;
        Frames(160);
        Assert.Equal(0.53f, Get<RCC_MobileButtons>("UI/Controls").ccInput, 4);
        Car.speed = 80f;
        Click("UI/Controls/CC");
        Frames(160);
        Assert.False(Car.isCCOn);
        // Clicking CC at speed 80 turns cruise control off and leaves the input at 0.53.
        Assert.Equal(0.53f, Get<RCC_MobileButtons>("UI/Controls").ccInput, 4);
    }

    [Fact]
    public void EngineButtonsStopAndStartTheEngine()
    {
        Load("Game");
        Click("UI/OtherButtons/More");
        Click("UI/OtherButtons/StartEngine");
        Assert.False(Car.engineRunning);
        Assert.Equal(Color.white, Get<Image>("UI/OtherButtons/StartEngine").color);
        Click("UI/OtherButtons/StartEngine");
        Assert.True(Car.engineRunning);
        Assert.Equal(Color.green, Get<Image>("UI/OtherButtons/StartEngine").color);
    }

    [Fact]
    public void CollisionsDamageTheTruckUpToTheWreck()
    {
        Load("Game");
        GameObject truck = Find("Truck"), wall = new GameObject("Wall");
        EngineHost.Collide(truck, wall, new Vector3(0f, 0f, 80f));
        EngineHost.Collide(truck, wall, new Vector3(0f, 0f, 80f));
        // Two identical hits at 80 leave damage at 0.9, and the gauge shows the same value.
        Assert.Equal(0.9f, Prefs.TruckDamage, 4);
        Assert.Equal(0.9f, Gauge("TruckDamage").fillAmount, 4);
        Frames(151);
        EngineHost.Collide(truck, wall, new Vector3(0f, 0f, 500f));
        Assert.True(Active("UI/DashBoard/TruckDamage/Message"));
        Assert.Equal("Engine needs to be repaired!", TextOf("UI/DashBoard/TruckDamage/Message/Image/Text"));
        Frames(151);
        EngineHost.Collide(truck, wall, new Vector3(0f, 0f, 500f));
        // A second hit at 500 takes damage to 0; the wreck panel replaces the warning and the
        // engine stops.
        Assert.Equal(0f, Prefs.TruckDamage);
        Assert.True(Active("UI/DashBoard/TruckDamage/Wreck"));
        Assert.False(Active("UI/DashBoard/TruckDamage/Message"));
        Assert.False(Car.engineRunning);

        Click("UI/DashBoard/TruckDamage/Wreck");
        Assert.Equal("Pay 1,000", TextOf("UI/RepairGas/Bg/Pay/Text"));
        Prefs.Money = 900;
        Click("UI/RepairGas/Bg/Pay");
        Assert.True(Active("UI/RepairGas/NoMoney"));
        Assert.Equal(900f, Prefs.Money);
        // A failed payment leaves both money and damage as they were.
        Assert.Equal(0f, Prefs.TruckDamage);
        Prefs.Money = 1500;
        Click("UI/RepairGas/Bg/Pay");
        // 1500 minus 1000; the repair also restarts the engine and hides the wreck panel.
        Assert.Equal(500f, Prefs.Money);
        Assert.Equal(1f, Prefs.TruckDamage);
        Assert.True(Car.engineRunning);
        Assert.False(Active("UI/DashBoard/TruckDamage/Wreck"));
    }

    [Fact]
    public void TrailerHitsDamageTheCargo()
    {
        LoadWithJob(false);
        GameObject trailer = GameObject.FindWithTag("Trailer"), wall = new GameObject("Wall");
        EngineHost.Collide(trailer, wall, new Vector3(0f, 0f, 2f));
        // A hit at 2 does no cargo damage.
        Assert.Equal(1f, Prefs.TrailerDamage);
        Frames(151);
        EngineHost.Collide(trailer, wall, new Vector3(0f, 0f, 50f));
        Assert.Equal(0.95f, Prefs.TrailerDamage, 4);
        Assert.True(Active("UI/DashBoard/BottomBg/CargoDamage"));
        // The cargo damage panel takes the place of the current job panel until 151 frames have
        // passed.
        Assert.False(Active("UI/DashBoard/BottomBg/CurrentJob"));
        Frames(151);
        Assert.False(Active("UI/DashBoard/BottomBg/CargoDamage"));
        Assert.True(Active("UI/DashBoard/BottomBg/CurrentJob"));
    }

    [Fact]
    public void EachRewardedTypeReachesItsMethod()
    {
        Prefs.Fuel = 0.2f;
        Load("Game");
        Frames(1);
        Click("UI/DashBoard/StartStop");
        Click("UI/DashBoard/Fuel/FuelRunOut");
        // The Watch button on the fuel run-out panel must refill the tank and restart the engine.
        Click("UI/RepairGas/Bg/Watch");
        Frames(2);
        Assert.Equal(1f, Prefs.Fuel);
        Assert.True(Car.engineRunning);

        Prefs.TruckDamage = 0.5f;
        // The wreck panel opens the repair panel even at damage 0.5, and its Watch button restores
        // damage to 1.
        Click("UI/DashBoard/TruckDamage/Wreck");
        Click("UI/RepairGas/Bg/Watch");
        Frames(2);
        Assert.Equal(1f, Prefs.TruckDamage);

        Click("UI/SettingsPanel/Navigation/Jobs/Warn/NotOk/Ad");
        Frames(2);
        // The jobs ad reward makes JobFromAd active.
        Assert.True(Find("UI/SettingsPanel/Navigation/Jobs/JobFromAd").activeSelf);
    }

    [Fact]
    public void OffAndroidAFailedVideoShowsVideoErrorOnItsButtonAndTheSdkBannerStillLoads()
    {
        Application.platform = RuntimePlatform.WindowsPlayer;
        Load("Game");
        // JobDone is switched on by hand so its Double button can be clicked in the loop.
        Find("UI/JobDone").SetActive(true);
        // Opens the RepairGas panel so its Watch button can be clicked.
        Click("UI/DashBoard/Fuel/FuelRunOut");
        // Each of the four video buttons must show Video Error and become non-interactable after
        // one frame.
        foreach (string button in new[] { "RescueMenu/Window/Video", "RepairGas/Bg/Watch", "SettingsPanel/Navigation/Jobs/Warn/NotOk/Ad", "JobDone/Panel/Double" })
        {
            Click("UI/" + button);
            Frames(1);
            Assert.Equal("Video Error", TextOf("UI/" + button + "/Text"));
            Assert.False(Get<Button>("UI/" + button).interactable);
        }
        CytarenSdk.Instance.LoadBannerAd();
        Frames(1);
        // Compares the last log line against the expected banner line.
        Assert.Equal("[ad] banner shown: ca-app-pub-0000000000000000/3000000000 320x50 Top", EngineHost.Messages.Last());
    }

    [Fact]
    public void SdkVideosPayTheirRewards()
    {
        Prefs.Fuel = 0.5f;
        Load("Game");
        Frames(1);
        Click("UI/DashBoard/Fuel");
        // Accepting the full-oil offer plays a rewarded video that fills the tank and closes the
        // offer.
        Click("UI/DashBoard/GetFullOil/Yes");
        Frames(2);
        Assert.Equal(1f, Prefs.Fuel);
        Assert.Equal(1f, Gauge("Fuel").fillAmount);
        Assert.False(Active("UI/DashBoard/GetFullOil"));

        Prefs.Money = 1000;
        Click("UI/SettingsPanel/Navigation/Panel/Profile/Panel/FreeMoney");
        Frames(2);
        // The free money video adds 1500 to the 1000 set above.
        Assert.Equal(2500f, Prefs.Money);
        Assert.Equal("2,500", TextOf("UI/SettingsPanel/Navigation/Panel/Profile/Panel/Balance"));
        // One rewarded ad line for the fuel video and one for the money video.
        Assert.Equal(2, EngineHost.Messages.FindAll(m => m == "[ad] rewarded ad shown: ca-app-pub-0000000000000000/2000000000").Count);
    }

    [Fact]
    public void CityInterstitialWaitsAnHourAfterItShowsAndAWreckShowsANewOne()
    {
        Load("Game");
        Frames(4600);
        EngineHost.Trigger("enter", Find("Areas/Loads/BerlinLoad"), Find("Truck"));
        Frames(2);
        EngineHost.Trigger("enter", Find("Areas/Loads/BremenLoad"), Find("Truck"));
        Frames(2);
        // Visiting two load areas one after the other produces only one interstitial, and the
        // cooldown is still running afterwards.
        Assert.Single(EngineHost.Messages, m => m.StartsWith("[ad] interstitial shown"));
        Assert.False(CytarenSdk.IsCoolingDownOver());
        EngineHost.Collide(Find("Truck"), new GameObject("Wall"), new Vector3(0f, 0f, 900f));
        // A hit at 900 shows a second interstitial even though the cooldown is not over.
        Assert.Equal(2, EngineHost.Messages.FindAll(m => m.StartsWith("[ad] interstitial shown")).Count);
    }

    [Fact]
    public void BannerIsShownAfterHalfAMinuteAndAgainLater()
    {
        Load("Game");
        string banner = "[ad] banner shown: ca-app-pub-0000000000000000/0000000000 320x50 Bottom";
        Frames(1450);
        // No bottom banner by 1450 frames, exactly one by 1550, and a second one by 7750.
        Assert.DoesNotContain(banner, EngineHost.Messages);
        Frames(100);
        Assert.Single(EngineHost.Messages, m => m == banner);
        Frames(6200);
        Assert.Equal(2, EngineHost.Messages.FindAll(m => m == banner).Count);
    }
}
