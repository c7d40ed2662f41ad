/// <summary>
/// Holds the loaded level's name, which Scene sets as it builds the scene.
/// </summary>
public class LevelObjectsManager : Singleton<LevelObjectsManager>
{
    public string LevelName;
}
