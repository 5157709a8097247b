/*
 * Runs a game script that sets off explosions on two configured keys, with a timed cooldown
 * between them. A key handler clears CanSuicideBomb, sets SuicideBombed and calls
 * AllahuAkbarTimeout, which records a deadline in game time. OnTick runs on every tick and plays
 * the follow-up sound when SuicideBombed is set. Once the deadline has passed, OnTick clears
 * Notified, so the next pass shows a notice and turns the keys back on. IsFirstJihad also blocks
 * that notice until a first explosion has happened.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Ini;
using System.Media;
using AllahuAkbar;

public class Main : Script
{
    public static bool CanSuicideBomb = true;
    public static bool SuicideBombed = false;
    public static bool LoadedSound = false;
    public static bool Notified = true;
    public static bool IsFirstJihad = true;
    public static SoundPlayer AllahuAkbarSound;
    public static SoundPlayer AllahuAkbarDead;
    public static SoundPlayer AllahuNotification;
    private bool timerStarted = false;
    private int timerInterval = 20000;
    private int timerWaiter = 0;

    public Main()
    {
        Tick += OnTick;
        KeyDown += OnKeyDown;
        KeyUp += OnKeyUp;
        // An interval of 1 ms makes OnTick run almost every frame, so the work it does, including
        // reading the INI file, is repeated that often.
        Interval = 1;
    }

    private void OnTick(object sender, EventArgs e)
    {
        // Because the file is reread on every tick, edits to the bindings take effect while the
        // game runs.
        IniSettings.Load();
        if (!LoadedSound)
        {
            AllahuAkbarSound = new SoundPlayer(Resources.AllahuAkbar);
            AllahuAkbarDead = new SoundPlayer(Resources.AllahuAkbarDead);
            AllahuNotification = new SoundPlayer(Resources.AllahuNotification);
            // Each player is started and stopped once before LoadedSound is set, and the key
            // handlers do nothing until LoadedSound is true.
            AllahuAkbarSound.Play();
            AllahuAkbarSound.Stop();
            AllahuAkbarDead.Play();
            AllahuAkbarDead.Stop();
            AllahuNotification.Play();
            AllahuNotification.Stop();
            LoadedSound = true;
        }
        // 20000 ms after the last blast the notice is due once, and the timer stops until the next
        // blast. For example, a blast at GameTime 10000 sets the deadline to 30000.
        if (timerStarted && Game.GameTime > timerWaiter)
        {
            Notified = false;
            timerStarted = false;
        }
        if (SuicideBombed)
        {
            // Script.Wait pauses this script, so the second sound plays 1.5 s after the tick that
            // sees the flag.
            Script.Wait(1500);
            AllahuAkbarDead.Play();
            SuicideBombed = false;
        }
        // This runs after the notice has been due, so CanSuicideBomb comes back only after the 4 s
        // pause, roughly 24 s after the last blast.
        if (!CanSuicideBomb && !Notified && !IsFirstJihad)
        {
            Notification notification = UI.Notify("~r~ALLAH\n~s~You can jihad again, my brother!");
            AllahuNotification.Play();
            Script.Wait(4000);
            notification.Hide();
            Notified = true;
            CanSuicideBomb = true;
        }
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == IniSettings.JihadPedKey && CanSuicideBomb && LoadedSound && Game.Player.Character.IsAlive)
        {
            // Every existing ped within 7 units explodes in turn. Each one waits 2.5 s and
            // restarts the cooldown.
            Ped[] nearbyPeds = World.GetNearbyPeds(Game.Player.Character, 7.0f);
            foreach (var ped in nearbyPeds)
            {
                if (ped.Exists())
                {
                    AllahuAkbarSound.Play();
                    Script.Wait(2500);
                    World.AddExplosion(ped.Position, ExplosionType.Train, 50, 0);
                    CanSuicideBomb = false;
                    SuicideBombed = true;
                    IsFirstJihad = false;
                    AllahuAkbarTimeout();
                }
                // An existing ped is checked again after its explosion, so if it no longer exists
                // the subtitle shows as well, once for each such ped.
                if (!ped.Exists())
                {
                    UI.ShowSubtitle("No nearby ped found.", 2000);
                }
            }
            if (nearbyPeds.Length == 0)
            {
                UI.ShowSubtitle("No nearby ped found.", 2000);
            }
        }
        else if (e.KeyCode == IniSettings.JihadPedKey && !CanSuicideBomb && LoadedSound)
        {
            UI.ShowSubtitle("Wait for Allah's command before doing another Jihad.", 2000);
        }
        // This is a separate if, so a ped-key press that is handled above still reaches this check
        // against the player key.
        if (e.KeyCode == IniSettings.JihadPlayerKey && CanSuicideBomb && LoadedSound && Game.Player.Character.IsAlive)
        {
            AllahuAkbarSound.Play();
            Script.Wait(1000);
            World.AddExplosion(Game.Player.Character.Position, ExplosionType.Train, 50, 0);
            CanSuicideBomb = false;
            SuicideBombed = true;
            IsFirstJihad = false;
            AllahuAkbarTimeout();
        }
        else if (e.KeyCode == IniSettings.JihadPlayerKey && !CanSuicideBomb && LoadedSound)
        {
            UI.ShowSubtitle("Wait for Allah's command before doing another Jihad.", 2000);
        }
    }

    private void OnKeyUp(object sender, KeyEventArgs e)
    {
    }

    private void AllahuAkbarTimeout()
    {
        // Each call sets the deadline 20000 ms past the current GameTime. With three peds at 2.5 s
        // each, the last call lands about 7.5 s after the first and pushes the deadline out by
        // that much.
        timerWaiter = Game.GameTime + timerInterval;
        timerStarted = true;
    }

}
