using System.IO;

namespace AllahuAkbar
{
    // The three sounds, embedded from Resources/*.wav; each call opens a fresh stream.
    internal static class Resources
    {
        internal static Stream AllahuAkbar { get { return Open("AllahuAkbar.wav"); } }
        internal static Stream AllahuAkbarDead { get { return Open("AllahuAkbarDead.wav"); } }
        internal static Stream AllahuNotification { get { return Open("AllahuNotification.wav"); } }

        private static Stream Open(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream(name);
        }
    }
}
