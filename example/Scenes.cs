// Registers every scene the game loads by name with the engine stand-in. Scenes are code that builds
// their objects from blank placeholders; the owners of each part keep them in the files named below.
public static class Scenes
{
	public static void registerAll()
	{
		LoadScenes.register();
		FlightScenes.register();
		MenuScenes.register();
	}
}
