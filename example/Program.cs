/*
 * Runs the TownLife mod without the game over one evening. It builds two townspeople, the first of
 * them a shopkeeper, plus a dead animal, a far animal, a pig and a player holding a carrot. It
 * then steps the sky hour from 18 to 22 in half hours, printing each townsperson's job choice and
 * the pig's decision, and finally prints the dialogue options and lines.
 */
using System;
using SeedsAndCircuits.Animals;
using SeedsAndCircuits.Inventory;
using SeedsAndCircuits.Player;
using SeedsAndCircuits.Sky;
using SeedsAndCircuits.Town;
using UnityEngine;

var mod = new TownLife.TownLife();
mod.OnLoad();
// Each object sits at (x, 0, 0), so every distance the mod measures depends only on x.
T Make<T>(float x) where T : Component, new() { var g = new GameObject(); g.transform.position = new(x, 0, 0); return g.AddComponent<T>(); }
var folk = new[] { Make<TownNpc>(0), Make<TownNpc>(5) };
folk[0].Type = new() { runsShop = true, shop = new(10, 0, 0) };
// Jobs are built once, before the loop, so any state a job keeps carries across the whole evening.
var jobs = Array.ConvertAll(folk, npc => mod.NpcJobs[0](npc));
Make<AnimalAgent>(30).IsDead = true;
Make<AnimalAgent>(200);
var pig = Make<AnimalAgent>(-12);
var pigMind = mod.AnimalBehaviours["pig"](pig);
Make<PlayerSpawn>(0).gameObject.AddComponent<Inventory>().HeldItemId = "carrot";
SkySystem.Instance = new();
// There are nine steps (18, 18.5 … 22). Time.time advances 30 per step, matching the deltaTime of
// 30 passed to Work.
for (float hour = 18; hour <= 22; hour += .5f, Time.time += 30)
{
    SkySystem.Instance.TimeOfDay = hour;
    for (int i = 0; i < 2; i++)
    {
        var npc = folk[i];
        bool works = jobs[i].WantsToWork(npc);
        if (works) jobs[i].Work(npc, 30);
        Console.WriteLine($"{hour}h townsperson {i} holds {npc.Held ?? "nothing"}, {(works ? $"walks to {npc.WalkingTo}" : "rests")} {npc.Said}");
        // Cleared so that each printed line shows only what was said during that step.
        npc.Said = null;
    }
    pigMind.Think(pig, Time.time);
    Console.WriteLine(pig.Target == null ? $"pig stops, facing {pig.LookingAt}" : $"pig {(pig.Running ? "runs" : "walks")} to {pig.Target}");
    // The pig is put on its target as if it had arrived, so the next Think measures from there. A
    // null target leaves it in place.
    pig.transform.position = pig.Target ?? pig.transform.position;
}
foreach (var option in mod.DialogueOptions) Console.WriteLine($"{option.Key} {option.Value(folk[1])}");
// folk[1].Type is never set and so stays null, which means only the lines shared by every type
// (null type) are printed.
foreach (var (type, line) in mod.DialogueLines) if (type == null || type == folk[1].Type) Console.WriteLine(line);
