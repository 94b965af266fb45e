// Starts the game's scene (saves and PlayerPrefs in the folder given, else ./save) and runs the
// commands typed on standard input until it ends.
using System;
using System.IO;

Scene.Build(Path.GetFullPath(args.Length > 0 ? args[0] : "save"));
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() != "") Scene.Do(line);
}
