using UnityEngine;
using SeedsAndCircuits.Animals;
using SeedsAndCircuits.Inventory;
using SeedsAndCircuits.Mods;
using SeedsAndCircuits.Player;
using SeedsAndCircuits.Sky;
using SeedsAndCircuits.Town;

namespace TownLife
{
    /// <summary>
    /// A few small things about town life.
    ///
    /// Every townsperson carries a lantern and goes to light the town's lamps
    /// as dusk comes on; shopkeepers otherwise keep working their shop.
    /// Townsfolk can be asked about animals nearby, and pigs follow the
    /// nearest player who holds a carrot.
    /// </summary>
    public sealed class TownLife : Mod
    {
        public override void OnLoad()
        {
            // Only an NPC whose type runs a shop gets a shop job to return to.
            AddNpcJob(npc => new LanternJob(
                npc.Type != null && npc.Type.runsShop ? new ShopJob(npc.Type) : null));

            AddDialogueOption(
                "Seen any animals about?",
                npc =>
                {
                    int near = 0;
                    foreach (var a in Object.FindObjectsByType<AnimalAgent>())
                    {
                        if (!a.IsDead && Vector3.Distance(a.transform.position,
                                npc.transform.position) < 80f) near++;
                    }
                    if (near == 0) return "Not a hoof or a feather. Quiet as anything.";
                    if (near == 1) return "Just the one, out past the houses.";
                    return $"I've counted {near} of them around here today.";
                });
            AddDialogueLine(null, "They say a carrot will lead a pig anywhere.");

            AddAnimalBehaviour("pig", pig => new CarrotFollow());
        }
    }

    /// <summary>
    /// At dusk, while it is dark, a lantern-bearer breaks off and wanders
    /// between nearby spots, holding a lantern to light the way. When dusk
    /// is over they put the lantern away and get back to whatever they do
    /// for a living.
    /// </summary>
    internal sealed class LanternJob : INpcJob
    {
        private readonly INpcJob _usual;
        private bool _lit;
        private Vector3 _spot;
        private float _nextSpotAt;

        public LanternJob(INpcJob usual) { _usual = usual; }

        public bool WantsToWork(TownNpc npc)
        {
            // With no sky system the time counts as noon, so the lantern never comes out.
            float t = SkySystem.Instance != null ? SkySystem.Instance.TimeOfDay : 12f;
            bool dusk = t >= 19.0f && t < 21.0f && !npc.IsSleeping;
            // Dusk ending is handled here rather than in Work, because Work may stop being called
            // once dusk is over, and the lantern would otherwise stay in hand.
            if (!dusk && _lit)
            {
                _lit = false;
                npc.Hold(null);
            }
            // Townsfolk without a shop have no usual job, so they only work during dusk.
            return dusk || (_usual != null && _usual.WantsToWork(npc));
        }

        public void Work(TownNpc npc, float deltaTime)
        {
            float t = SkySystem.Instance != null ? SkySystem.Instance.TimeOfDay : 12f;
            if (!(t >= 19.0f && t < 21.0f))
            {
                _usual?.Work(npc, deltaTime);
                return;
            }
            if (!_lit)
            {
                _lit = true;
                npc.Hold("lantern");
                npc.Say("Time to light the lamps!", 4f);
            }
            // A new spot is picked every 8 to 15 seconds, within 8 units of where the townsperson
            // stands then, so the wandering drifts instead of circling one centre.
            if (Time.time >= _nextSpotAt)
            {
                _nextSpotAt = Time.time + Random.Range(8f, 15f);
                var c = Random.insideUnitCircle * 8f;
                _spot = npc.transform.position + new Vector3(c.x, 0f, c.y);
            }
            npc.WalkTo(_spot);
        }
    }

    /// <summary>
    /// A pig with a carrot in your hands walks to you and stays close.
    /// </summary>
    internal sealed class CarrotFollow : IAnimalBehaviour
    {
        public bool Think(AnimalAgent pig, float now)
        {
            PlayerSpawn best = null;
            // Starting at 15 makes this the reach: carrot holders 15 units or more away are
            // ignored.
            float bestDist = 15f;
            foreach (var p in PlayerSpawn.All)
            {
                if (p == null) continue;
                if (!p.TryGetComponent<Inventory>(out var inv)) continue;
                if (inv.HeldItemId != "carrot") continue;
                float d = Vector3.Distance(p.Feet, pig.transform.position);
                if (d < bestDist) { bestDist = d; best = p; }
            }
            if (best == null) return false;
            // Stopping inside 2.5 while aiming for 2 leaves a margin, so an arrived pig does not
            // start walking again at once.
            if (bestDist > 2.5f)
            {
                // This is 2 units from the player on the pig's side; a pig 10 units east aims for
                // 2 units east.
                var target = best.Feet +
                    (pig.transform.position - best.Feet).normalized * 2f;
                pig.GoTo(target, bestDist > 8f);
            }
            else
            {
                pig.Stop();
                pig.FaceTowards(best.Feet);
            }
            return true;
        }
    }
}
