/*
 * Drives the Game and Welcome scenes the way a player would, through button clicks, toggles,
 * sliders, key presses, axis values and stepped frames. It then checks saved Prefs and
 * PlayerPrefs, component state, and the messages EngineHost records for opened pages and for
 * quitting. GameTest resets the engine and the SDK's ad flag before each test, but within a test
 * saved values survive each Load, which the reload, refresh, cooldown and video-count tests depend
 * on. Values that a scene reads at start are written to Prefs before Load, and Frames follows most
 * steps so per-frame code runs before its effects are asserted.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using IxdaRen.SwiftShadows;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 2, 3, 14 to 17 and 19: settings, truck customising, welcome, more games and quit, lightning, cameras, counters.
public class MenuTests : GameTest
{
    /// <summary>
    /// Every settings-panel path in these tests starts under this prefix, and the truck detail view
    /// lies inside its garage.
    /// </summary>
    const string Panel = "UI/SettingsPanel/";
    const string Detail = Panel + "Garage/TruckDetail/";
    static readonly string[] GameInfo = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "gameInfo.txt"));

    /// <summary>
    /// Counts OnPreRender calls on the camera it is added to, so a test can compare how many frames
    /// each camera actually rendered.
    /// </summary>
    class RenderCount : MonoBehaviour
    {
        public int count;
        void OnPreRender() => count++;
    }

    static Toggle Tog(string path) => Get<Toggle>(Panel + path);

    /// <summary>
    /// Pausing opens the settings panel, and its Garage tab holds Customize. A frame passes
    /// afterwards, before tests inspect the truck copy and its orbit camera.
    /// </summary>
    static void OpenTruckDetail()
    {
        Load("Game");
        Click("UI/Pause");
        Click(Panel + "Header/Garage");
        Click(Panel + "Garage/Garage/Customize");
        Frames(1);
    }

    [Fact]
    public void SettingsOpenWithSavedValuesPauseAndCloseUnpauses()
    {
        // Written before Load so the scene shows them when it starts. Controller 0 selects the
        // Button toggle, Resolution 1 selects the 100 toggle, and 1234 is shown as 1,234.
        Prefs.Money = 1234;
        Prefs.Level = 4;
        Prefs.Player = "Ann";
        Prefs.Sensitivity = 0.3f;
        Prefs.Audio = 0.4f;
        Prefs.Resolution = 1f;
        Prefs.Shadows = "Off";
        Prefs.Controller = 0;
        Load("Game");
        Click("UI/Pause");
        Frames(1);

        // Pausing stops time and hides the in-game buttons, and the panel has no Iap child.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Active("UI/Pause") || Active("UI/OtherButtons"));
        Assert.Null(Find(Panel).transform.Find("Iap"));
        Assert.True(Tog("Controls/Controllers/Button").isOn && Tog("Settings/Resolution/100").isOn && Tog("Settings/Shadows/Off").isOn);
        Assert.Equal(0.3f, Get<Slider>(Panel + "Controls/Sensitivity/Slider").value);
        Assert.Equal(0.4f, Get<Slider>(Panel + "Settings/Sound/Slider").value);
        Assert.Equal("1,234", TextOf(Panel + "Navigation/Panel/Profile/Panel/Balance"));
        Assert.Equal("4", TextOf(Panel + "Navigation/Panel/Profile/Panel/Experience"));
        Assert.Equal("Ann", TextOf(Panel + "Navigation/Panel/Header/Name"));
        Assert.Equal("Renault", TextOf(Panel + "Garage/Garage/Truck/Name"));

        // Closing restores normal time and a fixed step of 0.02 seconds.
        Click(Panel + "Header/Close");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.True(Active("UI/Pause") && Active("UI/OtherButtons"));
    }

    [Fact]
    public void ControllerToggleIsKeptAndSensitivityTurnsTheWheel()
    {
        Load("Game");
        RCC_MobileButtons controls = Get<RCC_MobileButtons>("UI/Controls");
        Click("UI/Pause");
        // Setting isOn fires the toggle's handler, which saves Controller 1 and switches the
        // mobile controls to TILT at once. Reopening the panel shows the saved choice.
        Tog("Controls/Controllers/Tilt").isOn = true;
        Assert.Equal(1, Prefs.Controller);
        Assert.Equal(RCC_MobileButtons.MobileController.TILT, controls.mobileController);
        Click(Panel + "Header/Close");
        Click("UI/Pause");
        Assert.True(Tog("Controls/Controllers/Tilt").isOn);
        Assert.False(Tog("Controls/Controllers/Steering").isOn);

        Tog("Controls/Controllers/Steering").isOn = true;
        // Steering saves as 2, and the slider writes sensitivity both to Prefs and to the live
        // controls.
        Get<Slider>(Panel + "Controls/Sensitivity/Slider").value = 1f;
        Assert.Equal(2, Prefs.Controller);
        Assert.Equal(1f, Prefs.Sensitivity);
        Assert.Equal(1f, controls.sensitivity);
        Click(Panel + "Header/Close");
        EngineHost.SetAxis("Horizontal", 0.5f);
        Frames(1);
        // Euler angles wrap to 0-360, so 210 means the wheel is at -150 degrees after one frame of
        // Horizontal at 0.5 with full sensitivity.
        Assert.Equal(210f, Find("UI/Controls/SteeeringWheel/Steering Wheel").transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void GearSoundAndTimeSettingsApply()
    {
        Load("Game");
        Click("UI/Pause");
        // The Manual toggle turns the truck controller's automatic gear off and swaps the gear
        // panels; Auto swaps them back.
        Tog("Controls/Gear/Manual").isOn = true;
        Assert.Equal("Manual", Prefs.Gear);
        Assert.False(Get<RCC_CarControllerV3>("Truck").automaticGear);
        Assert.True(Active("UI/Controls/ManualGear") && !Active("UI/Controls/Gear"));
        Tog("Controls/Gear/Auto").isOn = true;
        Assert.Equal("Auto", Prefs.Gear);
        Assert.True(Get<RCC_CarControllerV3>("Truck").automaticGear);
        Assert.True(!Active("UI/Controls/ManualGear") && Active("UI/Controls/Gear"));

        // The sound slider sets the listener volume as well as the saved value.
        Get<Slider>(Panel + "Settings/Sound/Slider").value = 0.25f;
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal(0.25f, Prefs.Audio);
        float hour = Get<TOD_Sky>("Assets/Sky Dome").Cycle.Hour;
        Click(Panel + "Settings/Time/Button");
        // The time button moves the sky clock on one hour, wrapping at midnight, so 23.5 would
        // become 0.5.
        Assert.Equal((hour + 1f) % 24f, Get<TOD_Sky>("Assets/Sky Dome").Cycle.Hour);
    }

    [Fact]
    public void ReloadKeepsFuelUseAndRestoresDamageControlsAndTheJobLine()
    {
        // Saved damage, gear and controller are set before the job scene loads, and the reload
        // must bring each of them back.
        Prefs.TruckDamage = 0.4f;
        Prefs.Gear = "Manual";
        Prefs.Controller = 1;
        LoadWithJob(false);
        // Fuel is set to 0.4 and 300 frames run before reloading. After the reload the gauge must
        // still read 0.4 to two decimals.
        Get<Image>("UI/DashBoard/Fuel/Radial").fillAmount = 0.4f;
        Frames(300);
        Load("Game");

        Assert.Equal(0.4f, Get<Image>("UI/DashBoard/Fuel/Radial").fillAmount, 2);
        Assert.Equal(0.4f, Get<Image>("UI/DashBoard/TruckDamage/Radial").fillAmount);
        Assert.False(Get<RCC_CarControllerV3>("Truck").automaticGear);
        Assert.True(Active("UI/Controls/ManualGear") && !Active("UI/Controls/Gear"));
        Assert.Equal(RCC_MobileButtons.MobileController.TILT, Get<RCC_MobileButtons>("UI/Controls").mobileController);
        // The job line shows the destination and the reward as formatted by MoneyStr.
        Assert.Equal("To: Leipzig, " + TsTools.MoneyStr(10000), TextOf("UI/DashBoard/BottomBg/CurrentJob"));
    }

    [Fact]
    public void CustomisingBuysAColourAndAnItemForTheDrivingTruck()
    {
        // Enough money for the 2,500 total chosen below.
        Prefs.Money = 10000;
        OpenTruckDetail();
        // Customizing works on a clone of the current truck inside TruckDetail, and the orbit
        // camera targets that clone.
        Transform copy = Find("Assets/TruckDetail/Renault(Clone)").transform;
        Transform camera = Find("Assets/TruckDetail/Camera").transform;
        Assert.Same(copy, camera.GetComponent<MouseOrbit>().target);
        float yaw = camera.eulerAngles.y;
        EngineHost.SetAxis("Mouse X", 1f);
        Frames(1);
        // One frame of Mouse X at 1 turns the camera 5 degrees around the copy, and the camera
        // stays 10 units away.
        Assert.Equal((yaw + 5f) % 360f, camera.eulerAngles.y, 2);
        Assert.Equal(10f, Vector3.Distance(camera.position, copy.position), 2);

        Click(Detail + "Colors/Head/Red");
        Click(Detail + "Options/Middle/2");
        // The chosen item must sit at the position listed for this truck and item number in
        // Custom.MiddleItemsPos.
        Vector3 pos = Custom.MiddleItemsPos.First(p => p.truck == "Renault" && p.item == 2).pos;
        Assert.Equal("Red", copy.Find("truckNew").GetComponent<MeshRenderer>().material.name);
        Assert.Equal(pos, copy.Find("Chassis/Upgrade/Middle/2(Clone)").localPosition);
        Assert.Equal("Total : 2,500", TextOf(Detail + "Apply/Text"));
        // Apply only asks for confirmation. The purchase happens on Yes: it takes 10000 - 2500 =
        // 7500 and copies the colour and item onto the driving truck before the detail view
        // closes.
        Click(Detail + "Apply");
        Click(Detail + "Sure/Bg/Yes");
        Frames(1);

        Assert.Equal(7500f, Prefs.Money);
        Assert.Equal("7,500", TextOf(Panel + "Navigation/Panel/Profile/Panel/Balance"));
        Assert.Equal("Red", Prefs.TruckTopColor);
        Assert.Equal(2, Prefs.TruckMiddleItem);
        Assert.Equal("Red", Get<MeshRenderer>("Truck/truckNew").material.name);
        Assert.Equal(pos, Find("Truck/Chassis/Upgrade/Middle/2(Clone)").transform.localPosition);
        Assert.False(Active("Assets/TruckDetail") || Active(Detail));
    }

    [Fact]
    public void CustomisingChargesOnlyWhatIsNewAndRefusesWhenShort()
    {
        // Item 2 is marked as already bought for this truck, so it shows Owned and adds nothing to
        // the total, while item 1 adds 1,000.
        Prefs.SetBoughtMiddleItem("Renault", 2);
        Prefs.Money = 100;
        OpenTruckDetail();
        Assert.True(Active(Detail + "Options/Middle/2/Owned") && !Active(Detail + "Options/Middle/2/Price"));
        Click(Detail + "Options/Middle/2");
        Assert.Equal("Total :  0,00", TextOf(Detail + "Apply/Text"));
        Click(Detail + "Options/Middle/1");
        Assert.Equal("Total : 1,000", TextOf(Detail + "Apply/Text"));
        // Removing the item clears the total and empties the copy's middle slot. A frame passes
        // before the child count is checked.
        Click(Detail + "Options/Middle/Remove");
        Frames(1);
        Assert.Equal("Total :  0,00", TextOf(Detail + "Apply/Text"));
        Assert.Equal(0, Find("Assets/TruckDetail/Renault(Clone)/Chassis/Upgrade/Middle").transform.childCount);

        // A new body colour costs more than the 100 held, so Yes shows NoMoney and leaves both the
        // colour and the money unchanged.
        Click(Detail + "Colors/Body/Blue");
        Click(Detail + "Apply");
        Click(Detail + "Sure/Bg/Yes");
        Assert.True(Active(Detail + "NoMoney"));
        Assert.Equal("Grey", Prefs.TruckBottomColor);
        Assert.Equal(100f, Prefs.Money);

        // Purchases are kept per truck. After switching the current truck and reopening Customize,
        // applying leaves no middle item, and the item bought for the first truck does not count
        // as bought for the second.
        Click(Detail + "Options/Middle/2");
        Click(Detail + "Close");
        Prefs.CurrentTruck = "Volvo";
        Click(Panel + "Garage/Garage/Customize");
        Frames(1);
        Click(Detail + "Apply");
        Click(Detail + "Sure/Bg/Yes");
        Assert.Equal(0, Prefs.TruckMiddleItem);
        Assert.False(Prefs.GetBoughtMiddleItem("Volvo", 2));
    }

    [Fact]
    public void WelcomeShowsProfileStatsMovingRoadTrafficAndTruckThenPlays()
    {
        Prefs.Player = "Ann";
        Prefs.Level = 7;
        // A fixed seed makes the traffic on the welcome road repeat from run to run.
        UnityEngine.Random.InitState(3);
        Load("Welcome");
        Assert.Equal("Ann", TextOf("Canvas/" + UIReName.PlayerNamePath));
        Assert.Equal("7", TextOf("Canvas/" + UIReName.PlayerLvPath));
        Assert.False(Get<MeshRenderer>("Bg/Truck/Cab").enabled);
        Transform road = Find("MoveRoad/Roads/Road0").transform;
        float z = road.localPosition.z;
        // Counting Load's two frames, the trailer is still hidden after 99 frames and both parts
        // are shown by 104. The yaw check expects 103 steps of half a degree, which is 51.5
        // degrees.
        Frames(97);
        Assert.False(Get<MeshRenderer>("Bg/Truck/Trailer").enabled);
        Frames(5);
        Assert.True(Get<MeshRenderer>("Bg/Truck/Cab").enabled && Get<MeshRenderer>("Bg/Truck/Trailer").enabled);
        Assert.True(road.localPosition.z < z);
        Assert.Equal(103 * 0.5f, Find("Bg/Truck").transform.eulerAngles.y, 1);

        // The traffic holds two cars without rigidbodies. The loop waits up to 5000 frames for one
        // of them to appear, and only one may be active then.
        Transform[] cars = Find("MoveRoad/Traffic").transform.Cast<Transform>().ToArray();
        Assert.Equal(2, cars.Length);
        Assert.All(cars, c => Assert.Null(c.GetComponent<Rigidbody>()));
        for (int i = 0; i < 5000 && !cars.Any(c => c.gameObject.activeSelf); i++)
        {
            Frames(1);
        }
        Transform car = cars.Single(c => c.gameObject.activeSelf);
        float carZ = car.localPosition.z;
        Frames(1);
        // An active car moves forward along z, and its front-left and rear-left wheels use the
        // spin controller held by WelcomeInit.
        Assert.True(car.localPosition.z > carZ);
        RuntimeAnimatorController spin = Get<WelcomeInit>("Bg/RenderCam").spin;
        Assert.Same(spin, car.Find("Wheels/FL").GetComponent<Animator>().runtimeAnimatorController);
        Assert.Same(spin, car.Find("Wheels/RL").GetComponent<Animator>().runtimeAnimatorController);

        // The stats button shows the player state, and Play loads the scene that holds the
        // dashboard.
        Click("Canvas/" + UIReName.ShowStatsButtonPath);
        Assert.True(Active("Canvas/" + UIReName.PlayerStatePath));
        Click("Canvas/" + UIReName.PlayButtonPath);
        Frames(1);
        Assert.True(Active("UI/DashBoard"));
    }

    [Fact]
    public void WelcomeCarouselPagesSetTheShownGame()
    {
        Load("Welcome");
        ScrollViewController sv = Get<ScrollViewController>("Canvas/BackGround/Carousel");
        // The carousel starts on page 0 with its content at x 892. Counting Load's frames, page 1
        // is shown by frame 62 and page 2 by frame 262, each with its dot darkened, and by frame
        // 512 it has wrapped back to page 0 and x 892.
        Assert.Equal(892f, sv.content.localPosition.x);
        Assert.Equal(0, UISdkInterstitial._index);
        Frames(60);
        Assert.Equal(1, UISdkInterstitial._index);
        Assert.True(sv.dot2.color.r == 0f && sv.dot1.color.r > 0f);
        Assert.True(sv.content.localPosition.x < 892f);
        Frames(200);
        Assert.Equal(2, UISdkInterstitial._index);
        Assert.True(sv.content.localPosition.x < 0f && sv.dot3.color.r == 0f);
        Frames(250);
        Assert.Equal(0, UISdkInterstitial._index);
        Assert.Equal(892f, sv.content.localPosition.x);
    }

    [Fact]
    public void MoreGamesListsGameInfoAndSavesTheClickedPage()
    {
        Load("Welcome");
        // Both the list and its mask stay hidden until the MoreGames button is clicked.
        Assert.False(Active("MoreGames/MoreGame") || Active("MoreGames/Mask"));
        Click("Canvas/BackGround/MoreGames");
        Frames(1);
        Assert.True(Active("MoreGames/Mask"));
        for (int i = 0; i < 3; i++)
        {
            // Each icon's title, description and texture come from the matching game in
            // gameInfo.txt and in icon_sprite.
            Assert.Equal(GameInfo[3 * i], TextOf("MoreGames/MoreGame/Icons/Icon" + i + "/Title"));
            Assert.Equal(GameInfo[3 * i + 2], TextOf("MoreGames/MoreGame/Icons/Icon" + i + "/Des"));
            Assert.Same(MoreGames.Instance.icon_sprite[i], Get<RawImage>("MoreGames/MoreGame/Icons/Icon" + i + "/Icon").texture);
        }
        // Clicking the second icon opens that game's store page, which EngineHost records as an
        // [open] message, and saves 2 under url_1.
        Click("MoreGames/MoreGame/Icons/Icon1");
        Assert.Equal("[open] https://play.google.com/store/apps/details?id=" + GameInfo[4], EngineHost.Messages.Last());
        Assert.Equal(2, PlayerPrefs.GetInt("url_1"));
        Click("MoreGames/MoreGame/All");
        Assert.Equal("[open] https://play.google.com/store/apps/developer?id=Sample+Apps+Team", EngineHost.Messages.Last());

        Click("MoreGames/MoreGame/Close");
        Frames(1);
        Assert.False(Active("MoreGames/MoreGame") || Active("MoreGames/Mask"));

        // A replacement text with CRLF endings and a blank line between games must still parse as
        // two games, so index 1 gives the second id and description.
        MoreGames.Instance.gameInfo = new TextAsset("A\r\ncom.a\r\nAbout A\r\n\r\nB\r\nnet.b\r\nAbout B\r\n");
        MoreGames.Instance.SetContents();
        MoreGames.Instance.ClickUrl(1);
        Assert.Equal("[open] https://play.google.com/store/apps/details?id=net.b", EngineHost.Messages.Last());
        Assert.Equal("About B", MoreGames.Instance.GetMoreGameDes(1));
    }

    [Fact]
    public void LocalAdOpensTheShownGameAndStopsAfterAllThreeWereClicked()
    {
        Load("Welcome");
        // The Ad button shows a popup for one game after some frames. Its Download button opens
        // the id on the line after the shown title.
        Click("Canvas/BackGround/Ad");
        Frames(10);
        Assert.True(Active("MoreGames/PopAd") && Active("MoreGames/Mask"));
        int shown = Array.IndexOf(GameInfo, TextOf("MoreGames/PopAd/Name"));
        Click("MoreGames/PopAd/Download");
        Assert.Equal("[open] https://play.google.com/store/apps/details?id=" + GameInfo[shown + 1], EngineHost.Messages.Last());
        Click("MoreGames/PopAd/Close");
        Assert.False(Active("MoreGames/PopAd"));

        Click("Canvas/BackGround/MoreGames");
        Frames(1);
        // Once all three games have been clicked, the Ad button opens the full list instead of the
        // popup.
        for (int i = 0; i < 3; i++)
        {
            Click("MoreGames/MoreGame/Icons/Icon" + i);
        }
        Click("Canvas/BackGround/Ad");
        Frames(1);
        Assert.False(Active("MoreGames/PopAd"));
        Assert.True(Active("MoreGames/MoreGame"));
    }

    [Fact]
    public void EscapeOpensTheQuitFlowOnEachVisitAndCloseQuitGameClosesIt()
    {
        Load("Welcome");
        // Escape opens the quit dialog. Rate opens this app's own store page, and Ad shows an
        // interstitial that closes separately from the dialog.
        EngineHost.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.True(Active("QuitGameNormal/Quit"));
        Click("QuitGameNormal/Quit/Rate");
        Assert.Equal("[open] https://play.google.com/store/apps/details?id=" + Application.identifier, EngineHost.Messages.Last());
        Click("QuitGameNormal/Quit/Ad");
        Assert.True(Active("QuitGameNormal/Interstitial"));
        Click("QuitGameNormal/Interstitial/Close");
        Assert.False(Active("QuitGameNormal/Interstitial"));
        CytarenSdk.Instance.CloseQuitGame();
        Assert.False(Active("QuitGameNormal/Quit"));

        // Going to Game and back must leave Escape working on the next visit, and Yes ends with a
        // [quit] message.
        Load("Game");
        Load("Welcome");
        EngineHost.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.True(Active("QuitGameNormal/Quit"));
        Click("QuitGameNormal/Quit/Yes");
        Assert.Equal("[quit]", EngineHost.Messages.Last());
    }

    [Fact]
    public void RefreshLimitHoldsOnTheSameDayAndRefillsAfterTheResetDay()
    {
        Load("Game");
        // Three refreshes are allowed per day. Each successful call uses one, the remaining count
        // is kept across loads, and a fourth call returns false with 0 left.
        Assert.True(RefreshMgr.Instance.RefreshTimes());
        Assert.False(RefreshMgr.Instance.IsRefreshOver());
        Load("Game");
        Assert.Equal(2, RefreshMgr.Instance.GetLeftRefreshTimes());
        Assert.True(RefreshMgr.Instance.RefreshTimes());
        Load("Game");
        Assert.True(RefreshMgr.Instance.RefreshTimes());
        Assert.False(RefreshMgr.Instance.RefreshTimes());
        Assert.Equal(0, RefreshMgr.Instance.GetLeftRefreshTimes());

        // Moving the saved reset date back two days, parsed and written in the current culture,
        // refills the count to 3 on the next load.
        PlayerPrefs.SetString("resetTimes", DateTime.Parse(PlayerPrefs.GetString("resetTimes")).AddDays(-2).ToString());
        Load("Game");
        Assert.Equal(3, RefreshMgr.Instance.GetLeftRefreshTimes());
    }

    static VideoEventMgr CooldownEvent()
    {
        // Builds a 30-minute cooldown event with its own save tags. One frame runs so its start-up
        // code has run before it is used.
        VideoEventMgr cd = new GameObject("Cooldown").AddComponent<VideoEventMgr>();
        cd.cur_event_tpe = VideoEventMgr.Event_type.TYPE_CD_TIME;
        cd.total_minutes_cd_time = 30;
        cd.cdtime_save_tag = "cdTime";
        cd.cishu_save_tag = "cdTimes";
        Frames(1);
        return cd;
    }

    [Fact]
    public void CooldownsOutlastARestartInAnotherLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Times are saved under one culture and read back under another, so the stored dates
            // must not depend on the culture's format.
            CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
            Load("Game");
            CytarenSdk.SetLastWatchTime();
            CooldownEvent().PlayVideoEvent();
            RefreshMgr.Instance.RefreshTimes();

            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            // Destroying the SDK object and clearing IsAdInitDone makes the next load start the
            // SDK again from saved values, as a restart would.
            UnityEngine.Object.Destroy(Find("CytarenSdk"));
            CytarenSdk.IsAdInitDone = false;
            Load("Game");
            Assert.False(CytarenSdk.IsCoolingDownOver());
            Assert.False(CooldownEvent().IsCDTimeOver());
            Assert.False(RefreshMgr.Instance.IsRefreshOver());
            // One refresh was used before the restart, so 2 of 3 remain.
            Assert.Equal(2, RefreshMgr.Instance.GetLeftRefreshTimes());
        }
        finally
        {
            // The current culture belongs to the thread, so it is put back even when an assertion
            // fails, and later tests run in the original culture.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void VideoEventsAreCountedAcrossStarts()
    {
        Load("Game");
        Get<VideoEventMgr>("Assets/Ads").PlayVideoEvent();
        Get<VideoEventMgr>("Assets/Ads").PlayVideoEvent();
        // Two plays are not enough. The count survives the reload, and the third play makes it
        // enough.
        Assert.False(Get<VideoEventMgr>("Assets/Ads").IsCishuEnough());
        Load("Game");
        Get<VideoEventMgr>("Assets/Ads").PlayVideoEvent();
        Assert.Equal(3, Get<VideoEventMgr>("Assets/Ads").GetCurCishu());
        Assert.True(Get<VideoEventMgr>("Assets/Ads").IsCishuEnough());
    }

    [Fact]
    public void LightningStrikeFlashesTheSkyThenThunders()
    {
        Load("Game");
        Ligtning lightning = Get<Ligtning>("Assets/Sky Dome/Ligtning");
        TOD_Sky sky = Get<TOD_Sky>("Assets/Sky Dome");
        // Waits up to 600 frames for a strike, then steps through it looking for a frame with sky
        // brightness 2 and the light on.
        for (int i = 0; i < 600 && !lightning.striking; i++)
        {
            Frames(1);
        }
        bool flashed = false;
        while (lightning.striking)
        {
            Frames(1);
            flashed |= sky.Atmosphere.Brightness == 2f && Get<Light>("Assets/Sky Dome/Ligtning").enabled;
        }
        Assert.True(flashed);
        Frames(1);
        // After the strike, brightness returns to 1.5 and the light and both bolt objects are off.
        Assert.Equal(1.5f, sky.Atmosphere.Brightness);
        Assert.False(Get<Light>("Assets/Sky Dome/Ligtning").enabled || Active("Assets/Sky Dome/Lightning/1") || Active("Assets/Sky Dome/Lightning/2"));

        AudioSource thunder = Get<AudioSource>("Assets/Sky Dome/Ligtning");
        // Thunder comes after the flash: within 200 frames the source must be playing one of the
        // strikeSound clips.
        for (int i = 0; i < 200 && !thunder.isPlaying; i++)
        {
            Frames(1);
        }
        Assert.Contains(thunder.clip, lightning.strikeSound);
        Assert.True(thunder.isPlaying);
    }

    [Fact]
    public void CamerasFollowTheTruckAndRender()
    {
        Load("Game");
        RenderCount nav = Find("NavigationCamera").AddComponent<RenderCount>();
        RenderCount rear = Find("Truck/Mirrors/Rear").AddComponent<RenderCount>();
        // After 50 frames with the truck at (100, 0, 100), the navigation camera sits at (100, 70,
        // 20), 70 up and 80 back. It renders 10 to 13 times and the rear mirror 16 to 21 times, so
        // both render less often than every frame.
        Find("Truck").transform.position = new Vector3(100f, 0f, 100f);
        Frames(50);
        Assert.Equal(0f, Vector3.Distance(new Vector3(100f, 70f, 20f), Find("NavigationCamera").transform.position), 2);
        Assert.InRange(nav.count, 10, 13);
        Assert.InRange(rear.count, 16, 21);
        // The rear mirror has no ShadowsCameraEvents, and the hood camera's rigidbody
        // interpolates.
        Assert.Null(Get<ShadowsCameraEvents>("Truck/Mirrors/Rear"));
        Assert.Equal(RigidbodyInterpolation.Interpolate, Get<Rigidbody>("Truck/HoodCamera").interpolation);

        // Taking control away turns the side mirror cameras off; giving it back turns them on
        // again after a frame.
        Get<RCC_CarControllerV3>("Truck").canControl = false;
        Frames(1);
        Assert.False(Get<Camera>("Truck/Mirrors/Left").enabled || Get<Camera>("Truck/Mirrors/Right").enabled);
        Get<RCC_CarControllerV3>("Truck").canControl = true;
        Frames(1);
        Assert.True(Get<Camera>("Truck/Mirrors/Left").enabled);
    }

    [Fact]
    public void MapOrbitIsClampedByItsZoom()
    {
        Load("Game");
        Application.isEditor = true;
        Click("UI/Pause");
        Frames(1);
        OrbitMap map = Get<OrbitMap>(Panel + "Navigation/Nav/RawImage");
        Transform cam = Find("Assets/MenuNavigation/NavCam").transform;
        EngineHost.SetAxis("Mouse ScrollWheel", 1f);
        Frames(1);
        // Scrolling in zooms the map camera to a field of view of 40.
        Assert.Equal(40f, cam.Find("MenuNavCam").GetComponent<Camera>().fieldOfView);

        map.OnPointerDown(null);
        EngineHost.SetAxis("Mouse ScrollWheel", 0f);
        EngineHost.SetAxis("Mouse X", -100f);
        EngineHost.SetAxis("Mouse Y", 100f);
        EngineHost.PressKey(KeyCode.Mouse0);
        Frames(1);
        // With the pointer held down, a drag of -100 in X and 100 in Y moves the camera to (1200,
        // -1700), with z unchanged.
        Assert.Equal(new Vector3(1200f, -1700f, cam.localPosition.z), cam.localPosition);
        EngineHost.SetAxis("Mouse ScrollWheel", -1f);
        Frames(1);
        // Scrolling out widens the view to 90, and the allowed y range shrinks with it, pulling
        // -1700 back to -1500.
        Assert.Equal(90f, cam.Find("MenuNavCam").GetComponent<Camera>().fieldOfView);
        Assert.Equal(-1500f, cam.localPosition.y);
    }
}
