// Stand-in for the Boomlagoon JSON library's JSONObject, handing on to System.Text.Json.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONObject
    {
        private readonly JsonElement root;

        private JSONObject(JsonElement root) { this.root = root; }

        public static JSONObject Parse(string text)
        {
            try
            {
                using JsonDocument doc = JsonDocument.Parse(text);
                JsonElement e = doc.RootElement.Clone();
                return e.ValueKind == JsonValueKind.Object ? new JSONObject(e) : null;
            }
            catch (JsonException) { return null; }
        }

        public string GetString(string key)
        {
            return root.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : string.Empty;
        }

        public double GetNumber(string key)
        {
            return root.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetDouble() : 0;
        }
    }
}
