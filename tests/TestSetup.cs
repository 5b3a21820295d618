using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The world is static, so tests must run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a fresh world at the main menu, and ends by checking that nothing
/// logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        Game.Boot();
    }

    public void Dispose() => Assert.Empty(Host.Errors);

    /// <summary>Runs typed commands; each must act, as one that cannot prints why.</summary>
    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal("", Printed(command));
        }
    }

    protected static string Show() => Printed("show");

    private static string Printed(string command)
    {
        var output = new StringWriter();
        Game.Execute(command, output);
        return output.ToString();
    }

    protected static bool Shows(string line) => Show().Split(Environment.NewLine).Contains(line);

    /// <summary>The first active object of that name.</summary>
    protected static T Find<T>(string name) where T : Component =>
        Object.FindObjectsOfType<T>().First(c => c.gameObject.name.Replace("(Clone)", "") == name);

    /// <summary>Shown half stars of the HUD score.</summary>
    protected static int ScoreStars() => Regex.Matches(Show(), @"^HalfStar\d+ ", RegexOptions.Multiline).Count;

    /// <summary>The shown lines of the card with that title (cards are shuffled).</summary>
    protected static string CardView(string title) => Regex.Split(Show(), "(?=^CardBackground)", RegexOptions.Multiline)
        .First(card => card.Contains($": {title}{Environment.NewLine}"));

    /// <summary>The "#k" that names the parts of the card with that title.</summary>
    protected static int Card(string title) => int.Parse(Regex.Match(CardView(title), @"CardTitle#(\d)").Groups[1].Value);

    /// <summary>The four grid rows then the holder line, cells separated by one space.</summary>
    protected static string[] GridRows() => Printed("grid").Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries)
        .Select(row => Regex.Replace(row, " +", " ")).ToArray();

    protected static void StartLevel(int level) =>
        Play("click LevelSelectionButton", $"click Tab{level}Button", $"click Level{level}Button", "click StartButton");

    protected static void Choose(string title) => Play($"click SelectButton#{Card(title)}");

    /// <summary>Drags the item on the holder so its top-left cell lands on grid cell (x, y).</summary>
    protected static void DragFromHolder(int x, int y) => Play($"drag 1284 756 {744 + 108 * x} {756 - 108 * y}");
}
