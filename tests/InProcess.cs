using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game in this test process, as the Player starts it: one scene, loaded once, in a fresh
/// working directory (PlayerPrefs), since the game's managers are process-wide singletons.
/// </summary>
public static class InProcess {
    private static GameController sController;

    static InProcess() {
        string dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir);
    }

    public static GameController Controller {
        get {
            if (sController == null) {
                Scene.Build();
                Engine.LoadScene();
                Engine.Frame();
                sController = GameObject.Find("GameLayer").GetComponent<GameController>();
            }
            return sController;
        }
    }

    public static void Frames(float seconds) {
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) {
            Engine.Frame();
        }
    }
}
