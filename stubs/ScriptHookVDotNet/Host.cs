// Stand-in for the script host's part: loads the scripts in Scripts/*.dll, ticks them frame by frame and
// feeds them the lines of standard input: a Keys name, "ped X Y Z" or "wait MS".
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GTA.Math;

namespace GTA
{
    public static class Host
    {
        private const int Step = 100;

        public static void Show(string text)
        {
            Console.WriteLine(Game.GameTime + " " + text.Replace("\n", "\\n"));
        }

        public static void Run(List<Script> scripts, TextReader input)
        {
            for (Frame(scripts); input.Peek() >= 0; Frame(scripts))
            {
                string[] words = input.ReadLine().Split(' ');
                if (words[0] == "ped")
                {
                    World.Peds.Add(new Ped { Position = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3])) });
                }
                else if (words[0] == "wait")
                {
                    for (int end = Game.GameTime + int.Parse(words[1]); Game.GameTime < end;)
                    {
                        Frame(scripts);
                    }
                }
                else
                {
                    Keys key = (Keys)Enum.Parse(typeof(Keys), words[0]);
                    scripts.ForEach(script => script.OnKey(key));
                }
            }
        }

        private static void Frame(List<Script> scripts)
        {
            Game.GameTime += Step;
            // Every script ticks on each 100 ms step and Interval is ignored, unlike Script Hook V
            // .NET, which waits Interval ms between a script's ticks.
            scripts.ForEach(script => script.OnTick());
        }

        private static void Main()
        {
            List<Script> scripts = new List<Script>();
            foreach (string file in Directory.GetFiles("Scripts", "*.dll"))
            {
                foreach (Type type in Assembly.LoadFrom(file).GetTypes())
                {
                    if (type.IsSubclassOf(typeof(Script)) && !type.IsAbstract)
                    {
                        scripts.Add((Script)Activator.CreateInstance(type));
                    }
                }
            }
            Run(scripts, Console.In);
        }
    }
}
