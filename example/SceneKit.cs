/*
 * Helpers for building scenes in code. Root makes an inactive root and records it in Roots, and
 * Node walks a slash path, reusing or creating each child, so repeated calls return the same
 * object. Add gets or adds a component, and the UI helpers stack Text, Image, Button, Toggle and
 * Slider on top of it. Scenes.Register registers GameScene's resources before registering the
 * scene builders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        GameScene.RegisterResources();
        EngineHost.RegisterScene("Game", GameScene.Build);
        EngineHost.RegisterScene("Welcome", WelcomeScene.Build);
    }
}

public static class SceneKit
{
    /// <summary>
    /// Every Root call appends here. GameScene.Build clears the list, and Program.Find searches it
    /// for inactive objects.
    /// </summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();

    // Roots stay inactive while built, so every Awake sees its fields and the later roots.
    public static GameObject Root(string name, string tag = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (tag != null)
        {
            go.tag = tag;
        }
        Roots.Add(go);
        return go;
    }

    public static void Activate()
    {
        foreach (GameObject go in Roots)
        {
            go.SetActive(true);
        }
    }

    public static GameObject Node(GameObject parent, string path)
    {
        Transform t = parent.transform;
        // Each segment is looked up as a direct child and created if missing. SetParent with false
        // keeps the new node at the parent's origin, so Node(ui, "Bg/Pay") called twice returns
        // the same object.
        foreach (string part in path.Split('/'))
        {
            Transform child = t.Find(part);
            if (child == null)
            {
                child = new GameObject(part).transform;
                child.SetParent(t, false);
            }
            t = child;
        }
        return t.gameObject;
    }

    public static T Add<T>(GameObject parent, string path) where T : Component
    {
        // A null path targets the parent itself, and an existing component is reused rather than
        // doubled.
        GameObject go = path == null ? parent : Node(parent, path);
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static GameObject At(GameObject go, Vector3 position)
    {
        go.transform.position = position;
        return go;
    }

    public static Text Txt(GameObject parent, string path, string text = "")
    {
        // The text is always overwritten, with an empty string as the default.
        Text t = Add<Text>(parent, path);
        t.text = text;
        return t;
    }

    public static Image Img(GameObject parent, string path)
    {
        return Add<Image>(parent, path);
    }

    public static Button Btn(GameObject parent, string path, UnityAction action = null, string text = null)
    {
        // The Image goes on before the Button on the same node. A label child named Text is made
        // only when text is not null.
        Img(parent, path);
        Button b = Add<Button>(parent, path);
        if (action != null)
        {
            b.onClick.AddListener(action);
        }
        if (text != null)
        {
            Txt(b.gameObject, "Text", text);
        }
        return b;
    }

    public static Toggle Tog(GameObject parent, string path, string button)
    {
        Toggle t = Add<Toggle>(parent, path);
        // The group sits on the toggle's parent, so every Tog under one parent shares one group.
        t.group = Add<ToggleGroup>(t.transform.parent.gameObject, null);
        SettingMenuButtons s = Menu(t.gameObject, button);
        // OnClicked runs on every value change, whatever the new value is.
        t.onValueChanged.AddListener(v => s.OnClicked());
        return t;
    }

    public static Slider Sld(GameObject parent, string path, string button)
    {
        Slider t = Add<Slider>(parent, path);
        SettingMenuButtons s = Menu(t.gameObject, button);
        t.onValueChanged.AddListener(v => s.OnClicked());
        return t;
    }

    public static SettingMenuButtons Menu(GameObject go, string button)
    {
        SettingMenuButtons s = go.AddComponent<SettingMenuButtons>();
        s.Button = button;
        return s;
    }

    public static GameObject Notice(GameObject parent, string path, string text)
    {
        // The button starts hidden, and clicking it hides it again.
        GameObject go = Off(Btn(parent, path, null, text).gameObject);
        go.GetComponent<Button>().onClick.AddListener(() => go.SetActive(false));
        return go;
    }

    public static GameObject Prefab(string name)
    {
        return EngineHost.CreatePrefab(name);
    }

    public static void Resource(string path, Object asset)
    {
        EngineHost.RegisterResource(path, asset);
    }

    public static Material Mat(string name)
    {
        return new Material { name = name };
    }

    public static Sprite BlankSprite(string name)
    {
        // A 1×1 texture gives each placeholder sprite its own asset under the given name.
        Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        s.name = name;
        return s;
    }

    public static AudioClip BlankClip(string name)
    {
        // 44100 samples at 44100 Hz on one channel make a one-second clip.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    public static void Sdk()
    {
        // The SDK component gets its own root and fixed id strings.
        CytarenSdk sdk = Root("CytarenSdk").AddComponent<CytarenSdk>();
        sdk.appId = "ca-app-pub-0000000000000000~0000000000";
        sdk.ad_chaping = "ca-app-pub-0000000000000000/1000000000";
        sdk.ad_video_jili = "ca-app-pub-0000000000000000/2000000000";
        sdk.ad_hengfu = "ca-app-pub-0000000000000000/3000000000";
        sdk.ad_unity_video = "1000000";
        sdk.fb_ad_chaping = "100000000000000_200000000000000";
        sdk.fb_ad_video = "100000000000000_300000000000000";
    }
}
