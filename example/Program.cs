// Does the engine's part for the start-up scene: lays out its objects, runs frames until the
// start-up has loaded a level, and prints that level and the language saved.
// Usage: dotnet run --project example -- [the device's language, e.g. Portuguese; English when none]
using System;
using UnityEngine;

public static class Program {
    public static void Main(string[] args){
        StartUp(args.Length > 0 ? Enum.Parse<SystemLanguage>(args[0], true) : SystemLanguage.English);
        Console.WriteLine("Level loaded: " + Application.loadedLevelName);
        Console.WriteLine("Language saved: " + PlayerPrefs.GetString("Language"));
    }

    public static void StartUp(SystemLanguage deviceLanguage){
        Application.systemLanguage = deviceLanguage;
        GameObject intro = new GameObject("Intro");
        GameObject loading = new GameObject("Loading");
        loading.SetActive(false);

        // Inactive while its fields are set, as a scene is loaded.
        GameObject plugins = new GameObject("InitPlugins");
        plugins.SetActive(false);
        InitPlugins init = plugins.AddComponent<InitPlugins>();
        init.intro = intro;
        init.introLabel = intro.AddComponent<UILabel>();
        init.introTapLabel = new GameObject("IntroTapLabel");
        init.loading = loading;
        plugins.SetActive(true);

        for(int frame = 0; frame < 10 && Application.loadedLevelName == ""; frame++){
            Host.Frame();
        }
    }
}
