// Stand-in for the engine (UnityEngine), which can't be had here: player prefs kept in a file, the
// Resources folder beside the build, downloads, pings and the screen capture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath = AppContext.BaseDirectory;

        // The renderer draws nothing, so the screen's image is the blank one that ships beside the build.
        public static void CaptureScreenshot(string filename)
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "blank.png"), Path.Combine(persistentDataPath, filename), true);
        }
    }

    public static class PlayerPrefs
    {
        static string Path { get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Load()
        {
            return File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
        }

        static void Change(Action<Dictionary<string, string>> change)
        {
            Dictionary<string, string> prefs = Load();
            change(prefs);
            File.WriteAllText(Path, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) { return Load().ContainsKey(key); }
        public static string GetString(string key) { string value; return Load().TryGetValue(key, out value) ? value : ""; }
        public static void SetString(string key, string value) { Change(p => p[key] = value); }
        public static void DeleteKey(string key) { Change(p => p.Remove(key)); }
        public static void DeleteAll() { Change(p => p.Clear()); }
    }

    public static class Resources
    {
        // Reads Resources/<path>.* beside the build as a TextAsset.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(files[0]) };
        }
    }

    // Fetches a file or loopback http URL.
    public class WWW
    {
        Task<byte[]> mTask;

        public WWW(string url) { mTask = Fetch(url); }

        static async Task<byte[]> Fetch(string url)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile)
                return await File.ReadAllBytesAsync(uri.LocalPath);
            if (!uri.IsLoopback)
                throw new WebException("only this machine is reached here");
            using (HttpClient client = new HttpClient())
                return await client.GetByteArrayAsync(uri);
        }

        public bool isDone { get { return mTask.IsCompleted; } }
        public string error { get { return mTask.IsFaulted ? mTask.Exception.InnerException.Message : null; } }
        public byte[] bytes { get { return mTask.Result; } }

        // Reads the size from a PNG header; the stand-in keeps no pixels.
        public void LoadImageIntoTexture(Texture2D tex)
        {
            byte[] data = bytes;
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                tex.width = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(data, 16));
                tex.height = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(data, 20));
            }
        }
    }

    // Pings for real; one that gets no reply, or whose address is not one, never completes.
    public class Ping
    {
        Task<PingReply> mTask;

        public Ping(string address)
        {
            IPAddress ip;
            if (IPAddress.TryParse(address, out ip))
                mTask = new System.Net.NetworkInformation.Ping().SendPingAsync(ip, 2000);
        }

        public bool isDone { get { return mTask != null && mTask.IsCompletedSuccessfully && mTask.Result.Status == IPStatus.Success; } }
    }
}
