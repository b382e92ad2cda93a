/*
 * Builds the welcome scene's object tree in code and wires its components together. Build clears
 * Roots, calls Sdk, fills one root each for the canvas UI, the scrolling road, the background
 * truck, the more-games panels and the quit dialog, then calls Activate. Each helper takes its
 * root, adds components, points their public fields at child nodes and links buttons to methods on
 * those components. Several buttons look up MoreGames.Instance or CytarenSdk.Instance only when
 * clicked, so the order of the helper calls in Build does not matter for them.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class WelcomeScene
{
    public static void Build()
    {
        Roots.Clear();
        Sdk();
        Canvas(Root("Canvas"));
        Road(Root("MoveRoad"));
        GameObject bg = Root("Bg");
        Add<Camera>(bg, "RenderCam");
        Add<WelcomeInit>(bg, "RenderCam").spin = new RuntimeAnimatorController();
        GameObject truck = Node(bg, "Truck");
        truck.AddComponent<RotationSelf>()._RotationSpeed = 0.5f;
        Add<MeshRenderer>(truck, "Cab");
        Add<MeshRenderer>(truck, "Trailer");
        // This runs after Cab and Trailer get their renderers, so meshs holds both. The true
        // argument also picks up any MeshRenderer under the truck that is inactive.
        truck.AddComponent<TruckAweak>().meshs = truck.GetComponentsInChildren<MeshRenderer>(true);
        MoreGamesPanels(Root("MoreGames"));
        Quit(Root("QuitGameNormal"));
        Activate();
    }

    static void Canvas(GameObject canvas)
    {
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<RateMoreGame>();
        GameObject bg = Node(canvas, "BackGround");
        Txt(canvas, UIReName.PlayerNamePath);
        Txt(canvas, UIReName.PlayerLvPath);
        GameObject stats = Off(Node(canvas, UIReName.PlayerStatePath));
        // The lambda captures stats, so this Close button hides only the stats panel it sits in.
        Btn(stats, "Close", () => stats.SetActive(false), "Close");
        Btn(canvas, UIReName.ShowStatsButtonPath, null, "Stats");
        Btn(canvas, UIReName.PlayButtonPath, null, "Play");
        Off(Node(canvas, UIReName.EnterNamePath));
        canvas.AddComponent<PLayerFile>();
        Btn(bg, "Rate", () => CytarenSdk.Instance.RateApp(), "Rate");
        // MoreGames.Instance is resolved on click, after MoreGamesPanels has added the MoreGames
        // component.
        Btn(bg, "MoreGames", () => MoreGames.Instance.moreGameObj.SetActive(true), "More Games");
        Btn(bg, "Ad", () => MoreGames.Instance.ShowLocalAd(), "Free Games");
        ScrollViewController sv = Add<ScrollViewController>(bg, "Carousel");
        sv.content = Node(sv.gameObject, "Content").transform;
        sv.dot1 = Img(sv.gameObject, "Dots/1");
        sv.dot2 = Img(sv.gameObject, "Dots/2");
        sv.dot3 = Img(sv.gameObject, "Dots/3");
    }

    static void Road(GameObject road)
    {
        MoveRoad mr = road.AddComponent<MoveRoad>();
        // Each Row call spaces its items along z. For example, three roads 83 apart sit at 83, 0
        // and -83.
        mr.roads = Row(road, "Roads/Road", 3, 83f);
        mr.mountains = Row(road, "Mountains/Mountain", 2, 600f);
        mr.trees = Row(road, "Trees/Tree", 2, 380f);
        Node(road, "Traffic");
        mr.traffic = new Transform[2];
        for (int i = 0; i < mr.traffic.Length; i++)
        {
            // Cars come from Prefab("Car0") and Prefab("Car1"). Each gets physics, driving,
            // traffic AI and navigation components plus four wheel nodes.
            GameObject car = Prefab("Car" + i);
            car.AddComponent<Rigidbody>();
            car.AddComponent<TSSimpleCar2>();
            car.AddComponent<TSTrafficAI>();
            car.AddComponent<TSNavigation>();
            foreach (string wheel in new[] { "FL", "FR", "RL", "RR" })
            {
                Node(car, "Wheels/" + wheel);
            }
            mr.traffic[i] = car.transform;
        }
    }

    static Transform[] Row(GameObject parent, string path, int count, float step)
    {
        Transform[] items = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            // Children are named path plus index, for example Roads/Road0, Roads/Road1 and
            // Roads/Road2.
            items[i] = Node(parent, path + i).transform;
            // Item i sits at z = step - i*step, so item 0 is one step ahead of the origin and item
            // 1 is at the origin.
            items[i].localPosition = new Vector3(0f, 0f, step - i * step);
        }
        return items;
    }

    static void MoreGamesPanels(GameObject root)
    {
        root.AddComponent<Canvas>();
        MoreGames mg = root.AddComponent<MoreGames>();
        // ReadAllText throws if gameInfo.txt is missing from the application base directory.
        mg.gameInfo = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gameInfo.txt")));
        // One texture pair is made per three raw lines, using integer division. Blank lines count
        // here. For example, "a\nb\nc\n" splits into 4 parts, and 4/3 gives 1.
        int count = mg.gameInfo.text.Split('\n').Length / 3;
        mg.icon_sprite = new Texture[count];
        mg.big_sprite = new Texture[count];
        for (int i = 0; i < count; i++)
        {
            mg.icon_sprite[i] = new Texture2D(1, 1);
            mg.big_sprite[i] = new Texture2D(1, 1);
        }

        mg.moreGameObj = Node(root, "MoreGame");
        UISdkMoreGame more = mg.moreGameObj.AddComponent<UISdkMoreGame>();
        more.allIconObj = new GameObject[3];
        for (int i = 0; i < more.allIconObj.Length; i++)
        {
            GameObject icon = Btn(mg.moreGameObj, "Icons/Icon" + i).gameObject;
            // icon is declared inside the loop, so each listener passes its own icon object, not
            // the last one made.
            icon.GetComponent<Button>().onClick.AddListener(() => more.ClickIconURL(icon));
            Add<RawImage>(icon, "Icon");
            Txt(icon, "Title");
            Txt(icon, "Des");
            more.allIconObj[i] = icon;
        }
        Btn(mg.moreGameObj, "Close", more.OnBtnCloseClick, "X");
        Btn(mg.moreGameObj, "All", mg.OpenMoreGames, "More");

        mg.quitGameObj = Node(root, "QuitGame");
        Btn(mg.quitGameObj, "Yes", mg.CloseApp, "Quit");
        Btn(mg.quitGameObj, "No", mg.CloseQuitGame, "No");
        Btn(mg.quitGameObj, "More", mg.OpenMoreGamesFromQuit, "More Games");

        mg.popAdObj = Node(root, "PopAd");
        UISdkInterstitial pop = mg.popAdObj.AddComponent<UISdkInterstitial>();
        // The carousel content sits under Scroll, and three RawImages named Image0 to Image2 are
        // added beneath it.
        pop.content = Node(mg.popAdObj, "Scroll/Content").transform;
        pop.dot1 = Img(mg.popAdObj, "Dots/1");
        pop.dot2 = Img(mg.popAdObj, "Dots/2");
        pop.dot3 = Img(mg.popAdObj, "Dots/3");
        pop.pop_image = new RawImage[3];
        for (int i = 0; i < pop.pop_image.Length; i++)
        {
            pop.pop_image[i] = Add<RawImage>(pop.content.gameObject, "Image" + i);
        }
        pop.pop_icon = Add<RawImage>(mg.popAdObj, "Icon");
        pop.pop_name = Txt(mg.popAdObj, "Name");
        pop.pop_pinglun = Txt(mg.popAdObj, "Reviews");
        Btn(mg.popAdObj, "Scroll", pop.OpenBigURL);
        Btn(mg.popAdObj, "Download", pop.OnDownloadClick, "Download");
        Btn(mg.popAdObj, "Close", mg.ClosePopAd, "X");

        // PanelMask gets the three panels and the Mask object so it can work with them together.
        PanelMask mask = root.AddComponent<PanelMask>();
        mask.popad = mg.popAdObj;
        mask.moreGame = mg.moreGameObj;
        mask.quitGame = mg.quitGameObj;
        mask.mask = Off(Img(root, "Mask").gameObject);
    }

    static void Quit(GameObject root)
    {
        root.AddComponent<Canvas>();
        QuitGameNormal q = root.AddComponent<QuitGameNormal>();
        // The quit dialog, the interstitial panel and the video panel are each created through
        // Off, and each has its own close button wired to QuitGameNormal.
        q.quitgameObj = Off(Node(root, "Quit"));
        Txt(q.quitgameObj, "Text", "Do you want to quit?");
        Btn(q.quitgameObj, "Yes", q.QuitGame, "Yes");
        Btn(q.quitgameObj, "No", q.UnShowUI, "No");
        Btn(q.quitgameObj, "Rate", q.RateApp, "Rate");
        Btn(q.quitgameObj, "More", q.MoreGame, "More Games");
        Btn(q.quitgameObj, "Ad", q.ShowInterAd, "Ad");
        Btn(q.quitgameObj, "Video", q.ShowVideAd, "Video");
        q.chapingObj = Off(Node(root, "Interstitial"));
        Btn(q.chapingObj, "Close", q.CloseInterAd, "X");
        q.videoObj = Off(Node(root, "Video"));
        Btn(q.videoObj, "Close", q.CloseVideAd, "X");
    }
}
