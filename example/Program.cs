using System;
using System.Linq;
using UnityEngine;

// The start: lays out the level, then plays it from standard input. Each line "FRAMES [KEY ...]"
// holds those keys (KeyCode names) for that many 0.02 s frames, then prints one status line.
Level.Build();
string line;
while ((line = Console.ReadLine()) != null) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    KeyCode[] keys = words.Skip(1).Select(w => char.IsLetter(w[0]) && Enum.TryParse(w, out KeyCode k) ? k : KeyCode.None).ToArray();
    if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 1 || keys.Contains(KeyCode.None)) {
        Console.WriteLine("skipped: a line is FRAMES [KEY ...], e.g. 25 D Mouse0");
        continue;
    }
    Input.held.Clear();
    Input.held.UnionWith(keys);
    for (int i = 0; i < frames; i++) {
        Engine.Frame();
    }

    var objects = Engine.objects.Where(o => o.activeSelf && o.transform.parent == null).GroupBy(o => o.name)
        .Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : $"{g.Key} {g.First().transform.position}");
    Console.WriteLine($"{Engine.time:0.00}s player {PlayerMovement.instance.transform.position} hp {CharacterTracker.instance.currentHp}"
        + $" coins {CharacterTracker.instance.currCoins} boss {Boss.instance.currentHp} | {string.Join(", ", objects)}");
}
