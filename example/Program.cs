// The start: the engine's part and no more. The boot scene SceneLoad holds a GameObject with
// Race.Launcher; this loads it and runs frames (1/30 s each, as fast as they go) until the game
// quits or the frame count given on the command line is reached. Lines on standard input pass on
// the application's messages between frames: pause, resume, focus, blur, quit. Ctrl+C quits.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "SceneLoad")
            {
                // The boot scene's inspector values: no Lua debugger, not a battle scene.
                Race.Launcher launcher = new GameObject("Launcher").AddComponent<Race.Launcher>();
                launcher.luaScene = "SceneLogin";
            }
        };

        ConcurrentQueue<string> input = new ConcurrentQueue<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) input.Enqueue(line.Trim());
        });
        reader.IsBackground = true;
        reader.Start();
        bool interrupted = false;
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; interrupted = true; };

        SceneManager.LoadScene("SceneLoad");
        int frame = 0;
        while (frame < frames && !interrupted)
        {
            string line;
            while (input.TryDequeue(out line)) Send(line);
            if (!Time.RunFrame(1 / 30f)) break;
            frame++;
        }
        Application.Quit();
        Console.WriteLine("example: " + frame + " frames, " + Time.time.ToString("0.0") + " s of game time");
    }

    static void Send(string command)
    {
        switch (command)
        {
            case "pause": MonoBehaviour.Broadcast("OnApplicationPause", true); break;
            case "resume": MonoBehaviour.Broadcast("OnApplicationPause", false); break;
            case "focus": MonoBehaviour.Broadcast("OnApplicationFocus", true); break;
            case "blur": MonoBehaviour.Broadcast("OnApplicationFocus", false); break;
            case "quit": Application.Quit(); break;
            default: Console.Error.WriteLine("example: commands are pause, resume, focus, blur, quit"); break;
        }
    }
}
