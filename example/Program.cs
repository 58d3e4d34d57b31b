using System;

/// <summary>
/// dotnet run --project example [-- --seed N]: loads sc_Main, then runs one frame a command read
/// from standard input and prints the screen after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int seedAt = Array.IndexOf(args, "--seed");
        Shell.Start(seedAt >= 0 ? int.Parse(args[seedAt + 1]) : (int?)null);
        Console.WriteLine(Shell.Print());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                Shell.Run(line);
            }
            catch (Exception e)
            {
                // As the engine's console would, the error is shown and the game goes on.
                Console.WriteLine("error: " + e);
            }
            Console.WriteLine(Shell.Print());
        }
    }
}
