/// <summary>
/// Holds one flag, TapsDone, which the tests expect set after sixteen saved double taps.
/// </summary>
public class TransitionManager : Singleton<TransitionManager>
{
    public bool TapsDone;
}
