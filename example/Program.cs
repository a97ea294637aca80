// Starts the game as Unity does (scene 0, then frames) and plays the commands typed on standard input.
using System;
using UnityEngine;

// Builders are appended in this order, so with an empty list Menu is scene 0, Forest 1 and Loading
// 2, the numbers that Engine.Load(0), SceneLoader(2) and selectScene 1 rely on.
Scenes.Register();
Engine.Load(0);
// Runs one frame, so Start and the first Update happen before any command is read.
Engine.Run(1f / 60);
string line;
while (!Application.quitting && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // Null means an unknown or malformed command, such as "wait x" failing TryParse; false means
    // no matching active object was found.
    bool? found = words[0] switch
    {
        "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds) => Wait(seconds),
        "click" when words.Length == 2 => Engine.Click(words[1]),
        "press" when words.Length == 2 => Engine.Press(words[1]),
        "slide" when words.Length == 3 && float.TryParse(words[2], out var value) => Engine.Slide(words[1], value),
        "show" when words.Length == 1 => Show(),
        _ => null
    };
    if (found == null) Console.WriteLine($"unknown command '{line}': wait S, click PATH, press PATH, slide PATH VALUE, show");
    else if (found == false) Console.WriteLine($"nothing to {words[0]} at {words[1]}");
}

static bool Wait(float seconds)
{
    Engine.Run(seconds);
    return true;
}

static bool Show()
{
    Engine.Show();
    return true;
}
