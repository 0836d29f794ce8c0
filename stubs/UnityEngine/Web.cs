// Stand-in for Unity's WWW and AssetBundle (plain): WWW reads file:// URLs and plain paths at once and http(s)://
// through HttpClient, but only from this machine (localhost, 127.0.0.1, or a host name that WWW.HostMap points
// at "127.0.0.1:port"); any other address fails with an error and is never contacted. An asset bundle is a zip
// file whose entries are the bundle's assets (Resources-like paths).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction
    {
        /// <summary>host name -> "127.0.0.1:port": a run points a host name the code names at this machine.</summary>
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>();
        static readonly HttpClient client = new HttpClient();

        readonly Task task;
        byte[] data;
        public string url { get; }
        public string error { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://")) { task = Fetch(new Uri(url)); return; }
            var path = url.StartsWith("file://") ? "/" + Uri.UnescapeDataString(url.Substring(7)).TrimStart('/') : url;
            if (File.Exists(path)) data = File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }

        async Task Fetch(Uri uri)
        {
            try
            {
                var to = new UriBuilder(uri);
                if (HostMap.TryGetValue(uri.Host, out var local))
                {
                    var hp = local.Split(':');
                    to.Host = hp[0];
                    to.Port = hp.Length > 1 ? int.Parse(hp[1]) : 80;
                }
                if (to.Host != "127.0.0.1" && to.Host != "localhost") { error = "Cannot resolve destination host"; return; }
                var request = new HttpRequestMessage(HttpMethod.Get, to.Uri);
                request.Headers.Host = uri.Authority;
                var response = await client.SendAsync(request);
                data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        public bool isDone => task == null || task.IsCompleted;
        public override bool keepWaiting => !isDone;
        public byte[] bytes => isDone && data != null ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public AssetBundle assetBundle => AssetBundle.LoadFromMemory(bytes);
        public void Dispose() { data = null; }
    }

    public partial class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();

        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            try
            {
                var bundle = new AssetBundle();
                using (var zip = new ZipArchive(new MemoryStream(binary)))
                    foreach (var e in zip.Entries.Where(e => e.Name != ""))
                        using (var s = e.Open()) { var m = new MemoryStream(); s.CopyTo(m); bundle.entries[e.FullName.ToLowerInvariant()] = m.ToArray(); }
                return bundle;
            }
            catch (InvalidDataException) { Debug.LogError("Failed to read data for the AssetBundle."); return null; }
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(LoadFromFile(path));
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => new AssetBundleCreateRequest(LoadFromMemory(binary));

        public bool Contains(string name) => entries.ContainsKey(name.ToLowerInvariant());
    }

    public partial class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; }
        public AssetBundle assetBundle { get; }
    }
}
