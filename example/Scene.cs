using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene as Unity would load it: one GameObject for each manager, and the stats Texts, the five
/// star Images, the rate button and the report panel given to EventManager's serialized fields.
/// </summary>
public class Scene
{
    public readonly EventManager Events;
    public readonly SaveManager Save;
    public readonly TransitionManager Transition;
    public readonly Dictionary<string, Text> Stats = new Dictionary<string, Text>();

    /// <summary>
    /// Each of worlds, normal 1 to 3 then hard 1 to 3, is the progress saved for that world and its
    /// skipped levels after a colon, such as "60" or "40:12,30".
    /// </summary>
    public Scene(string levelName, params string[] worlds)
    {
        Engine.NewScene();
        Events = new GameObject().AddComponent<EventManager>();
        Save = new GameObject().AddComponent<SaveManager>();
        Transition = new GameObject().AddComponent<TransitionManager>();
        new GameObject().AddComponent<LevelObjectsManager>().LevelName = levelName;
        foreach (string name in new[] { "retries", "rebounds", "balls", "shapes", "timePlayed", "finishedLevels", "skippedLevels" })
        {
            Stats[name] = new Text();
            typeof(EventManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Events, Stats[name]);
        }
        Events.Y = new Sprite();
        Events.N = new Sprite();
        Events.img = Enumerable.Range(0, 5).Select(i => new Image { sprite = Events.N }).ToArray();
        Events.btn = new GameObject();
        Events.ReportPanel = new GameObject();
        Events.ReportPanel.SetActive(false);
        for (int i = 0; i < worlds.Length; i++)
        {
            string[] parts = worlds[i].Split(':');
            (i < 3 ? Save.normLvlChaptOn : Save.hardLvlChaptOn)[i % 3] = int.Parse(parts[0]);
            if (parts.Length > 1)
            {
                (i < 3 ? Save.oldLevelPackages : Save.oldHardLevels)[i % 3].AddRange(parts[1].Split(',').Select(int.Parse));
            }
        }
    }

    public string Stars => string.Join(" ", Events.img.Select(image => image.sprite == Events.Y ? "Y" : "N"));
}
