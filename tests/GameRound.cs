// A round as the program runs it: the start's scene booted, a game prefab registered where GamePool
// looks (Games/_<name>), a practice round started as the interface panel starts it, and the animator's part:
// leaving the Win/Lose state that the game's GameStatus chose.
using UnityEngine;

public static class GameRound
{
    /// <summary>A fresh data folder and the start's scene, booted by UIManager.</summary>
    public static GameObject Boot()
    {
        TestHost.Fresh();
        GameObject ui = SceneBuilder.Build();
        TestHost.Run(1);
        return ui;
    }

    /// <summary>Registers the game's prefab: a root with an Animator and the game component.</summary>
    public static GameObject Prefab<T>(string name) where T : AbsDieGame
    {
        GameObject prefab = Host.Prefab("_" + name);
        prefab.AddComponent<Animator>();
        prefab.AddComponent<T>();
        Host.Register("Games/_" + name, prefab);
        return prefab;
    }

    /// <summary>Starts a practice round of the game and returns the running game.</summary>
    public static T Start<T>(string name) where T : AbsDieGame
    {
        _AchievementPanel.Instance.Init(GameManager.GameEntry.Note, ConfigManager.Instance.GetKindFromName(name));
        return Object.FindObjectOfType<T>();
    }

    public static int Status(AbsDieGame game)
    {
        return game.GetComponent<Animator>().GetInteger("GameStatus");
    }

    /// <summary>The animator leaves the state the game's GameStatus leads to, as its GameOverBehaviour would.</summary>
    public static void End(AbsDieGame game)
    {
        Animator animator = game.GetComponent<Animator>();
        int status = animator.GetInteger("GameStatus");
        string state = status == AbsDieGame.WIN ? GameManager.WinAnimationState
            : status == AbsDieGame.LOSE_2 ? GameManager.LoseAnimationState2 : GameManager.LoseAnimationState;
        Host.SetState(animator, state, 1);
        new GameOverBehaviour().OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        TestHost.Frames(2);
    }
}
