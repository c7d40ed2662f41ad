// The engine's part for EventManager: loads the scene, runs the frame loop and passes on the UI's button
// presses read from standard input, one a line, such as "OnDT", "OnSkip Level3" or "wait 2".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

Scene scene = new Scene(args.Length > 0 ? args[0] : "Level1", args.Skip(1).ToArray());
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    if (words[0] == "wait")
    {
        Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        continue;
    }
    MethodInfo method = typeof(EventManager).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
    if (method == null)
    {
        Console.WriteLine("No button calls " + line);
        continue;
    }
    // As a button's OnClick: its argument, else the method's default, else an empty string or zero.
    object[] values = method.GetParameters().Select(p => words.Length > 1 ? Convert.ChangeType(words[1], p.ParameterType, CultureInfo.InvariantCulture)
        : p.HasDefaultValue ? p.DefaultValue : p.ParameterType == typeof(string) ? "" : Activator.CreateInstance(p.ParameterType)).ToArray();
    method.Invoke(scene.Events, values);
}
Engine.Run(1);
foreach (var stat in scene.Stats)
{
    Console.WriteLine(stat.Key + ": " + stat.Value.text);
}
Console.WriteLine("stars: " + scene.Stars);
Console.WriteLine("rate button: " + (scene.Events.btn.activeSelf ? "shown" : "hidden"));
Console.WriteLine("report panel: " + (scene.Events.ReportPanel.activeSelf ? "shown" : "hidden"));
