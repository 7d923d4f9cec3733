using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes as they stand in Unity: every root is made inactive, fields are set, then Open
/// activates the roots in order so Awake and OnEnable see a finished scene.
/// </summary>
public abstract class SceneKit
{
    readonly List<GameObject> roots = new List<GameObject>();

    protected SceneKit()
    {
        Host.Reset();
        UI.button = null;
        UI.butt = 0;
        UI.Click = 0;
    }

    protected GameObject Go(string name, Object parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent is GameObject pg ? pg.transform : ((Component)parent).transform;
        else { g.SetActive(false); roots.Add(g); }
        return g;
    }

    /// <summary>An object the scene holds inactive.</summary>
    protected GameObject Hidden(string name, Object parent = null, string tag = "Untagged")
    {
        GameObject g = Go(name, parent, tag);
        g.SetActive(false);
        roots.Remove(g);
        return g;
    }

    protected T Make<T>(string name, Object parent = null, string tag = "Untagged") where T : Component =>
        Go(name, parent, tag).AddComponent<T>();

    protected Text Txt(string name = "text", Object parent = null) => Make<Text>(name, parent);

    protected T[] Many<T>(int n, System.Func<int, T> make)
    {
        var a = new T[n];
        for (int i = 0; i < n; i++) a[i] = make(i);
        return a;
    }

    protected SphereCollider Sphere(GameObject g, float radius, bool trigger = false)
    {
        var c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>Activates the roots made since the last call together, as a scene load does.</summary>
    protected void Open()
    {
        Host.Activate(roots);
        roots.Clear();
    }

    /// <summary>Where a world point shows on screen through a default camera at the origin looking along +z.</summary>
    protected static Vector3 OnScreen(Vector3 p)
    {
        float tan = Mathf.Sin(30 * Mathf.Deg2Rad) / Mathf.Cos(30 * Mathf.Deg2Rad);
        return new Vector3((p.x / p.z / (tan * Screen.width / Screen.height) + 1) * Screen.width / 2, (p.y / p.z / tan + 1) * Screen.height / 2);
    }

    /// <summary>Mouse down for one frame, then up for one.</summary>
    protected static void Click(Vector3 screen)
    {
        Host.Mouse(screen, true);
        Host.Frame();
        Host.Mouse(screen, false);
        Host.Frame();
    }

    protected GameObject Prefab(GameObject g, string path = null) => Host.MakeAsset(Detach(g), path);

    GameObject Detach(GameObject g)
    {
        roots.Remove(g);
        return g;
    }
}
