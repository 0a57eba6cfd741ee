/*
 * Runs host commands as typed lines, captures what they print to the console, and finds objects
 * and components in Loop.Objects by name or type. Test parallelization is disabled for the
 * assembly, so tests that share these static lookups and Common fields run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host's commands as a player would type them, and gives what they printed.</summary>
static class Play
{
    static Play()
    {
        // Every test run starts from an empty temp data folder, so no saved settings carry over.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "kidsgames-tests");
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        // Output is redirected only while these commands run and is restored even if one throws.
        // Carriage returns are stripped so expected strings can use \n alone.
        Console.SetOut(printed);
        try
        {
            foreach (string command in commands) Host.Run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString().Replace("\r", "");
    }

    /// <summary>
    /// First throws if no object has that name, while Script throws if no object carries T.
    /// </summary>
    public static GameObject Obj(string name) => Loop.Objects.First(o => o.name == name);

    public static T Get<T>(string name) => Obj(name).GetComponent<T>();

    public static T Script<T>() => Loop.Objects.SelectMany(o => o.GetComponents<T>()).First();

    public static int Count(string output, string line) => output.Split('\n').Count(l => l == line);

    /// <summary>
    /// Invariant formatting keeps '.' as the decimal mark whatever the machine's locale.
    /// </summary>
    public static string At(string command, Vector3 p) => FormattableString.Invariant($"{command} {p.x} {p.y}");
}
