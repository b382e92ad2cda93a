/*
 * Builds the truck game scene entirely in code. RegisterResources stores truck, material, upgrade
 * and trailer prefabs under string paths. Build then creates inactive roots for the SDK, the
 * player truck, assets, world, UI and cameras, wiring components to named child paths, and
 * activates every root at the end. Two fields carry state between the steps: player is set before
 * UI reads its Wy_Test, and navCam is set in Assets before Navigation hands it to OrbitMap. UI
 * code also looks up DashBoard's DashboardButtons, so Dashboard must run before Controls and
 * before those lookups.
 */
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using IxdaRen.SwiftShadows;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class GameScene
{
    /// <summary>
    /// The index of a city here sets its position through CityPos, its pin offset, its spline pair
    /// names and its job list. Each name must also parse as a Custom.Cities member, or Enum.Parse
    /// in World throws.
    /// </summary>
    public static readonly string[] Cities = { "Berlin", "Bremen", "Leipzig", "Frankfurt", "Prague" };
    /// <summary>
    /// Each name yields both a registered truck prefab and a default material of the same name.
    /// </summary>
    public static readonly string[] Trucks = { "Volvo", "Renault", "Daf", "Iveco", "Ford", "Mercedes", "Scania" };
    /// <summary>
    /// Registered as materials under Truck/Colors/Materials/&lt;color&gt;.
    /// </summary>
    public static readonly string[] Colors = { "Red", "Blue", "Black", "White" };
    /// <summary>
    /// Parts, PartCounts and PartPrices are parallel arrays indexed by part: Top has options 1–2,
    /// Middle and Bottom have 1–3.
    /// </summary>
    static readonly string[] Parts = { "Top", "Middle", "Bottom" };
    static readonly int[] PartCounts = { 2, 3, 3 };
    /// <summary>
    /// Option i of a part costs PartPrices[p] * i, so Middle option 3 is 1000 * 3 = 3000.
    /// </summary>
    static readonly int[] PartPrices = { 1500, 1000, 800 };
    /// <summary>
    /// Each row supplies a trailer prefab and resource name, plus the level, load and price copied
    /// into the garage list.
    /// </summary>
    static readonly (string name, int level, string load, float price)[] TrailerTable =
    {
        ("Container", 1, "Electronics", 5000), ("Tanker", 1, "Fuel", 6000), ("Flatbed", 1, "Steel", 4000),
        ("Log", 3, "Wood", 9000), ("Cement", 5, "Cement", 12000), ("Car", 8, "Cars", 20000)
    };
    /// <summary>
    /// Parent of the menu navigation camera, set in Assets and read in Navigation; it stays null if
    /// Navigation runs first.
    /// </summary>
    static Transform navCam;
    /// <summary>
    /// The driving truck created in Build; Navigation wires its Wy_Test balance text and free-money
    /// button.
    /// </summary>
    static GameObject player;

    public static Vector3 CityPos(int i)
    {
        // Cities lie 2000 units apart along x, and odd indices are pushed 1500 along z: i = 1
        // gives (2000, 0, 1500) and i = 2 gives (4000, 0, 0).
        return new Vector3(i * 2000f, 0f, (i % 2) * 1500f);
    }

    /// <summary>
    /// Scenes.Register calls this before any scene is built. Trucks go in with driving false, so
    /// resource copies get no hood camera or mirrors.
    /// </summary>
    public static void RegisterResources()
    {
        foreach (string truck in Trucks)
        {
            Resource("Truck/" + truck, Truck(Prefab(truck), false));
            Resource("Truck/Colors/Materials/Deafault/" + truck, Mat(truck));
        }
        foreach (string color in Colors)
        {
            Resource("Truck/Colors/Materials/" + color, Mat(color));
        }
        for (int p = 0; p < Parts.Length; p++)
        {
            // Options are numbered from 1, which gives paths such as Truck/Upgrade/Middle/3.
            for (int i = 1; i <= PartCounts[p]; i++)
            {
                GameObject item = Prefab(i.ToString());
                Add<MeshRenderer>(item, null);
                // Only Top items get a Light, on a child node that is switched off.
                if (Parts[p] == "Top")
                {
                    Off(Node(item, "Light")).AddComponent<Light>();
                }
                Resource("Truck/Upgrade/" + Parts[p] + "/" + i, item);
            }
        }
        foreach (var t in TrailerTable)
        {
            Resource("Trailers/" + t.name, Trailer(t.name));
        }
    }

    /// <summary>
    /// A trailer uses a kinematic Rigidbody and a ConfigurableJoint. Its connect point sits at z =
    /// 5, while the truck's sits at z = -2.
    /// </summary>
    static GameObject Trailer(string name)
    {
        GameObject go = Prefab(name);
        go.tag = "Trailer";
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<ConfigurableJoint>();
        go.AddComponent<RCC_TruckTrailer>();
        go.AddComponent<TruckDamage>().isTrailer = true;
        Node(go, "Static/ConnectPoint").transform.localPosition = new Vector3(0f, 1.2f, 5f);
        Add<BoxCollider>(go, "Chassis");
        // All four light nodes start inactive.
        foreach (string light in new[] { "Brake", "Reverse", "IndicatorLeft", "IndicatorRight" })
        {
            Off(Node(go, "Chassis/Lights/" + light));
        }
        return go;
    }

    // The driving truck and the Resources "Truck/<name>" prefabs share this build.
    public static GameObject Truck(GameObject go, bool driving)
    {
        // The object passed in is modified in place and returned. Both the scene truck and each
        // resource truck come out tagged Player.
        go.tag = "Player";
        go.AddComponent<RCC_CarControllerV3>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<TruckDamage>();
        // The wiper node is switched off before being handed to Wy_Test.
        go.AddComponent<Wy_Test>().wiper = Off(Node(go, "Chassis/Wiper"));
        GameObject traffic = Node(go, "PlayerTraffic");
        traffic.tag = "PlayerTraffic";
        traffic.AddComponent<BoxCollider>();
        Off(Node(go, "Arrow"));
        Node(go, "Static/ConnectPoint").transform.localPosition = new Vector3(0f, 1.2f, -2f);
        Add<RCC_Chassis>(go, "Chassis");
        // Switching off HeadLight also hides the LightPoint nodes below it. The Light components
        // added next stay inactive until something enables that subtree.
        foreach (string light in new[] { "HeadLight", "HeadLight/Head1/LightPoint1", "HeadLight/Head2/LightPoint2", "Brake", "Reverse", "IndicatorLeft", "IndicatorRight" })
        {
            Off(Node(go, "Chassis/Lights/" + light));
        }
        Add<Light>(go, "Chassis/Lights/HeadLight/Head1/LightPoint1");
        Add<Light>(go, "Chassis/Lights/HeadLight/Head2/LightPoint2");
        // The cab gets its own Rigidbody and ConfigurableJoint at a fixed offset on the chassis.
        GameObject head = Node(go, "Chassis/Head");
        head.transform.localPosition = new Vector3(0f, 1.85f, 1.7f);
        head.AddComponent<Rigidbody>();
        head.AddComponent<ConfigurableJoint>();
        // These Node calls only create empty children, so that paths looked up elsewhere exist.
        Node(head, "Interior");
        Node(head, "Upgrade/Top");
        Node(go, "Chassis/Upgrade/Middle");
        Node(go, "Chassis/Upgrade/Bottom");
        Node(go, "Chassis/Shadow");
        Add<MeshRenderer>(go, "truckNew");
        // Each sound gets an AudioSource with a one-second blank clip, and only Stick stays
        // active.
        foreach (string sound in new[] { "Stick", "Blinker", "Reverse" })
        {
            Add<AudioSource>(go, "Sounds/" + sound).clip = BlankClip(sound);
            Node(go, "Sounds/" + sound).SetActive(sound == "Stick");
        }
        Node(go, "CameraPos").transform.localPosition = new Vector3(-0.5f, 2.4f, 1.9f);
        Node(head, "Wipers/Left");
        Node(head, "Wipers/Right");
        foreach (string part in new[] { "Wheel Colliders", "All Contact Particles", "All Audio Sources", "COM" })
        {
            Node(go, part);
        }
        // Only the scene truck gets the disabled hood camera, the side mirrors and the rear mirror
        // camera with its shadow components.
        if (driving)
        {
            Add<Camera>(go, "HoodCamera").enabled = false;
            Add<Rigidbody>(go, "HoodCamera");
            Add<RCC_HoodCamera>(go, "HoodCamera");
            foreach (string side in new[] { "Left", "Right" })
            {
                Add<Camera>(go, "Mirrors/" + side);
                Add<RCC_Mirror>(go, "Mirrors/" + side);
            }
            Add<Camera>(go, "Mirrors/Rear");
            Add<ShadowsCameraEvents>(go, "Mirrors/Rear");
            Add<NoShadowsCamera>(go, "Mirrors/Rear");
            Add<MirrorCamera>(go, "Mirrors/Rear");
        }
        return go;
    }

    public static void Build()
    {
        // Roots is static, so it is cleared first; otherwise Activate and Program.Find would also
        // see roots from an earlier build.
        Roots.Clear();
        Sdk();
        // The truck is placed 20 units along z from city 0, the same offset World gives each
        // TruckSpawn.
        player = Truck(Root("Truck"), true);
        player.transform.position = CityPos(0) + new Vector3(0f, 0f, 20f);
        // Assets must come before UI, because it sets navCam for Navigation.
        Assets(Root("Assets"));
        World();
        UI(Root("UI"));
        Cameras();
        // Nothing runs until every root is wired and switched on here.
        Activate();
    }

    static void Assets(GameObject assets)
    {
        GameObject ads = Node(assets, "Ads");
        RefreshMgr refresh = ads.AddComponent<RefreshMgr>();
        // These three values and the two VideoEventMgr fields are fixed settings passed straight
        // to the components.
        refresh.totalTimes = 3;
        refresh.resetTimesDay = 1;
        refresh.refreshTimeMinutes = 10;
        VideoEventMgr video = ads.AddComponent<VideoEventMgr>();
        video.total_cishu = 3;
        video.cishu_save_tag = "videoTimes";
        Add<RewardedAdsManager>(ads, "RewardedVideo");
        Add<InterstitialAdManager>(ads, "Interstitial");
        Add<BannerAd>(ads, "Banner");
        Add<WeatherTs>(assets, "Weather");

        GameObject sky = Node(assets, "Sky Dome");
        sky.AddComponent<TOD_Sky>();
        Off(Node(sky, "Lightning/1"));
        Off(Node(sky, "Lightning/2"));
        // The Light on the Ligtning node is added disabled, and the same node then gets the
        // Ligtning component with two blank thunder clips.
        Add<Light>(sky, "Ligtning").enabled = false;
        Ligtning lightning = Add<Ligtning>(sky, "Ligtning");
        lightning.strikeSound = new[] { BlankClip("Thunder1"), BlankClip("Thunder2") };
        lightning.rainIntensity = 1f;

        GameObject menu = Node(assets, "MenuNavigation");
        // Pins step 60 units in x and -40 units in z per city. For each pair i < j, an inactive
        // spline Navs/<A><B> is made: 5 cities give 10 splines.
        for (int i = 0; i < Cities.Length; i++)
        {
            GameObject pin = At(Node(menu, "Canvas/Pins/" + Cities[i]), new Vector3(17000f + i * 60f, 0f, 332f - i * 40f));
            Off(Node(pin, "To"));
            Img(pin, "Image");
            for (int j = i + 1; j < Cities.Length; j++)
            {
                GameObject nav = Off(Node(menu, "Navs/" + Cities[i] + Cities[j]));
                nav.AddComponent<CurvySpline>();
                for (int k = 0; k < 3; k++)
                {
                    // The three control points sit at the start, the middle and the end.
                    // Berlin–Bremen's CP1 is at Lerp((0,0,0), (2000,0,1500), 0.5) = (1000, 0,
                    // 750).
                    At(Node(nav, "CP" + k), Vector3.Lerp(CityPos(i), CityPos(j), k / 2f)).AddComponent<CurvySplineSegment>();
                }
            }
        }
        Off(Node(menu, "Tractor")).AddComponent<SplineController>();
        // navCam keeps the NavCam node, not the camera child.
        navCam = Add<Camera>(menu, "NavCam/MenuNavCam").transform.parent;

        GameObject detail = Off(Node(assets, "TruckDetail"));
        Add<Camera>(detail, "Camera");
        Add<MouseOrbit>(detail, "Camera");
    }

    static void World()
    {
        GameObject areas = Root("Areas");
        GameObject map = Root("Map");
        GameObject paths = Root("NavigationPath");
        for (int i = 0; i < Cities.Length; i++)
        {
            string city = Cities[i];
            Vector3 p = CityPos(i);
            SetCity set = At(Node(areas, "Cities/" + city), p).AddComponent<SetCity>();
            set.gameObject.AddComponent<BoxCollider>();
            set.jobs = new SetCity.Job[Cities.Length - 1];
            // j walks every city while n only counts the cities written, so the four jobs skip the
            // city itself and fill the array with no gaps.
            for (int j = 0, n = 0; j < Cities.Length; j++)
            {
                if (j != i)
                {
                    // Km is the straight-line distance divided by 10 and truncated. Berlin to
                    // Bremen is sqrt(2000² + 1500²) = 2500, which gives 250.
                    set.jobs[n++] = new SetCity.Job { City = (Custom.Cities)System.Enum.Parse(typeof(Custom.Cities), Cities[j]), Km = (int)(Vector3.Distance(p, CityPos(j)) / 10f) };
                }
            }
            // Trailer, truck and delivery points are fixed offsets from the city centre, and the
            // delivery area is turned 180°.
            At(Node(areas, "SpawnPoints/" + city + "/TrailerSpawn"), p + new Vector3(20f, 0f, 0f));
            At(Node(areas, "SpawnPoints/" + city + "/TruckSpawn"), p + new Vector3(0f, 0f, 20f));
            At(Node(areas, "DeliverAreas/" + city), p + new Vector3(-30f, 0f, 0f)).transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            At(Node(areas, "Loads/" + city + "Load"), p).AddComponent<LoadMap>();
            // Add reuses the node the line above just created and gives the load area its trigger
            // box.
            Add<BoxCollider>(areas, "Loads/" + city + "Load");

            // The map area starts inactive, with repair at +50 and gas at +60 along x.
            GameObject area = At(Off(Node(map, "Cities/" + city)), p);
            Station(area, city + "Repair", "Repair", p + new Vector3(50f, 0f, 0f));
            Station(area, city + "Gas", "Gas", p + new Vector3(60f, 0f, 0f));
            Add<OpenJobList>(area, city + "Repair/Jobs");
            Add<BoxCollider>(area, city + "Repair/Jobs");

            // Route paths join only neighbouring cities, so 5 cities give 4 paths. Arrows are
            // straight on even indices.
            if (i + 1 < Cities.Length)
            {
                GameObject path = Node(paths, city + "-" + Cities[i + 1]);
                path.AddComponent<CurvySpline>();
                path.AddComponent<NavigationPath>().IsArrowsStraight = i % 2 == 0;
                for (int k = 0; k < 4; k++)
                {
                    // Four points at k / 3 split each route into thirds.
                    At(Node(path, "P" + k), Vector3.Lerp(p, CityPos(i + 1), k / 3f)).AddComponent<CurvySplineSegment>();
                }
            }
        }
        // This is one extra load area, between the cities rather than in one.
        At(Node(areas, "Loads/HighwayLoad"), new Vector3(1000f, 0f, 700f)).AddComponent<LoadMap>();
        Off(Node(map, "Highway"));
    }

    static void Station(GameObject area, string name, string type, Vector3 p)
    {
        // Type is a string the RepairAndGas component reads, here "Repair" or "Gas".
        RepairAndGas s = At(Node(area, name), p).AddComponent<RepairAndGas>();
        s.Type = type;
        s.gameObject.AddComponent<BoxCollider>();
    }

    static void Cameras()
    {
        // The main camera root is tagged MainCamera.
        GameObject cam = Root("Main Camera", "MainCamera");
        cam.AddComponent<Camera>();
        GameObject park = Prefab("ParkSpot");
        park.AddComponent<ParkSpot>();
        park.AddComponent<BoxCollider>();
        // Init gets a ParkSpot prefab with its own trigger box.
        cam.AddComponent<Init>().parkSpot = park;
        // VehicleCameraController is given the MouseOrbit on the same object.
        cam.AddComponent<VehicleCameraController>().mouseOrbit = cam.AddComponent<MouseOrbit>();
        GameObject nav = Root("NavigationCamera");
        // The navigation camera starts disabled.
        nav.AddComponent<Camera>().enabled = false;
        nav.AddComponent<NavigationCamera>();
    }

    static void UI(GameObject ui)
    {
        ui.AddComponent<Canvas>();
        // Off returns the GameObject, so the debug text is built and then hidden.
        Off(Txt(ui, "debug").gameObject);
        Dashboard(ui);
        Controls(ui);

        GameObject repair = Off(Node(ui, "RepairGas"));
        // Pay and Watch get no listener in this method.
        Btn(repair, "Bg/Pay", null, "Pay");
        Btn(repair, "Bg/Watch", null, "Watch Video");
        Txt(repair, "Bg/Text");
        ui.transform.Find("DashBoard").GetComponent<DashboardButtons>().NoMoneyInRepair = Notice(repair, "NoMoney", "Not enough money");

        GameObject rescue = Off(Node(ui, "RescueMenu"));
        RescueTruck rt = rescue.AddComponent<RescueTruck>();
        Txt(rescue, "Window/Text");
        // The lambda fixes the argument to false for the pay button.
        Btn(rescue, "Window/Yes", () => rt.Rescue(false), "Pay");
        Btn(rescue, "Window/Video", rt.Video, "Watch Video");
        Btn(rescue, "Window/No", rt.HideUI, "No");
        rt.NoMoney = Notice(rescue, "NoMoney", "Not enough money");
        // This button sits on DashBoard and opens the inactive RescueMenu.
        Btn(ui, "DashBoard/Rescue", rt.ShowUI, "Rescue");

        GameObject show = Off(Node(ui, "ShowJobList"));
        Txt(show, "Bg/Text", "Do you want to see the job list?");
        // Yes has no listener here; only No closes the prompt.
        Btn(show, "Bg/Yes", null, "Yes");
        Btn(show, "Bg/No", () => show.SetActive(false), "No");

        GameObject done = Off(Node(ui, "JobDone"));
        JobFunctions jf = done.AddComponent<JobFunctions>();
        Txt(done, "Panel/Reward/Value");
        Txt(done, "Panel/Xp/Value");
        Btn(done, "Panel/Double", jf.WatchAd, "Double");
        Btn(done, "Panel/Close", () => done.SetActive(false), "Close");

        GameObject park = Off(Node(ui, "Autopark"));
        // Autopark calls AutoPark(true) on the JobFunctions object held by JobDone.
        Btn(park, "Bg/Button", () => jf.AutoPark(true), "Autopark");
        Add<Slider>(park, "Bg/Slider");
        Txt(park, "Bg/Wrong", "Wrong direction");

        GameObject panel = Off(Node(ui, "SettingsPanel"));
        // Pause opens the settings panel and also carries MenuEnable.
        Btn(ui, "Pause", () => panel.SetActive(true)).gameObject.AddComponent<MenuEnable>();
        SettingsPanel(panel);
    }

    static void Dashboard(GameObject ui)
    {
        GameObject dash = Node(ui, "DashBoard");
        DashboardButtons db = dash.AddComponent<DashboardButtons>();
        RCC_DashboardInputs di = dash.AddComponent<RCC_DashboardInputs>();
        // The button's "1/3" label is the text Program prints after its 300-frame run.
        Btn(dash, "Change Camera Button", () => db.OnClick("Camera"), "1/3");
        di.RPMNeedle = Node(dash, "RPM/Needle");
        di.KmhNeedle = Node(dash, "KMH/Needle");
        // Initial label values are placeholders that RCC_DashboardInputs overwrites at run time.
        di.KMHLabel = Txt(dash, "KMH/Value", "0");
        di.KMHLabelInside = Txt(dash, "Inside/KMH", "0");
        di.SpeedType = Txt(dash, "KMH/Type", "KMH");
        di.GearLabel = Txt(dash, "Gear", "D2");
        di.GearLabelInside = Txt(dash, "Inside/Gear", "D2");
        di.Hour = Txt(dash, "Hour", "12:00");
        di.FuelGuage = Img(dash, "Fuel/Radial");
        Txt(Off(Node(dash, "Fuel/Message")), "Image/Text");
        // The fuel and damage Call service buttons start hidden.
        Off(Btn(dash, "Fuel/FuelRunOut", () => db.OnClick("FuelRunOut"), "Call service").gameObject);
        di.GetFullOil = Off(Node(dash, "GetFullOil"));
        Btn(di.GetFullOil, "Yes", di.ClickGetFullOilYes, "Watch Video");
        Btn(di.GetFullOil, "No", di.CloseGetFull, "No");
        Btn(dash, "Fuel", () => di.GetFullOil.SetActive(true));
        Img(dash, "TruckDamage/Radial");
        Txt(Off(Node(dash, "TruckDamage/Message")), "Image/Text");
        Off(Btn(dash, "TruckDamage/Wreck", () => db.OnClick("Wreck"), "Call service").gameObject);
        Txt(dash, "BottomBg/CurrentJob");
        Off(Txt(dash, "BottomBg/CargoDamage", "Cargo damaged!").gameObject);
        db.leftIndicator = Img(dash, "Indicators/Left");
        db.rightIndicator = Img(dash, "Indicators/Right");
        Btn(dash, "StartStop", () => db.OnClick("StartStop"), "Start/Stop");

        GameObject other = Node(ui, "OtherButtons");
        Btn(other, "More", () => db.OnClick("OtherButtons"), "...");
        // Off hands back the button's GameObject, and its Image, added by Btn, is kept so
        // DashboardButtons can restyle it.
        db.wiperButton = Off(Btn(other, "Wiper", () => db.OnClick("Wiper")).gameObject).GetComponent<Image>();
        db.hazardButton = Off(Btn(other, "Hazard", () => db.OnClick("HazardLights")).gameObject).GetComponent<Image>();
        Off(Btn(other, "StartEngine", () => db.OnClick("StartEngine")).gameObject);
    }

    static void Controls(GameObject ui)
    {
        DashboardButtons db = ui.transform.Find("DashBoard").GetComponent<DashboardButtons>();
        GameObject controls = Node(ui, "Controls");
        controls.AddComponent<RCC_MobileButtons>();
        // Image references let DashboardButtons show the on/off state of these buttons.
        db.Headlights = Btn(controls, "Headlight", () => db.OnClick("Headlight")).GetComponent<Image>();
        db.leftIndicatorButton = Btn(controls, "LeftIndicator", () => db.OnClick("LeftIndicator")).GetComponent<Image>();
        db.rightIndicatorButton = Btn(controls, "RightIndicator", () => db.OnClick("RightIndicator")).GetComponent<Image>();
        Btn(controls, "Gear", () => db.OnClick("Gear"));
        Add<RectTransform>(controls, "Gear/img");
        // ManualGear is switched off before GearUp is added. GearDown reaches the same node by
        // path, because Node reuses existing children.
        Btn(Off(Node(controls, "ManualGear")), "GearUp", () => db.OnClick("GearUp"), "+");
        Btn(controls, "ManualGear/GearDown", () => db.OnClick("GearDown"), "-");
        Btn(controls, "CC", () => db.OnClick("CC"));
        Img(controls, "CC/CC");
        Off(Btn(controls, "ConnectTrailer", () => db.OnClick("ConnectTrailer"), "Connect").gameObject);
        GameObject wheel = Node(controls, "SteeeringWheel/Steering Wheel");
        // A null path puts the Image on the wheel node itself.
        Img(wheel, null);
        wheel.AddComponent<AlphaCheck>();
        wheel.AddComponent<SteeringWheel>();
    }

    static void SettingsPanel(GameObject panel)
    {
        // OnSettingsEnable keeps references to the four pages, and only Navigation starts active.
        OnSettingsEnable se = panel.AddComponent<OnSettingsEnable>();
        GameObject header = Node(panel, "Header");
        MenuChange mc = header.AddComponent<MenuChange>();
        Add<Purchaser>(panel, "Iap");
        se.nav = Navigation(Node(panel, "Navigation"));
        se.garage = Garage(Off(Node(panel, "Garage")));
        se.settings = Off(Node(panel, "Settings"));
        se.controls = Off(Node(panel, "Controls"));
        // Each foreach iteration captures its own page, so each header button passes its own name.
        foreach (string page in new[] { "Navigation", "Garage", "Settings", "Controls" })
        {
            Btn(header, page, () => mc.OnMenuChanged(page), page);
        }
        header.transform.Find("Garage").GetComponent<Button>().onClick.AddListener(se.garage.transform.Find("Garage").GetComponent<TruckList>().SetList);
        Btn(header, "RemoveAds", null, "Remove Ads");
        Btn(header, "Close", () => panel.SetActive(false), "X");
        // The panel's parent is the UI root, where DashBoard lives.
        DashboardButtons db = panel.transform.parent.Find("DashBoard").GetComponent<DashboardButtons>();
        Btn(header, "Quit", () => db.OnClick("Quit"), "Quit");

        // Tog gives siblings under one parent a shared ToggleGroup. The three resolution toggles
        // form one group, and each section's On and Off form another.
        foreach (string value in new[] { "100", "75", "50" })
        {
            Tog(se.settings, "Resolution/" + value, "Resolution");
        }
        foreach (string section in new[] { "Shadows", "Grass", "ImageEffects", "Bloom" })
        {
            Tog(se.settings, section + "/On", section);
            Tog(se.settings, section + "/Off", section);
        }
        Sld(se.settings, "Sound/Slider", "Sound");
        SettingMenuButtons time = Menu(Btn(se.settings, "Time/Button", null, "+1 h").gameObject, "Time");
        // The Time button calls OnClicked directly, because Menu alone adds no listener.
        time.GetComponent<Button>().onClick.AddListener(time.OnClicked);
        Tog(se.controls, "Controllers/Button", "ControllerButton");
        Tog(se.controls, "Controllers/Tilt", "ControllerTilt");
        Tog(se.controls, "Controllers/Steering", "ControllerSteer");
        Tog(se.controls, "Gear/Auto", "GearAutomatic");
        Tog(se.controls, "Gear/Manual", "GearManual");
        Sld(se.controls, "Sensitivity/Slider", "Sensitivity");
    }

    static GameObject Navigation(GameObject nav)
    {
        JobList jl = nav.AddComponent<JobList>();
        GameObject jobs = Off(Node(nav, "Jobs"));
        // Inactive header block, with the text "3" as its default.
        Txt(Off(Node(jobs, "Header/Block")), "Text", "3");
        Add<RectTransform>(jobs, "ScrollView/Viewport/Content");
        Txt(Off(Node(jobs, "GoToCity")), "Text", "Go to a city to see its jobs");
        Btn(jobs, "GetJob/Button", null, "Get Job");
        Btn(jobs, "Back", () => { jobs.SetActive(false); nav.transform.Find("Panel").gameObject.SetActive(true); }, "Back");
        GameObject warn = Off(Node(jobs, "Warn"));
        Btn(warn, "Sure/Yes", null, "Yes");
        Btn(warn, "Sure/No", () => warn.SetActive(false), "No");
        Txt(warn, "NotOk/Text");
        Btn(warn, "NotOk/Ad", jl.WatchAd, "Watch An Ad");
        Btn(warn, "NotOk/Close", () => warn.SetActive(false), "Close");
        Btn(Off(Node(jobs, "JobFromAd")), "Button", () => jl.GetJobFromAd(true), "Get Job");
        Off(Node(nav, "Company"));

        GameObject p = Node(nav, "Panel");
        // This needs Build to have set player before UI runs.
        Wy_Test wy = player.GetComponent<Wy_Test>();
        wy.balanceNum = Txt(p, "Profile/Panel/Balance");
        Btn(p, "Profile/Panel/FreeMoney", wy.ShowADVideo, "+1,500");
        Txt(p, "Profile/Panel/Experience");
        Img(p, "Profile/Panel/Logo/Ring");
        Add<RawImage>(p, "Profile/Panel/Logo/Mask/Logo");
        Txt(p, "Header/Name");
        Btn(p, "NoJob/Button", jl.SetList, "Find a job");
        GameObject cur = Off(Node(p, "CurrentJob"));
        // Progress runs from 0 to 100.
        Add<Slider>(cur, "Perc").maxValue = 100f;
        Txt(cur, "Perc/Fill Area/Fill/Km");
        Img(cur, "Trailer");
        Txt(cur, "Path");
        foreach (string value in new[] { "Reward", "Km", "CargoDamage", "KMP" })
        {
            Txt(cur, value + "/Value");
        }
        GameObject cancel = Off(Node(cur, "Warn"));
        Txt(cancel, "Sure/Text");
        // Yes cancels the job and then closes the warning.
        Btn(cancel, "Sure/Yes", () => { jl.CancelJob(); cancel.SetActive(false); }, "Yes");
        Btn(cancel, "Sure/No", () => cancel.SetActive(false), "No");
        Btn(cur, "Cancel", () => cancel.SetActive(true), "Cancel Job");

        OrbitMap orbit = Add<RawImage>(nav, "Nav/RawImage").gameObject.AddComponent<OrbitMap>();
        // navCam is set by Assets, which Build runs before UI.
        orbit.NavCam = navCam;

        // The row prefab becomes the template JobList copies for each job.
        GameObject row = Prefab("Job");
        Btn(row, null);
        foreach (string text in new[] { "Header/Text", "Reward/Value", "Distance/Value", "Load/Value", "Rating", "Lvl/Text" })
        {
            Txt(row, text);
        }
        // IsOk/Ok starts hidden while NotOk shows.
        Off(Img(row, "IsOk/Ok").gameObject);
        Img(row, "IsOk/NotOk");
        Img(row, "Trailer");
        jl.sampleJob = row;
        return nav;
    }

    static GameObject Garage(GameObject page)
    {
        GameObject g = Node(page, "Garage");
        TruckList tl = g.AddComponent<TruckList>();
        // One garage entry per TrailerTable row, each with a 1×1 placeholder sprite named after
        // the trailer.
        tl.Trailers = new TruckList.Truck[TrailerTable.Length];
        for (int i = 0; i < TrailerTable.Length; i++)
        {
            var t = TrailerTable[i];
            tl.Trailers[i] = new TruckList.Truck { Name = t.name, Level = t.level, Load = t.load, Price = t.price, Image = BlankSprite(t.name) };
        }
        Add<RectTransform>(g, "ScrollView/Viewport/Content");
        Txt(g, "Truck/Name");
        Notice(g, "NoMoney", "Not enough money");
        GameObject row = Prefab("Trailer");
        Add<RectTransform>(row, null);
        Txt(row, "Name");
        Img(row, "Image");
        Txt(row, "Load");
        Txt(row, "Lvl");
        Node(row, "Owned");
        // An empty string still creates a Text child, because only null skips it.
        Btn(row, "Buy", null, "");
        tl.sampleTrailer = row;

        GameObject d = Off(Node(page, "TruckDetail"));
        TruckDetail td = d.AddComponent<TruckDetail>();
        // Customize lives in the garage list but calls the TruckDetail on the inactive detail
        // page.
        Btn(g, "Customize", td.SetTruck, "Customize");
        for (int p = 0; p < Parts.Length; p++)
        {
            string type = Parts[p];
            for (int i = 1; i <= PartCounts[p]; i++)
            {
                // A for-loop variable is shared by all iterations, so the lambda captures this
                // per-iteration copy. Without it, every option would pass the value i has after
                // the loop.
                int item = i;
                GameObject option = Btn(d, "Options/" + type + "/" + i, () => { if (type == "Top") td.InstiateTop(item); else if (type == "Middle") td.InstiateMiddle(item); else td.InstiateBottom(item); }).gameObject;
                Off(Node(option, "Selected"));
                // The price is formatted with an invariant group separator: Top option 2 is 1500 *
                // 2, shown as "$3,000", and Bottom option 1 is "$800".
                Txt(option, "Price", "$" + (PartPrices[p] * i).ToString("#,#", System.Globalization.CultureInfo.InvariantCulture));
                Off(Node(option, "Owned"));
            }
            // Each part's Remove button starts hidden and passes the part name.
            Off(Btn(d, "Options/" + type + "/Remove", () => td.RemoveSelection(type), "Remove").gameObject);
        }
        foreach (string color in new[] { "Grey", "Red", "Blue", "Black", "White" })
        {
            // Each button passes its color name to the body or cab handler.
            Btn(d, "Colors/Body/" + color, () => td.ChangeColor(color));
            Btn(d, "Colors/Head/" + color, () => td.ChangeHeadColor(color));
        }
        GameObject sure = Off(Node(d, "Sure"));
        Btn(d, "Apply", () => sure.SetActive(true), "Total : 0");
        Txt(sure, "Bg/Text");
        // The confirmation closes before ApplyChanges runs.
        Btn(sure, "Bg/Yes", () => { sure.SetActive(false); td.ApplyChanges(); }, "Yes");
        Btn(sure, "Bg/No", () => sure.SetActive(false), "No");
        Notice(d, "NoMoney", "Not enough money");
        Btn(d, "Close", () => d.SetActive(false), "X");
        return page;
    }
}
