/*
 * xUnit tests of the TownLife mod running on the stub engine. Each test clears every live object,
 * loads a fresh mod and builds the first registered job for a plain townsperson at the origin.
 * Step swaps in a new sky at the given hour, asks the job whether it wants to work and runs one
 * Work tick of deltaTime 1 if so. The tests cover lantern duty at dusk, shopkeepers, animal-count
 * dialogue and the pig's carrot following.
 */
using SeedsAndCircuits.Animals;
using SeedsAndCircuits.Inventory;
using SeedsAndCircuits.Player;
using SeedsAndCircuits.Sky;
using SeedsAndCircuits.Town;
using UnityEngine;
using Xunit;

public class TownLifeTests
{
    readonly TownLife.TownLife mod = new();
    readonly TownNpc npc;
    INpcJob job;
    public TownLifeTests()
    {
        // The stub's live list is static and shared by all tests. Without this clear, animals and
        // players made by earlier tests would be found by the mod's lookups.
        foreach (var o in Object.FindObjectsByType<Object>()) Object.Destroy(o);
        mod.OnLoad();
        job = mod.NpcJobs[0](npc = Make<TownNpc>(0));
    }
    static T Make<T>(float x) where T : Component, new() { var g = new GameObject(); g.transform.position = new(x, 0, 0); return g.AddComponent<T>(); }
    bool Step(float hour) { SkySystem.Instance = new() { TimeOfDay = hour }; bool works = job.WantsToWork(npc); if (works) job.Work(npc, 1); return works; }

    [Fact]
    public void LanternComesOutAtDuskOnly()
    {
        // With no sky at all, the job is expected to decline.
        SkySystem.Instance = null;
        Assert.False(job.WantsToWork(npc));
        Assert.True(Step(19));
        Assert.Equal(("lantern", "Time to light the lamps!"), (npc.Held, npc.Said));
        var spot = npc.WalkingTo;
        // After 7.9 seconds a second dusk step must keep the same walk target.
        Time.time += 7.9f;
        Step(19);
        Assert.Equal(spot, npc.WalkingTo);
        // At 21 the job declines and the lantern is put away, leaving Held null.
        Assert.Equal((false, null), (Step(21), npc.Held));
        npc.IsSleeping = true;
        Assert.False(Step(20));
    }

    [Fact]
    public void ShopkeeperKeepsShopOutsideDusk()
    {
        npc.Type = new() { runsShop = true, shop = new(5, 0, 5) };
        job = mod.NpcJobs[0](npc);
        foreach (var hour in new[] { 18f, 20f, 22f })
            Assert.Equal((true, hour == 20 ? "lantern" : null, hour != 20), (Step(hour), npc.Held, npc.WalkingTo.Equals(npc.Type.shop)));
    }

    [Fact]
    public void DialogueCountsAnimalsAndSharesLine()
    {
        Assert.Contains(((NpcType)null, "They say a carrot will lead a pig anywhere."), mod.DialogueLines);
        string Ask(float x) { Make<AnimalAgent>(x); return mod.DialogueOptions["Seen any animals about?"](npc); }
        // The dead animal is never counted. Animals at 80 and then -79 give none and then one, so
        // the range lies between 79 and 80. Adding one at 5 makes two: -79 and 5.
        Make<AnimalAgent>(1).IsDead = true;
        Assert.Equal("Not a hoof or a feather. Quiet as anything.", Ask(80));
        Assert.Equal("Just the one, out past the houses.", Ask(-79));
        Assert.Equal("I've counted 2 of them around here today.", Ask(5));
    }

    [Fact]
    public void PigFollowsCarrotUnder15Away()
    {
        var pig = Make<AnimalAgent>(0);
        bool Think(float x) { pig.transform.position = new(x, 0, 0); return mod.AnimalBehaviours["pig"](pig).Think(pig, 0); }
        void Player(float x, string item) => Make<PlayerSpawn>(x).gameObject.AddComponent<Inventory>().HeldItemId = item;
        // The apple is ignored, and a carrot exactly 15 away does not draw the pig.
        Player(3, "apple");
        Player(-15, "carrot");
        Assert.False(Think(0));
        Player(10, "carrot");
        // With a carrot at 10, a pig at 0 runs to 8, two short of the player. At 2, eight away, it
        // walks. At 7.5 it stops and faces the player.
        Assert.Equal((true, new Vector3(8, 0, 0), true), (Think(0), pig.Target, pig.Running));
        Assert.Equal((true, false), (Think(2), pig.Running));
        Assert.Equal((true, null, new Vector3(10, 0, 0)), (Think(7.5f), pig.Target, pig.LookingAt));
    }
}
