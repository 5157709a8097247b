/*
 * Reads and writes single INI values with IniParser, reparsing the file on every call; Write loads
 * the file if present, else starts empty, adds the section if missing, sets the key and rewrites
 * the whole file.
 */
using System.IO;
using IniParser;
using IniParser.Model;

namespace GTA.Ini
{
    public sealed class IniFile
    {
        private readonly string path;
        private readonly FileIniDataParser parser = new FileIniDataParser();

        public IniFile(string path)
        {
            this.path = path;
        }

        public string Read(string key, string section)
        {
            return parser.ReadFile(path)[section][key];
        }

        public void Write(string key, string value, string section)
        {
            IniData data = File.Exists(path) ? parser.ReadFile(path) : new IniData();
            data.Sections.AddSection(section);
            data[section][key] = value;
            parser.WriteFile(path, data);
        }
    }
}
