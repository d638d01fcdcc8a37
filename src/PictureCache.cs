using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pictures of leaderboard users, each loaded once and kept by path.
/// </summary>
public class PictureCache {
	
	private static Dictionary<string, Texture> pictures = new Dictionary<string, Texture>();
	
	/// <summary>
	/// Loads a picture that ships with the game.
	/// </summary>
	public static Texture localLoad( string path )
	{
		if(!pictures.ContainsKey(path))
		{
			pictures[path] = Resources.Load(path, typeof(Texture)) as Texture;
		}
		return pictures[path];
	}
}
