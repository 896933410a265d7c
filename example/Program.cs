using System;
using System.IO;
using UnityEngine;

// Starts the game as the Unity player would and plays an input script: dotnet run --project example -- FILE
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !File.Exists(args[0]))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- FILE   (FILE: an input script, one command a line)");
            return 2;
        }
        Host.Boot(null, Console.WriteLine);
        Host.Play(File.ReadAllText(args[0]));
        Host.Quit();
        return World.Errors == 0 ? 0 : 1;
    }
}
