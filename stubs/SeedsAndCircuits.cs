// Plain stand-in for the game that loads the mod: only what TownLife calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using SeedsAndCircuits.Animals;
using SeedsAndCircuits.Town;

namespace SeedsAndCircuits.Mods
{
    public abstract class Mod
    {
        public List<Func<TownNpc, INpcJob>> NpcJobs = new();
        public Dictionary<string, Func<TownNpc, string>> DialogueOptions = new();
        public List<(NpcType type, string line)> DialogueLines = new();
        public Dictionary<string, Func<AnimalAgent, IAnimalBehaviour>> AnimalBehaviours = new();
        public abstract void OnLoad();
        protected void AddNpcJob(Func<TownNpc, INpcJob> job) => NpcJobs.Add(job);
        protected void AddDialogueOption(string prompt, Func<TownNpc, string> answer) => DialogueOptions.Add(prompt, answer);
        protected void AddDialogueLine(NpcType type, string line) => DialogueLines.Add((type, line));
        protected void AddAnimalBehaviour(string species, Func<AnimalAgent, IAnimalBehaviour> behaviour) => AnimalBehaviours.Add(species, behaviour);
    }
}

namespace SeedsAndCircuits.Town
{
    public interface INpcJob { bool WantsToWork(TownNpc npc); void Work(TownNpc npc, float deltaTime); }

    public class NpcType { public bool runsShop; public Vector3 shop; }

    public class ShopJob(NpcType type) : INpcJob
    {
        public bool WantsToWork(TownNpc npc) => !npc.IsSleeping;
        public void Work(TownNpc npc, float deltaTime) => npc.WalkTo(type.shop);
    }

    public class TownNpc : MonoBehaviour
    {
        public NpcType Type; public bool IsSleeping;
        public string Held, Said; public Vector3 WalkingTo;
        public void Hold(string item) => Held = item; public void Say(string text, float seconds) => Said = text;
        public void WalkTo(Vector3 spot) => WalkingTo = spot;
    }
}

namespace SeedsAndCircuits.Animals
{
    public interface IAnimalBehaviour { bool Think(AnimalAgent animal, float now); }

    public class AnimalAgent : MonoBehaviour
    {
        public bool IsDead, Running;
        public Vector3? Target, LookingAt;
        public void GoTo(Vector3 target, bool run) => (Target, Running) = (target, run);
        public void Stop() => Target = null; public void FaceTowards(Vector3 point) => LookingAt = point;
    }
}

namespace SeedsAndCircuits.Player
{
    public class PlayerSpawn : MonoBehaviour { public static PlayerSpawn[] All => FindObjectsByType<PlayerSpawn>(); public Vector3 Feet => transform.position; }
}

namespace SeedsAndCircuits.Inventory
{
    public class Inventory : MonoBehaviour { public string HeldItemId; }
}

namespace SeedsAndCircuits.Sky
{
    public class SkySystem { public static SkySystem Instance; public float TimeOfDay; }
}
