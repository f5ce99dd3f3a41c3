// Stand-in for the Unity engine: assets, sound, the application and the social services. The
// sound device, the browser or store and the leaderboard are not rebuilt: their calls are logged.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>
        /// Takes the size from a PNG's header; returns false for anything that is not a PNG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data.Length < 24 || !data.Take(8).SequenceEqual(signature)) return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Engine.Log.Add("sound " + clip.name); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/PATH.* beside the program; only text assets are served.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        /// <summary>
        /// The package name, set by the host as the build would.
        /// </summary>
        public static string identifier = "";

        /// <summary>
        /// Set by Quit; the host stops then.
        /// </summary>
        public static bool quitRequested;

        public static void OpenURL(string url) { Engine.Log.Add("open " + url); }

        public static void Quit()
        {
            Engine.Log.Add("quit");
            quitRequested = true;
        }
    }

    public static class Social
    {
        public static void ShowLeaderboardUI() { Engine.Log.Add("leaderboard"); }
    }
}
