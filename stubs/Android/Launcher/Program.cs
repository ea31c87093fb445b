// Stands in for the phone's launcher and its user: starts the app and reads commands from standard input.
using System;
using Android.Host;

namespace Android.Launcher
{
    /// <summary>
    /// Usage: Android.Launcher PATH/TO/App.dll. Commands, one a line: show, tap ID, type ID TEXT,
    /// enter ID, select ID N, back, wait MS, quit. The screen is printed after each command. A crash
    /// of the app ends the launcher with exit code 1, as the app dies on a phone.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Android.Launcher PATH/TO/App.dll");
                return 2;
            }
            Phone.Start(args[0]);
            Console.Write(Phone.Show());
            if (MainThread.Crash != null)
                return Crashed();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (parts[0])
                    {
                        case "quit":
                            return 0;
                        case "show":
                            break;
                        case "tap":
                            Phone.Tap(parts[1]);
                            break;
                        case "type":
                            Phone.Type(parts[1], parts.Length > 2 ? parts[2] : "");
                            break;
                        case "enter":
                            Phone.Enter(parts[1]);
                            break;
                        case "select":
                            Phone.Select(parts[1], int.Parse(parts[2]));
                            break;
                        case "back":
                            Phone.Back();
                            break;
                        case "wait":
                            Phone.Wait(int.Parse(parts[1]));
                            break;
                        default:
                            Console.WriteLine("error: unknown command " + parts[0]);
                            continue;
                    }
                }
                catch (Exception e) when (MainThread.Crash == null)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                    continue;
                }
                Console.Write(Phone.Show());
                if (MainThread.Crash != null)
                    return Crashed();
            }
            return 0;
        }

        private static int Crashed()
        {
            Console.WriteLine("The app has stopped:");
            Console.WriteLine(MainThread.Crash);
            return 1;
        }
    }
}
