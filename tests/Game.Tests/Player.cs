using System.Globalization;
using Host;
using UnityEngine;
using Xunit;

// What the test classes share: how a player gets past the start, presses and taps, and reads the screen.
static class Player
{
    // A new game with the tutorial skipped through its own button, as a player may (a saved game has it behind it).
    public static void StartSkippingTutorial(bool newGame = true)
    {
        Driver.StartGame(newGame);
        Driver.Run(1);
        if (newGame)
            Press("BTN_SkipTutorial");
    }

    // The same start, with experience and gold earned as the game earns them, to reach a state quickly.
    public static void StartPlaying(double exp = 0, double gold = 0)
    {
        StartSkippingTutorial();
        RootGame.Instance.IncreaseExp(exp);
        RootGame.Instance.IncreaseGold(gold);
        Driver.Run(Driver.Frame);
    }

    // The same start, swiped over to combat, where the top bar holds Weapons, Partners and Boosters.
    public static void StartInCombat(double gold = 0)
    {
        StartPlaying(gold: gold);
        SwipeToCombat();
    }

    public static void Press(params string[] buttons)
    {
        foreach (var button in buttons)
            Assert.True(Driver.Click(button), button);
    }

    public static void SwipeToCombat() => Driver.Swipe(new Vector2(600, 640), new Vector2(100, 640));

    // A tap on the enemy, and the time its death takes.
    public static void Kill()
    {
        Driver.Tap(new Vector2(360, 640));
        Driver.Run(1.2f);
    }

    public static bool Shown(string path) => Driver.Find(path).activeInHierarchy;

    public static double Number(string path) => double.Parse(Driver.Text(path), CultureInfo.InvariantCulture);

    public static string Format(double amount) => RootGame.Instance.ChangeResourceAmountFormat(amount);
}
