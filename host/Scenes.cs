using Stubs;

/// <summary>
/// Every scene and prefab, registered by name as the player would find them in the build.
/// </summary>
public static partial class Scenes {

	public static void register(){
		Player.registerScene("Boot", Boot.build);
		Player.registerScene("Framework", Framework.build);
		Prefabs.register();
		Levels.register();
	}
}
