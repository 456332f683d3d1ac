// Stand-in for Easy Save 2: each file's tags are kept as JSON in a file of that name under
// Application.persistentDataPath, so they outlive a run; it stores without encrypting.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class ES2 {
	// identifier: "file?tag=T&encrypt=true&password=..."
	public static void Save<T> (T value, string identifier) {
		Dictionary<string, JsonElement> tags = Read (identifier, out string path, out string tag);
		tags [tag] = JsonSerializer.SerializeToElement (value);
		Directory.CreateDirectory (Application.persistentDataPath);
		File.WriteAllText (path, JsonSerializer.Serialize (tags));
	}

	public static T Load<T> (string identifier) => Read (identifier, out _, out string tag) [tag].Deserialize<T> ();

	public static bool Exists (string identifier) => Read (identifier, out _, out string tag).ContainsKey (tag);

	static Dictionary<string, JsonElement> Read (string identifier, out string path, out string tag) {
		string[] parts = identifier.Split ('?', '&');
		path = Path.Combine (Application.persistentDataPath, parts [0]);
		tag = parts.FirstOrDefault (part => part.StartsWith ("tag="))?.Substring (4) ?? "";
		return File.Exists (path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (path)) : new Dictionary<string, JsonElement> ();
	}
}
