// The older version's scenes, which the next change builds.
public static class OlderScenes
{
    /// <summary>The scenes that choose this version for a run.</summary>
    public static readonly string[] Names = { "Lobby", "MainMenu", "MainMenu2", "Scene1", "Scene2", "Scene3" };

    public static void Register() { }
}
