// The start. Unity would load the scene and run its frame loop; here the program does that part:
// it builds the scene's objects (SceneBuilder), runs frames so that UIManager boots the menu, and
// plays one practice round of Scare through the interface panel, the achievement panel, GameManager
// and GamePool: level 0 won by waiting, level 1 lost by a tap. The Win/Lose states' ends are
// played as the animator would. It prints the log and the round's result.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        Host.Reset(Path.Combine(Path.GetTempPath(), "die-host-" + Environment.ProcessId));
        // The ad config that the setting points at: a file beside the program, read as Unity's WWW reads file URLs.
        Environment.SetEnvironmentVariable("DIE_SERVER_URL", "file://" + Path.Combine(AppContext.BaseDirectory, "adconfig.json") + "?app=die");
        var scare = Host.Prefab("_Scare");
        scare.AddComponent<Animator>();
        scare.AddComponent<ScareGame>();
        Host.Register("Games/_Scare", scare);
        GameObject ui = SceneBuilder.Build();
        Run(1);

        int kind = ConfigManager.Instance.GetKindFromName("Scare");
        UIManager.Instance.PushObject(UI_Type._InterfacePanel);
        UIInterfacePanel.Instance.Init(GameManager.GameEntry.Note, kind);
        HostUI.Click(SceneBuilder.Child(ui, "_InterfacePanel/_B_Button_Play"));
        Run(ConfigManager.Instance.GetGameConfig(kind).time + 0.5f);
        EndState("Win");
        Run(2); // the task note over the between-games screen closes itself

        HostUI.Click(SceneBuilder.Child(ui, "_AchievementPanel/Play"));
        Run(0.5f);
        GesturesManager.Instance.OnFingerDown(new FingerEvent());
        Run(0.1f);
        EndState("Lose");

        Console.WriteLine("Round over: score " + Scores.Instance.currentScore + ", best score " + GameContext.Instance.tophighscore
            + ", coins " + GameContext.Instance.coin + ", won " + GameContext.Instance.wincount + ", lost " + GameContext.Instance.diecount);
        bool clean = !Host.Log.Exists(l => l.StartsWith("Exception") || l.StartsWith("Error"));
        return clean && GameContext.Instance.wincount == 1 && GameContext.Instance.diecount == 1 ? 0 : 1;
    }

    static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 60)
            Host.Frame(1f / 60);
    }

    /// <summary>The animator leaves the game's Win or Lose state: GameOverBehaviour's OnStateExit.</summary>
    static void EndState(string state)
    {
        Animator animator = GameObject.Find("_Scare(Clone)").GetComponent<Animator>();
        Host.SetState(animator, state, 1);
        new GameOverBehaviour().OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        Run(0.1f);
    }
}
