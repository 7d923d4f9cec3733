using System;
using UnityEngine;

// The host's part for the fire-truck level: it builds the scene, gives input and prints. The truck
// drives to the fire, the player gets out and sprays until the fire is out.
Host.Reset();
PlayerPrefs.SetInt("tutor", 0);
FireTruckLevel level = null;
Host.Scene("Level1", () => level = FireTruckLevel.Build(new Vector3(0, 0, 40)));
Host.Load("Level1");
Control c = level.control;
Host.Axis("Vertical", 1);
Debug.Log("Level1: the truck drives to the fire");
Host.Frame();
for (int frame = 1; frame <= 60 * 60 && c.lvlcount < 2 && !c.end_menu.activeSelf; frame++)
{
    Host.Frame();
    if (c.by_auto_btn.activeSelf && Vector3.Distance(level.truck.transform.position, c.currmiss.transform.position) < 12)
    {
        Host.Axis("Vertical", 0);
        c.button_ugon();
        level.cannon.waterbutton(true);
        Debug.Log("Out of the truck, spraying");
    }
    if (frame % 60 == 0)
        Debug.Log($"{c.lvltext.text} | {c.firetext.text} | {c.timer.text} | {c.scoretext.text} | water {c.waterbarcurrent}/{c.waterbar}");
}
Host.Frame();
Debug.Log($"{c.lvltext.text} | {c.firetext.text} | {c.timer.text} | {c.scoretext.text}");
Debug.Log(c.lvlcount >= 2 ? "Fire out: next level" : "Time is out: " + (c.end_menu.activeSelf ? "end menu" : "still playing"));
