// Stand-in for the game services plug-in's manager (achievements on the platform's game service), which
// can't be had here: an unlock is printed on standard output in place of being sent. Not the plug-in's code.
using System;

public class UM_GameServiceManager
{
    public static UM_GameServiceManager Instance { get; } = new UM_GameServiceManager();

    public void UnlockAchievement(string id)
    {
        Console.WriteLine("UnlockAchievement " + id);
    }
}
