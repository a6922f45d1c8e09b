using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static singletons: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a fresh run of the game through the example's host, with its own save folder.
public abstract class GameRun : IDisposable {
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// Saves live here, kept across NewRun but not shared between tests.
    /// </summary>
    protected readonly string dataPath = Directory.CreateTempSubdirectory().FullName;

    protected GameRun() {
        Console.SetOut(output);
        NewRun();
    }

    // As a new start of the program: the singletons that last across scenes are made anew.
    protected void NewRun() {
        foreach (Type type in typeof(GameMgr).Assembly.GetTypes().Where(t => !t.IsSubclassOf(typeof(Component)))) {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                // A static, non-readonly field of its own type counts as a singleton and gets a
                // new instance, private constructors allowed.
                if (field.FieldType == type && !field.IsInitOnly && !field.IsLiteral) {
                    field.SetValue(null, Activator.CreateInstance(type, true));
                }
            }
        }
        // A test left paused would otherwise freeze the next run.
        Time.timeScale = 1;
        Application.persistentDataPath = dataPath;
        Host.Start();
    }

    protected string Do(params string[] commands) {
        foreach (string command in commands) {
            Host.Run(command);
        }
        return Host.Screen();
    }

    protected static Player Player {
        get { return PlayerManager.Instance.player; }
    }

    // The race scene, loaded from the map panel.
    protected void ToRace() {
        // Garage to maps to modes, start, then the one-second load.
        Do("click btnSignClose", "click btnNext", "click btnNext", "click btnStart", "wait 1");
    }

    public void Dispose() {
        Console.SetOut(console);
    }
}
