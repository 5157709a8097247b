/*
 * Keeps the two key bindings in an INI file under the Scripts folder. Load calls New first, which
 * writes J and K under the Controls section only when the file is absent. Load then opens the file
 * and parses both stored names into Keys, so a name that is not a Keys member makes Enum.Parse
 * throw.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace GTA.Ini
{
    public sealed class IniSettings
    {
        public static string Path = @".\Scripts\AllahuAkbar.ini";
        public static Keys JihadPlayerKey;
        public static Keys JihadPedKey;

        public static IniFile ConfigurationFile;

        public static void Load()
        {
            if (!new FileInfo(Path).Exists)
            {
                New();
            }

            ConfigurationFile = new IniFile(Path);

            JihadPlayerKey = (Keys)Enum.Parse(typeof(Keys), ConfigurationFile.Read("JihadPlayer", "Controls"));
            JihadPedKey = (Keys)Enum.Parse(typeof(Keys), ConfigurationFile.Read("JihadPed", "Controls"));
        }


        /// <summary>
        /// Any existing file is left untouched, so edited bindings survive later calls to Load.
        /// </summary>
        public static void New()
        {
            if (new FileInfo(Path).Exists)
            {
                return;
            }
            else
            {
                ConfigurationFile = new IniFile(Path);

                ConfigurationFile.Write("JihadPlayer", Keys.J.ToString(), "Controls");
                ConfigurationFile.Write("JihadPed", Keys.K.ToString(), "Controls");
            }
        }
    }
}
