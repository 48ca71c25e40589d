/*
 * Each test builds level 1 afresh in its constructor, after writing the saved values that the
 * scripts read, because PlayerPrefs lives as long as the process and would otherwise carry one
 * test's run into the next. The tests then drive the game through Level's typed commands, through
 * Level.Wait and Engine.Step, or by calling the scripts' methods directly, and check panels, label
 * texts, saved values and the engine's clock. Engine, Time, Input, Screen and PlayerPrefs are all
 * static and shared, which is why test parallelization is turned off for the assembly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the project, through the level that the start builds and its commands.
public class JobTests
{
    /// <summary>
    /// Read through Level on each use, since a restart builds a new player and the old one is left
    /// behind.
    /// </summary>
    SwipeMovement player { get { return Level.Player; } }
    CollectCrystals collect { get { return player.GetComponent<CollectCrystals>(); } }

    /// <summary>
    /// Three charges of each power-up are saved before Level.Begin, and each script's Start reads
    /// them in the first frame that is stepped.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.SetInt("FirstTimePlaying", 1);
        PlayerPrefs.SetFloat("HighScore", 0);
        PlayerPrefs.SetInt("CrystalAmount", 0);
        foreach (string key in new[] { "DynamiteTapAmount", "FreezeTimeAmount", "InvisableAmount", "ShieldAmount" }) PlayerPrefs.SetInt(key, 3);
        Level.Begin();
    }

    // Plays past the head-start offer, so that the player can move.
    void Play()
    {
        Level.Do("play");
        Level.Wait(7);
    }

    // An object of the tag that the player touches in the next frame.
    GameObject Touch(string tag)
    {
        // A one-unit box at the player's position overlaps the player's box, so the step below
        // sends OnTriggerEnter to both; the box is returned so that a test can check whether the
        // game destroyed it.
        GameObject thing = Level.Solid(new GameObject(tag), tag, player.transform.position, Vector3.one);
        Engine.Step(Level.Frame);
        return thing;
    }

    [Fact]
    public void APlayedRunEndsInGameOverAndRestartKeepsTheBest()
    {
        PlayerPrefs.SetInt("FirstTimePlaying", 0);
        // With FirstTimePlaying at 0 the tutorial shows, so tutorialoff must come before the run
        // can go on; 90 seconds in the left lane is long enough for an obstacle to end the run.
        foreach (string command in new[] { "play", "tutorialoff", "left", "wait 90" }) Level.Do(command);
        Assert.True(player.GameOver);
        // The saved best is 0 from the constructor, so the first finished run becomes the best.
        Assert.Equal(player.CurrentScore.text, player.HighScoreText.text);
        SwipeMovement last = player;
        Level.Do("restart");
        Assert.NotSame(last, player);
        Assert.True(player.BeginScene.activeSelf);
        // The new player's best is the old player's final score.
        Assert.Equal(last.Score, player.HighScore);
    }

    [Fact]
    public void TheFirstRunShowsTheTutorialLaterRunsOfferAHeadStart()
    {
        PlayerPrefs.SetInt("FirstTimePlaying", 0);
        GameObject begin = player.BeginScene;
        Level.Do("play");
        Assert.False(begin);
        Assert.True(player.InGameObject.activeSelf);
        Assert.True(player.TutorialObject.activeSelf);
        // The tutorial stops the game clock entirely; tutorialoff sets it back to about 1, checked
        // to two decimals.
        Assert.Equal(0, Time.timeScale);
        Level.Do("tutorialoff");
        Assert.Equal(1, Time.timeScale, 2);
        Assert.False(player.TutorialObject.activeSelf);

        Level.Do("restart");
        Level.Do("play");
        Assert.False(player.TutorialObject.activeSelf);
        Assert.True(player.HeadStartObject.activeSelf);
        // After the restart the head-start offer shows in place of the tutorial, and the player
        // cannot move until it closes by itself within 7 seconds.
        Assert.False(player.AbleToMove);
        Level.Wait(7);
        Assert.False(player.HeadStartObject.activeSelf);
        Assert.True(player.AbleToMove);
    }

    [Fact]
    public void PlayStartsTheCaveObstaclesAndCrystalsAndTheScoreGrowsAsTheRunSpeedsUp()
    {
        Level.Do("play");
        Level.Wait(9);
        WorldSpawn world = player.MapObject.GetComponent<WorldSpawn>();
        // Nine seconds at speed 10 move each holder at least 90 back; the scale above 1.05 checked
        // below shows that the run has sped up.
        Assert.True(player.CrystalObject.transform.position.z < -90 && player.ObstacleObject.transform.position.z < -90);
        // The cave spawns once a second from the start, so at least 9 segments; obstacles start at
        // 3 seconds and come every 2, so at least 3.
        Assert.True(world.MyArray.Count >= 9 && player.ObstacleObject.GetComponent<MapGeneration>().MyArray.Count >= 3);
        // The score text is the cave holder's distance travelled, with one decimal and "m", such
        // as "93.4m".
        Assert.Equal((-world.transform.position.z).ToString("f1") + "m", player.InGameScoreShow.text);
        Assert.Equal("3", player.ShieldText.text);
        Assert.True(Time.timeScale > 1.05f);
    }

    [Fact]
    public void SwipesMoveOneSlotEasedAndStayInsideTheGrid()
    {
        Play();
        // From the middle slot (0, 1), two lefts stop at x -1 and two ups reach y 3, so the grid
        // is x -1 to 1 and y 1 to 3.
        foreach (string command in new[] { "left", "left", "up", "up" }) Level.Do(command);
        Assert.Equal(-1, player.x);
        Assert.Equal(3, player.y);
        Level.Wait(1);
        // The move is eased, so the y position reaches the slot's height of 3 only after some
        // time; one second is enough.
        Assert.Equal(3, player.transform.position.y, 2);
        // Three rights from -1 stop at 1 and three downs from 3 stop at 1: extra swipes are
        // ignored at the edges.
        foreach (string command in new[] { "right", "right", "right", "down", "down", "down" }) Level.Do(command);
        Assert.Equal(1, player.x);
        Assert.Equal(1, player.y);
    }

    [Fact]
    public void ShortSwipesAndSwipesWhileMovementIsOffDoNothingAndASwipeIsHandedOutOnce()
    {
        Level.Do("play");
        // During the head-start offer a swipe is neither acted on nor kept for later, so the
        // direction reads Null.
        Level.Do("left");
        Assert.Equal(0, player.x);
        Assert.Equal(SwipeDirection.Null, player.getSwipeDirection());
        Level.Wait(7);
        // A width/16 swipe (67 pixels at 1080) is too short, where the commands' width/5 (216
        // pixels) counts.
        Level.Swipe(-Screen.width / 16, 0);
        Assert.Equal(0, player.x);
        // Down in the bottom row cannot lower y, but is still reported as a Duck, and only to the
        // first read.
        Level.Do("down");
        Assert.Equal(1, player.y);
        Assert.Equal(SwipeDirection.Duck, player.getSwipeDirection());
        Assert.Equal(SwipeDirection.Null, player.getSwipeDirection());
    }

    [Fact]
    public void TheCaveSpawnsAt77_5AndScrollsUntilStop()
    {
        WorldSpawn world = player.MapObject.GetComponent<WorldSpawn>();
        world.Speed = 10;
        world.StartMoving();
        Level.Wait(1);
        GameObject cave = (GameObject)world.MyArray[0];
        // The first segment spawns at z 77.5 and, riding on the holder, has moved back 10 after
        // one second at speed 10; the comparison is rounded to whole units.
        Assert.Equal(77.5f - 10, cave.transform.position.z, 0);
        Assert.Equal(-10, world.transform.position.z, 0);
        world.Stop();
        Level.Wait(1);
        world.Generate();
        // After Stop the holder stays at -10, yet Generate still adds a segment when it is called
        // directly.
        Assert.Equal(-10, world.transform.position.z, 0);
        Assert.Equal(2, world.MyArray.Count);
    }

    [Fact]
    public void ObstaclesSpawnAt75AndEachPlacementPicksOnlyItsPositions()
    {
        MapGeneration obstacles = player.ObstacleObject.GetComponent<MapGeneration>();
        obstacles.Generate();
        Assert.Equal(75, ((GameObject)obstacles.MyArray[0]).transform.position.z);
        obstacles.Stop();
        // Once stopped, Generate adds nothing, so only the first obstacle is in the list.
        obstacles.Generate();
        Assert.Single(obstacles.MyArray);

        // Sorted x positions expected from each obstacle prefab, in the order Level.Build puts
        // them in MyObstacles.
        float[][] positions = { new float[] { -1, 0, 1 }, new float[] { -1, 0, 1 }, new float[] { -0.5f, 0.5f }, new float[] { -1.5121f, 1.5121f }, new float[] { -0.75f, 0, 0.75f } };
        for (int i = 0; i < positions.Length; i++)
            Assert.Equal(positions[i], Placements(obstacles.MyObstacles[i]));
        Assert.Equal(new float[] { -1.75f, 2.7f }, Placements(player.CrystalObject.GetComponent<CrystalSpawn>().MyCrystalObject));
    }

    /// <summary>
    /// Places 40 copies at x 0 and steps one frame after each, so that the copy's placement script
    /// runs in Start and moves it; the SortedSet keeps each x once, in ascending order, and each
    /// copy is removed at the end of the next frame.
    /// </summary>
    float[] Placements(GameObject prefab)
    {
        SortedSet<float> seen = new SortedSet<float>();
        for (int i = 0; i < 40; i++)
        {
            GameObject copy = (GameObject)Object.Instantiate(prefab, new Vector3(0, 2, 50), Quaternion.identity);
            Engine.Step(Level.Frame);
            seen.Add(copy.transform.position.x);
            Object.Destroy(copy);
        }
        return new List<float>(seen).ToArray();
    }

    [Fact]
    public void CrystalsSpawnOnThirtyPercentOfCallsAndTouchedOnesAreCountedAndSaved()
    {
        CrystalSpawn crystals = player.CrystalObject.GetComponent<CrystalSpawn>();
        // Two thousand calls giving 500 to 700 crystals means about one in three calls spawns one.
        for (int i = 0; i < 2000; i++) crystals.Generate();
        Assert.InRange(crystals.MyArray.Count, 500, 700);

        Engine.Step(Level.Frame);
        GameObject crystal = Touch("Crystal");
        Engine.Step(Level.Frame);
        // The touched crystal is counted and saved at once and removed at the end of that frame.
        Assert.Equal(1, PlayerPrefs.GetInt("CrystalAmount", 0));
        Assert.False(crystal);
    }

    [Fact]
    public void AnObstacleEndsTheRunAndOnlyABeatenBestIsSaved()
    {
        // A best of 1000 is out of reach, so the run below ends without a new best.
        PlayerPrefs.SetFloat("HighScore", 1000);
        Level.Begin();
        Play();
        Touch("Obstacle");
        Assert.True(player.GameOverObject.activeSelf);
        Assert.Equal(player.Score.ToString("f1") + "m", player.CurrentScore.text);
        // The best is shown in the same form as the score, with one decimal and "m".
        Assert.Equal("1000.0m", player.HighScoreText.text);
        Assert.False(player.NewBestDistance.activeSelf);
        Assert.Equal(1000, PlayerPrefs.GetFloat("HighScore", 0));
        Assert.True(player.ObstacleObject.GetComponent<MapGeneration>().StopBool && player.CrystalObject.GetComponent<CrystalSpawn>().StopBool);
        float score = player.Score;
        Level.Wait(1);
        // After the run has ended the score no longer grows, and the camera's music is turned
        // down.
        Assert.Equal(score, player.Score);
        Assert.True(Camera.main.audio.volume < 1);

        // A best of 10 is beaten by the run, so the NewBest panel shows and the score is saved as
        // the new best.
        PlayerPrefs.SetFloat("HighScore", 10);
        Level.Do("restart");
        Play();
        Touch("Obstacle");
        Assert.True(player.NewBestDistance.activeSelf);
        Assert.Equal(player.Score, PlayerPrefs.GetFloat("HighScore", 0));
    }

    [Fact]
    public void AShieldTakesOneHitOncePerLevelLoadAndRunsOut()
    {
        Play();
        Level.Do("shield");
        // The second shield is refused while the first is up, so only one of the three charges is
        // spent.
        Level.Do("shield");
        Assert.Equal(2, PlayerPrefs.GetInt("ShieldAmount", 0));
        Assert.True(player.ShieldTexture.activeSelf);
        Touch("Obstacle");
        Assert.False(player.GameOver);
        Assert.False(player.ShieldTexture.activeSelf);
        // The first hit only takes the shield down; the second ends the run.
        Touch("Obstacle");
        Assert.True(player.GameOver);

        Level.Do("restart");
        Play();
        Level.Do("shield");
        // Two saved charges are left after the first run, and this use leaves 1.
        Assert.Equal(1, player.ShieldAmount);
        // The shield runs out after PowerUpTime, 5 seconds.
        Level.Wait(5);
        Assert.False(player.ShieldActive || player.ShieldTexture.activeSelf);
    }

    [Fact]
    public void PowerUpsSpendASavedChargeWorkForAWhileAndAreRefusedWhileAnotherRunsOrWithNoneLeft()
    {
        Play();
        Level.Do("invisable");
        Assert.False(player.GetComponent<Collider>().enabled);
        // Dynamite and freeze are refused while invisibility runs, so both still hold 3 and the
        // sum stays 6.
        Level.Do("dynamite");
        Level.Do("freeze");
        Assert.Equal(6, player.DynamiteTapAmount + player.FreezeTimeAmount);
        Level.Wait(5);
        Assert.True(player.GetComponent<Collider>().enabled);
        Assert.Equal(2, PlayerPrefs.GetInt("InvisableAmount", 0));

        Level.Do("dynamite");
        Assert.Equal(2, PlayerPrefs.GetInt("DynamiteTapAmount", 0));
        // A cube placed on the active dynamite box overlaps it and is removed within 0.1 seconds.
        GameObject cube = (GameObject)Object.Instantiate(player.ObstacleObject.GetComponent<MapGeneration>().MyObstacles[1],
            collect.DynamiteObject.transform.position, Quaternion.identity);
        Level.Wait(0.1f);
        Assert.False(cube);
        Level.Wait(5);
        Assert.False(collect.DynamiteObject.activeSelf);

        float timeScale = Time.timeScale;
        Level.Do("freeze");
        // Freeze halves the clock's scale and puts the old scale back after PowerUpTime; the range
        // allows for the run speeding up meanwhile.
        Assert.Equal(timeScale / 2, Time.timeScale, 2);
        Level.Wait(10);
        Assert.InRange(Time.timeScale, timeScale, timeScale + 0.05f);
        Assert.False(collect.PowerUpActive);

        // With no freeze charge left, the command does nothing and no power-up runs.
        PlayerPrefs.SetInt("FreezeTimeAmount", 0);
        Level.Do("restart");
        Play();
        Level.Do("freeze");
        Assert.False(collect.PowerUpActive);
    }

    [Fact]
    public void AHeadStartIsPaidWithFifteenCrystalsOrAnAd()
    {
        PlayerPrefs.SetInt("CrystalAmount", 14);
        Level.Begin();
        Level.Do("play");
        // Fourteen crystals are one short of the price, so nothing is spent and the offer stays
        // open.
        Level.Do("headstart 1");
        Assert.Equal(14, collect.CrystalAmount);
        Assert.True(player.HeadStartObject.activeSelf);

        collect.CrystalAmount = 15;
        float timeScale = Time.timeScale;
        Level.Do("headstart 1");
        // Fifteen crystals are spent down to 0, the clock runs at HeadStartSpeed 3 times its old
        // scale, and the player's collider is off.
        Assert.Equal(0, PlayerPrefs.GetInt("CrystalAmount", -1));
        Assert.False(player.HeadStartObject.activeSelf);
        Assert.Equal(timeScale * 3, Time.timeScale, 1);
        Assert.False(player.GetComponent<Collider>().enabled);
        // A second head start while one runs does not multiply the scale again.
        Level.Do("headstart 2");
        Assert.Equal(timeScale * 3, Time.timeScale, 1);
        Level.Wait(5);
        Assert.True(player.GetComponent<Collider>().enabled);

        Level.Do("restart");
        Level.Do("play");
        // The ad stub reports the ad watched at once, so the offer closes, AdShowing is false
        // again, and the head start runs.
        Level.Do("headstart 2");
        Assert.False(player.HeadStartObject.activeSelf || player.AdShowing);
        Assert.True(Time.timeScale > 2);
    }

    [Fact]
    public void DestroyObstacleAndDelayedDestroyRemoveTheirObjects()
    {
        MapGeneration obstacles = player.ObstacleObject.GetComponent<MapGeneration>();
        GameObject first = (GameObject)Object.Instantiate(obstacles.MyObstacles[0], new Vector3(0, 2, 50), Quaternion.identity);
        GameObject second = (GameObject)Object.Instantiate(obstacles.MyObstacles[0], new Vector3(0, 2, 50), Quaternion.identity);
        Level.Wait(0.1f);
        Assert.True(first && second);
        // At z -3 the clone overlaps the "Behind the player" box and is removed, while the second
        // clone at z 50 is left alone.
        first.transform.position = new Vector3(0, 2, -3);
        Level.Wait(0.1f);
        Assert.False(first);
        Assert.True(second);

        GameObject cave = (GameObject)Object.Instantiate(player.MapObject.GetComponent<WorldSpawn>().MyCaveObject, Vector3.zero, Quaternion.identity);
        // The cave's DelayedDestroy time is 12 seconds: still there at 11.9, gone by 12.1.
        Level.Wait(11.9f);
        Assert.True(cave);
        Level.Wait(0.2f);
        Assert.False(cave);
    }
}
