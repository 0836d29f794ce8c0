// A small working replacement of BBMiniJSON (MiniJSON's Json): Serialize is handed to System.Text.Json
// (like MiniJSON it writes non-ASCII characters as \uXXXX escapes). Only what the project uses.
using System.Text.Json;

namespace BBMiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj) { return JsonSerializer.Serialize(obj); }
    }
}
