// The start: `dotnet run --project example [-- --data DIR]`. Each line typed is the keys held during one frame
// (KeyCode names, e.g. "RightArrow V"; an empty line is an idle frame; "x60" holds the line 60 frames).
// The save and option files go under DIR/Resources/svdat (DIR: --data, else BUNGBUNG_DATA, else ./Data).
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("BUNGBUNG_DATA") ?? "Data";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data")
            {
                data = args[i + 1];
            }
        }

        Runner.Boot(data, Console.Out);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Runner.Play(line);
        }
        return 0;
    }
}
