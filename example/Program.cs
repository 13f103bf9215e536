using System;

// The console host: plays the game's scene from a terminal, one typed line at a time.
static class Program
{
    static void Main()
    {
        Console.WriteLine("commands: tap NAME | hold NAME SECONDS | drag CELL CELL | key K | wait SECONDS | pause | resume | show | quit");
        Console.WriteLine("saves: " + UnityEngine.Application.persistentDataPath);
        Host.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Execute(line))
                return;
        }
        Host.Execute("quit");
    }
}
