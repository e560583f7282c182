// The host program: boots the game, then reads commands on standard input until its end.
//   tap Component.Method            tap Component#N.Method (the N-th of several, e.g. list cells)
//   tap Component.Method NAME       (a button passing its own GameObject, named NAME)
//   toggle Component.Method NAME on|off   (UIToggle.current is the toggle NAME)
//   step SECONDS                    (game time)
//   show Component.member           (a label's text or a field's value)
//   open Component.field            (shows that scene object, as a tab's toggle would)
//   pause, resume                   (the app goes to the background and comes back)
//   back                            (the back key, down for one frame)
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Host.Boot();
        Console.WriteLine("scene: " + Application.loadedLevelName);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                switch (w[0])
                {
                    case "tap": Host.Tap(w[1], w.Length > 2 ? w[2] : null); Console.WriteLine("tapped " + w[1]); break;
                    case "toggle": Host.Toggle(w[1], w[2], w[3] == "on"); Console.WriteLine("toggled " + w[2]); break;
                    case "step": Engine.Run(float.Parse(w[1])); Console.WriteLine("time " + Time.time.ToString("0.0")); break;
                    case "show": Console.WriteLine(w[1] + " = " + Host.Show(w[1])); break;
                    case "open": Host.Open(w[1]); Console.WriteLine("opened " + w[1]); break;
                    case "pause": case "resume": Engine.Pause(w[0] == "pause"); Console.WriteLine(w[0] + "d"); break;
                    case "back": Input.PressKey(KeyCode.Escape); Engine.Frame(); Console.WriteLine("back"); break;
                    default: Console.WriteLine("unknown command " + w[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        Engine.Pause(true);   // a phone app that is left goes to the background first
        Engine.Quit();
        return 0;
    }
}
