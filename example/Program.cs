// Starts the game at StartScene and reads commands, one a line, printing the screen after each.
using System;

Scenes.Start();
Console.WriteLine(Scenes.Print());
for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
{
    try
    {
        Console.WriteLine(Scenes.Do(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("Error: " + e);
    }
}
