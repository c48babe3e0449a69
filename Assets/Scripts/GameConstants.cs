/// <summary>
/// Static fields shared across scenes; LoadingScript opens the scene named in sceneToLoad.
/// </summary>
public class GameConstants {

	public static string sceneToLoad;
	public static bool wasInGamePlay;
	public static int AdShowTime;
}
