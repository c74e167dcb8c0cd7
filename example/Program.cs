// The start of the game here: Unity's player would load the first scene and run frames; this
// builds the Splash scene, then reads one command a line from standard input (see README.md).
using System;
using UnityEngine;

var game = new Game();
game.Load("Splash");
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    try
    {
        game.Do(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}
