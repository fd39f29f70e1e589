using System;
using System.IO;
using System.Linq;
using com.obvofen.m;
using UnityEngine;
using UnityEngine.Advertisements;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host's scenes with its commands and reads what they print.
/// </summary>
static class Play
{
    static StringWriter output;

    public static PlayerControl Player => PlayerControl.Instance;
    public static Transform Holder => Player.transform.parent;
    public static GroundControl[] Grounds => GameObject.FindGameObjectsWithTag("ground").Select(g => g.GetComponent<GroundControl>()).ToArray();
    public static GroundControl Current => Player._CurGround.GetComponent<GroundControl>();
    public static GroundControl Target => Grounds.Where(g => g.gameObject != Player._CurGround).OrderBy(g => g.transform.position.y).Last();

    public static void Start(string scene)
    {
        Time.timeScale = 1;
        Application.quitting = false;
        Advertisement.result = ShowResult.Finished;
        IAds.noFill = false;
        Console.SetOut(output = new StringWriter());
        Host.Register();
        Engine.Load(scene);
    }

    public static string Run(params string[] commands)
    {
        int from = output.ToString().Length;
        foreach (var command in commands) Host.Run(command);
        return output.ToString().Substring(from);
    }

    /// <summary>
    /// From Splash into a game, with the player landed on the first platform.
    /// </summary>
    public static void NewGame()
    {
        Start("Splash");
        Run("wait 7", "tap", "wait 40");
    }

    /// <summary>
    /// Jumps and slams, from above the ground, dx beside its centre.
    /// </summary>
    public static string JumpOnto(GroundControl ground, float dx = 0)
    {
        var printed = Run("tap", "wait 5", "tap");
        Holder.position = ground.transform.position + new Vector3(dx, 0.6f, 0);
        return printed + Run("wait 30");
    }

    public static GameObject[] Active(string name)
    {
        return Engine.objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();
    }
}
