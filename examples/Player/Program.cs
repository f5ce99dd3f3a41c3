// The host's part: starts the game at the scene Start and plays it with commands read from
// standard input, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
var player = new Player.Host();
Console.Write(player.Run("show"));
while (!Application.quitRequested)
{
    Console.WriteLine("> ");
    string line = Console.ReadLine();
    if (line == null) break;
    Console.Write(player.Run(line));
}
