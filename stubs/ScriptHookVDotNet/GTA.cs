// Stand-in for the game (Grand Theft Auto V) and its script host (Script Hook V .NET, v2 API): only the
// members the script calls. What the game would show is printed by Host.Show; game time is simulated.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GTA.Math;

namespace GTA
{
    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        public int Interval { get; set; }

        /// <summary>
        /// Unlike Script Hook V .NET, which suspends the script while frames run, this only adds ms
        /// to the game time; no tick fires meanwhile.
        /// </summary>
        public static void Wait(int ms)
        {
            Game.GameTime += ms;
        }

        internal void OnTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }

        internal void OnKey(Keys key)
        {
            KeyDown?.Invoke(this, new KeyEventArgs(key));
            KeyUp?.Invoke(this, new KeyEventArgs(key));
        }
    }

    public static class Game
    {
        public static int GameTime { get; set; }
        public static Player Player { get; } = new Player();
    }

    public class Player
    {
        public Ped Character { get; } = new Ped();
    }

    public class Ped
    {
        public Vector3 Position { get; set; }
        public bool IsAlive { get; set; } = true;

        /// <summary>
        /// Unlike the game's entity check, only membership in World.Peds counts, so the never-added
        /// player character does not exist here.
        /// </summary>
        public bool Exists()
        {
            return World.Peds.Contains(this);
        }
    }

    public enum ExplosionType
    {
        Train
    }

    public static class World
    {
        public static readonly List<Ped> Peds = new List<Ped>();

        public static Ped[] GetNearbyPeds(Ped ped, float radius)
        {
            return Peds.FindAll(p => p != ped && p.Position.DistanceTo(ped.Position) <= radius).ToArray();
        }

        public static void AddExplosion(Vector3 position, ExplosionType type, float damageScale, float cameraShake)
        {
            Host.Show("explosion " + type + " at " + position + ", damage scale " + damageScale + ", camera shake " + cameraShake);
        }
    }

    public static class UI
    {
        public static void ShowSubtitle(string message, int duration)
        {
            Host.Show("subtitle " + message + " (" + duration + " ms)");
        }

        public static Notification Notify(string message)
        {
            Host.Show("notification " + message);
            return new Notification();
        }
    }

    public class Notification
    {
        public void Hide()
        {
            Host.Show("notification hidden");
        }
    }
}

namespace GTA.Math
{
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float DistanceTo(Vector3 other)
        {
            return (float)System.Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y) + (Z - other.Z) * (Z - other.Z));
        }

        public override string ToString()
        {
            return X + " " + Y + " " + Z;
        }
    }
}
