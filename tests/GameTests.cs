/*
 * Each test builds a fresh Scene in SetUp and drives it with the same text commands the example
 * reads. It then checks the returned status line, or events the scripts raise, or whether objects
 * were destroyed. Subscriptions and field changes are made between commands, so they apply only to
 * the commands run after them.
 */
using System.Collections.Generic;
using System.Reflection;
using NUnit.Framework;
using UnityEngine;

// The game, through the example's scene and commands, as the example joins the scripts.
public class GameTests
{
    private Scene scene;

    [SetUp]
    public void Build() => scene = new Scene();

    /// <summary>
    /// Returns the status of the last command only, or null when none is given.
    /// </summary>
    private string Run(params string[] commands)
    {
        string status = null;
        foreach (string command in commands)
        {
            status = scene.Run(command);
        }
        return status;
    }

    [Test]
    public void MatchEndsInScoreWithJoiningStopped()
    {
        // Two joins are enough to start gameplay.
        Assert.That(Run("join", "join"), Does.StartWith("state Gameplay | joining on"));
        for (int i = 0; i < 2; i++)
        {
            Assert.That(Run("pick 0", "rocket 0 yellow"), Does.StartWith("state Gameplay"));
        }
        // The third delivery reaches the win amount of 3. The state becomes Score, joining turns
        // off and no new part appears.
        Assert.That(Run("pick 0", "rocket 0 yellow"), Does.StartWith("state Score | joining off | score Yellow 3 Blue 0 | rockets Yellow 3/3 Blue 0/3 | part none"));
        // With joining off, a further join adds no one.
        Assert.That(Run("join"), Does.EndWith("players 0:0 1:0"));
    }

    [Test]
    public void MinimumOfPlayersStartsGameplayOnce()
    {
        int joined = 0, complete = 0;
        scene.Inputs.PlayerJoined += () => joined++;
        scene.Inputs.CompleteMinimunSelection += () => complete++;
        Assert.That(Run("join"), Does.StartWith("state PlayerSelection | joining on"));
        Assert.That((joined, complete), Is.EqualTo((1, 0)));
        // Three joins in total, yet the minimum selection event fires only once.
        Assert.That(Run("join", "join"), Does.StartWith("state Gameplay"));
        Assert.That((joined, complete), Is.EqualTo((3, 1)));
    }

    [Test]
    public void LeavingRaisesPlayerLeftsAndDestroysThePlayer()
    {
        Run("join", "join");
        int left = 0;
        scene.Inputs.PlayerLefts += () => left++;
        GameObject player = scene.Players[0].gameObject;
        // Only player 1 remains, and indices are not renumbered after a player leaves.
        Assert.That(Run("leave 0"), Does.EndWith("players 1:0"));
        Assert.That(left, Is.EqualTo(1));
        Assert.That(player == null);
    }

    [Test]
    public void MovementTurnsTheModelAndIsHandedOn()
    {
        Run("join");
        List<Vector2> moves = new List<Vector2>();
        scene.Players[0].GetComponent<PlayerInputController>().MovementInteraction += moves.Add;
        // With x 1 the turn is 50. With x -1 it is -50, and with x 0.7 it is 50 again. A zero
        // vector leaves the last turn as it was.
        Assert.That(Run("move 0 1 0"), Does.EndWith("players 0:50"));
        Assert.That(Run("move 0 -1 0.5"), Does.EndWith("players 0:-50"));
        Assert.That(moves, Is.EqualTo(new[] { new Vector2(1f, 0f), new Vector2(-1f, 0.5f) }));
        Assert.That(Run("move 0 0.7 0.7"), Does.EndWith("players 0:50"));
        Assert.That(Run("move 0 0 0"), Does.EndWith("players 0:50"));
    }

    [Test]
    public void EachButtonRaisesItsNumber()
    {
        Run("join");
        List<int> buttons = new List<int>();
        scene.Players[0].GetComponent<PlayerInputController>().ButtonPressed += buttons.Add;
        Run("button 0 1", "button 0 2", "button 0 3", "button 0 4");
        Assert.That(buttons, Is.EqualTo(new[] { 1, 2, 3, 4 }));
    }

    [Test]
    public void PickedPartRidesOneUnitAboveThePlayer()
    {
        Run("join", "join");
        Assert.That(Run("pick 1"), Does.Contain("at (0.00, 1.00, 0.00) held by 1"));
    }

    [Test]
    public void PartIntoRocketRepairsItAndIsDestroyed()
    {
        List<Teams> repairs = new List<Teams>();
        scene.Rockets[1].PartRepair += repairs.Add;
        Run("join", "join");
        Assert.That(Run("rocket 0 blue"), Does.Contain("score Yellow 0 Blue 0 | rockets Yellow 0/3 Blue 0/3"));
        Run("pick 0");
        // The carried part is child 1, after the Model.
        GameObject carried = scene.Players[0].transform.GetChild(1).gameObject;
        // The delivery scores for Blue, and the pool puts a new part on the field.
        Assert.That(Run("rocket 0 blue"), Does.Contain("score Yellow 0 Blue 1 | rockets Yellow 0/3 Blue 1/3").And.Contain("on field"));
        Assert.That(repairs, Is.EqualTo(new[] { Teams.Blue }));
        Assert.That(carried == null);
    }

    [Test]
    public void FullRocketShowsNothingMore()
    {
        // Raises the win amount to 5, so that four deliveries still leave the match in gameplay
        // while the rocket stays at 3/3.
        typeof(GameManager).GetField("amountForWin", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scene.Manager, 5);
        Run("join", "join");
        for (int i = 0; i < 3; i++)
        {
            Run("pick 0", "rocket 0 yellow");
        }
        Assert.That(Run("pick 0", "rocket 0 yellow"), Does.Contain("state Gameplay | joining on | score Yellow 4 Blue 0 | rockets Yellow 3/3"));
    }

    [Test]
    public void PoolPlacesARandomPrefabAtTheSpawnPoint()
    {
        Assert.That(Run("join", "join"), Does.Match(@"part (Engine|Wing|Fuel Tank)\(Clone\) at \(0\.00, 3\.00, 0\.00\) on field"));
        HashSet<string> names = new HashSet<string>();
        // With three prefabs and 60 draws, the chance of one prefab never appearing is below 3 ×
        // (2/3)^60, which is about 8e-11.
        for (int i = 0; i < 60; i++)
        {
            scene.Pool.SetPartInScene();
            // Field 4 of the status line is the part field.
            names.Add(scene.Status().Split(" | ")[4]);
        }
        Assert.That(names, Has.Count.EqualTo(3));
    }
}
