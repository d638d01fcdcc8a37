using System.IO;
using UnityEngine;

/// <summary>
/// The player's save, one file in the app's persistent data folder.
/// </summary>
public class DiskIO {
	private const string FILE = "player.json";

	/// <summary>
	/// Empty when nothing has been saved yet.
	/// </summary>
	public static string read() {
		string path = Path.Combine(Application.persistentDataPath, FILE);
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}

	public static void write(string data) {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, FILE), data);
	}
}
