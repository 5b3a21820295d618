// Stand-in for the engine's Application: data folder, platform flag, quit request and opened links.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string _persistentDataPath;
        internal static string LastOpenedUrl;

        public static string persistentDataPath
        {
            get
            {
                _persistentDataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lunchbox-game");
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            internal set => _persistentDataPath = value;
        }

        public static bool isMobilePlatform => false;

        public static void Quit() => Host.QuitRequested = true;

        // There is no browser: the link is printed and kept for checks.
        public static void OpenURL(string url)
        {
            LastOpenedUrl = url;
            Console.Out.WriteLine($"OpenURL: {url}");
        }
    }
}
