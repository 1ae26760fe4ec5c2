/*
 * Base of every test class: xUnit builds a fresh instance per test, so each test captures printed
 * output, reseeds Random and boots the game anew.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes afresh and drives them with the commands a player types.</summary>
public abstract class Play
{
    protected readonly StringBuilder printed = new StringBuilder();

    protected Play()
    {
        Engine.Output = s => printed.AppendLine(s);
        // A fixed seed keeps random results the same from run to run.
        UnityEngine.Random.InitState(7);
        Game.Boot();
    }

    protected void Do(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    protected void Enter(string className = "Warrior", string race = "Human")
        => Do("press " + className, "press " + race, "type name Alice", "press start", "wait 0.3");

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static playerStat Stat => Find<playerStat>();
    /// <summary>
    /// Only enabled text components count, so null means the text is hidden or absent.
    /// </summary>
    protected static string Text(string name) => GameObject.FindObjectsOfType<TMPro.TMP_Text>().FirstOrDefault(t => t.name == name && t.enabled)?.text;
}
