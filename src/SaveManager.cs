using System.Collections.Generic;

/// <summary>
/// The player's level progress over three normal and three hard worlds of 60 levels each: for each
/// world, the progress reached and the skipped levels not yet finished (its old levels).
/// </summary>
public class SaveManager : Singleton<SaveManager>
{
    public List<int>[] oldLevelPackages = { new List<int>(), new List<int>(), new List<int>() };
    public List<int>[] oldHardLevels = { new List<int>(), new List<int>(), new List<int>() };
    public int[] normLvlChaptOn = new int[3];
    public int[] hardLvlChaptOn = new int[3];

    /// <summary>
    /// With finished set, the finished levels over all six worlds: each world's progress less its
    /// skipped levels; without it, the skipped levels.
    /// </summary>
    public int ReturnLvlProg(bool finished)
    {
        int progress = 0;
        int skipped = 0;
        for (int i = 0; i < 3; i++)
        {
            progress += normLvlChaptOn[i] + hardLvlChaptOn[i];
            skipped += oldLevelPackages[i].Count + oldHardLevels[i].Count;
        }
        if (finished)
        {
            return progress - skipped;
        }
        return skipped;
    }
}
