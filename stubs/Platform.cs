// Stand-in for the Unity engine's platform services (UnityEngine): Time, Input, PlayerPrefs kept
// in a file, Application, Screen, Debug, Resources and WWW. Only the members the game and the
// example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

        // Set by the player's device tilt; the stand-in takes it from the example.
        public static Vector3 acceleration { get; set; }

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Always 0 here; Unity reads the named input axis.
        /// </summary>
        public static float GetAxis(string axisName) => 0;

        // Stand-in: the key counts as released in the next frame.
        public static void ReleaseKey(KeyCode key) => released.Add(key);

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(released);
            released.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // The file is rewritten on every change; Unity writes preferences to disk only on Save
            // or when the application quits.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public enum SystemLanguage { English, Russian, Ukrainian }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum UserAuthorization { WebCam }

    public static class Application
    {
        // From LANG: ru is Russian, uk Ukrainian, anything else English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("ru") ? SystemLanguage.Russian : lang.StartsWith("uk") ? SystemLanguage.Ukrainian : SystemLanguage.English;
            }
        }

        /// <summary>
        /// Fixed here: never the editor, always a Linux player.
        /// </summary>
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static string persistentDataPath => Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "standin");

        /// <summary>
        /// Only prints the address, unlike Unity, which opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            // Unity closes the player here; this only prints and sets a flag.
            StandIn.Engine.QuitRequested = true;
        }

        public static void RequestUserAuthorization(UserAuthorization mode) { }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        // Loads Resources/PATH.* beside the program; audio is read as a PCM WAV file.
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Any type other than AudioClip gives null here, unlike Unity, which loads textures,
            // sprites and other assets as well.
            if (file == null || typeof(T) != typeof(AudioClip)) return null;
            byte[] wav = File.ReadAllBytes(file);
            int channels = BitConverter.ToInt16(wav, 22), bits = BitConverter.ToInt16(wav, 34);
            return (T)(Object)AudioClip.Create(Path.GetFileNameWithoutExtension(file), BitConverter.ToInt32(wav, 40) / (channels * bits / 8), channels, BitConverter.ToInt32(wav, 24), false);
        }
    }

    // A real HTTP GET; its error is null when the answer was a success.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<HttpResponseMessage> request;

        public WWW(string url) { request = client.GetAsync(url); }

        public bool isDone => request.IsCompleted;

        public string error => !isDone ? null
            : request.IsFaulted || request.IsCanceled ? request.Exception?.GetBaseException().Message ?? "canceled"
            : request.Result.IsSuccessStatusCode ? null : ((int)request.Result.StatusCode).ToString();
    }
}
