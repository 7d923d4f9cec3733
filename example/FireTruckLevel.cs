/*
 * Builds the Level1 scene in code. Make creates each object through Go, Make<T> and Gos, and wires
 * the fields of Control, the truck's Cameras, the Move_player cannon and one firebar per fire
 * place. Build then switches on the collected root objects in one Host.Activate call. Roots are
 * created inactive, so no Awake or OnEnable runs before every reference is set. Objects created
 * inactive on purpose (misstext, fx_water, the tutorials and each firehealth) are still off when
 * Build returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fire-truck level (Level1) as its scene stands: the truck with its cameras and water cannon,
/// Control with its HUD and buttons, the follow camera, and fires on triggers. Only objects are made
/// and fields set here; the game logic is all in src/.
/// </summary>
public class FireTruckLevel
{
    public Control control;
    public GameObject truck, cannonWater;
    public Move_player cannon;
    public firebar[] fires;
    /// <summary>
    /// Root objects that Build switches on together; roots created inactive on purpose are left out
    /// of this list.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// A parented object gets its active flag at once, because it cannot be active in the hierarchy
    /// while its root is still off. A root is switched off first and, if meant to be active, kept
    /// in roots for Build; with active false it is never added and stays off.
    /// </summary>
    GameObject Go(string name, Component parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) { g.transform.parent = parent.transform; g.SetActive(active); }
        else { g.SetActive(false); if (active) roots.Add(g); }
        return g;
    }

    T Make<T>(string name, Component parent = null) where T : Component => Go(name, parent).AddComponent<T>();

    /// <summary>
    /// The index is appended to the name, so Gos("view", 5, parent) gives view0 to view4.
    /// </summary>
    GameObject[] Gos(string name, int n, Component parent, bool active = true)
    {
        var a = new GameObject[n];
        for (int i = 0; i < n; i++) a[i] = Go(name + i, parent, active);
        return a;
    }

    /// <summary>Builds the level with fires at the given places and opens it.</summary>
    public static FireTruckLevel Build(params Vector3[] firePlaces)
    {
        var l = new FireTruckLevel();
        l.Make(firePlaces);
        // Activation comes after Make, so every field is already set when the scene's Awake and
        // OnEnable messages run.
        Host.Activate(l.roots);
        return l;
    }

    void Make(Vector3[] firePlaces)
    {
        control = Make<Control>("Control");
        var c = control;
        c.gameObject.AddComponent<AudioSource>();
        c.Butt = new AudioClip();
        c.lvlcount = 1;

        truck = Go("Car_player");
        truck.AddComponent<SphereCollider>().radius = 1.5f;
        truck.AddComponent<Rigidbody>().mass = 1500;
        truck.AddComponent<RCCCarControllerV2>();
        var cams = truck.AddComponent<Cameras>();
        // These five truck views are reused as the first five entries of Control's View array
        // below.
        cams.View = Gos("view", 5, truck.transform);
        cams.car_body = Go("body", truck.transform);
        cams.car_salon = Go("salon", truck.transform);
        var damage = truck.AddComponent<Damage_car>();
        damage.damage_audio = truck.AddComponent<AudioSource>();

        cannon = Make<Move_player>("cannon", truck.transform);
        cannon.transform.localPosition = new Vector3(0, 2, 0);
        cannon.control = c;
        cannon.view = Go("cannonView", cannon);
        cannon.body = cannon.transform;
        // The cannon's joystick is a separate root object carrying a RectTransform.
        cannon.joy1 = Go("joystick").AddComponent<RectTransform>();
        // The spray starts inactive and carries the water tag. Its trigger sphere of radius 6 sits
        // 6 units ahead of the cannon, which is 2 units above the truck's origin.
        cannonWater = Go("fx_water", cannon, false);
        cannon.fx_water = cannonWater;
        cannonWater.tag = "water";
        cannonWater.transform.localPosition = new Vector3(0, 0, 6);
        var spray = cannonWater.AddComponent<SphereCollider>();
        spray.radius = 6;
        spray.isTrigger = true;

        c.car_transform = truck.transform;
        // Seven views: indices 0 to 4 are the truck's, 5 is the cannon view and 6 is a second
        // cannon view made here.
        c.View = new GameObject[7];
        for (int i = 0; i < 5; i++) c.View[i] = cams.View[i];
        c.View[5] = cannon.view;
        c.View[6] = Go("cannonView2", cannon);
        c.Player = Go("Player");
        c.player_detected = Go("player_detected");
        c.player_mesh = Go("player_mesh", c.Player.transform);

        // The rig is a root; its Main Camera child, tagged MainCamera, is what Camera.main finds
        // once the rig is active.
        c.my_camera = Make<Cam>("CameraRig");
        cannon.cam = c.my_camera;
        c.camera = Go("Main Camera", c.my_camera);
        c.camera.tag = "MainCamera";
        c.camera.AddComponent<Camera>();

        c.end_menu = Go("end_menu");
        c.pause_menu = Go("pause_menu");
        c.by_auto_btn = Go("by_auto_btn");
        c.by_shoot_btn = Go("by_shoot_btn");
        c.move_btn = Go("move_btn");
        c.kppD_btn = Go("kppD");
        c.kppR_btn = Go("kppR");
        c.ugon = Go("ugon");
        c.life_bar = Go("life_bar");
        c.wbar = Go("wbar");
        // The mission text is a root created inactive, so it is not in roots and Build leaves it
        // off. Every fire below shares this one object.
        c.misstext = Go("misstext", null, false);
        // migalka0 and migalka1 hang under Control and switch on with it.
        c.migalka = Gos("migalka", 2, c);
        c.joy1 = Go("joy1");
        c.joy1.AddComponent<Canvas>();
        // tutorial0 to tutorial7 are created inactive under Control, so activating Control leaves
        // them off.
        c.Tutotial = Gos("tutorial", 8, c, false);
        c._TUTOR = Go("TUTOR");
        c.tut = Make<Toggle>("tut");
        c.radio = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        c.radio_source = Make<AudioSource>("radio");
        c.screenFader = Make<ScreenFader>("fader");
        c.scoretext = Make<Text>("Score");
        c.scoretext2 = Make<Text>("Score2");
        c.lvltext = Make<Text>("Level");
        c.firetext = Make<Text>("Fire");
        c.timer = Make<Text>("Time");

        // There is one firebar per place, in firePlaces order. With no places the array is empty
        // and no fire objects exist.
        fires = new firebar[firePlaces.Length];
        for (int i = 0; i < firePlaces.Length; i++)
        {
            // Each place is a positioned root that holds five flame particle systems, the firebar
            // object with a radius-2 trigger at the place's centre, and an inactive firehealth
            // child.
            GameObject place = Go("firePlace" + i);
            place.transform.position = firePlaces[i];
            for (int k = 0; k < 5; k++) Make<ParticleSystem>("flame" + k, place.transform);
            fires[i] = Make<firebar>("fire", place.transform);
            fires[i].transform.localPosition = Vector3.zero;
            var trigger = fires[i].gameObject.AddComponent<SphereCollider>();
            trigger.radius = 2;
            trigger.isTrigger = true;
            fires[i].firehealth = Go("firehealth", place.transform, false);
            fires[i].missiontext = c.misstext;
        }
    }
}
