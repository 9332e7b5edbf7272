/*
 * Checks the colour-bounce players, where touching a cube whose material matches the player's
 * bounces it and scores, and any other colour, a border or a timeout ends the game. Bouncer builds
 * a player for any of the player classes by setting same-named fields through Scenes.Set, and
 * BounceThenCrash runs the shared bounce-and-crash check. Materials are compared by reference
 * against the static colours array, and game over is read from the controller's restart button.
 * Contacts go through Host.Contact, and their effects are checked after a Host frame.
 */
using UnityEngine;
using Xunit;

public class BounceTests : SceneTest
{
    /// <summary>
    /// Colour checks use Assert.Same and ==, so tests must hand out these exact Material instances.
    /// </summary>
    private static readonly Material[] colours = { new Material("Red"), new Material("Blue"), new Material("Green") };

    /// <summary>
    /// The field names are set by name because the player classes are separate types; speedFalling
    /// 5 is the size of the ±5 velocities asserted below.
    /// </summary>
    private static T Bouncer<T>(MonoBehaviour controller) where T : MonoBehaviour
    {
        Scenes.Set(controller, "maxColorPosition", 2);
        GameObject player = Scenes.Make(typeof(T).Name, "Untagged", false, typeof(Rigidbody), typeof(MeshRenderer));
        T script = player.AddComponent<T>();
        Scenes.Set(script, "playerObject", player);
        Scenes.Set(script, "materialColors", colours);
        Scenes.Set(script, "startTimeBetweenChangeColor", 3f);
        Scenes.Set(script, "speedFalling", 5f);
        Scenes.Set(script, "yMin", -5f);
        Scenes.Set(script, "yMax", 5f);
        Scenes.Set(script, "scoreValue", 1);
        return Scenes.Wire(script);
    }

    private static GameObject Cube(Material colour)
    {
        GameObject cube = Scenes.Make("Cube", "BounceCube", false, typeof(Collider), typeof(MeshRenderer));
        cube.GetComponent<MeshRenderer>().material = colour;
        return cube;
    }

    private static Material Colour(Component player)
    {
        return player.GetComponent<MeshRenderer>().material;
    }

    /// <summary>
    /// Controllers of different classes share only the field name, so it is read by reflection; an
    /// active restart button counts as game over.
    /// </summary>
    private static bool Over(MonoBehaviour controller)
    {
        return ((GameObject)controller.GetType().GetField("restartButton").GetValue(controller)).activeSelf;
    }

    /// <summary>A cube of the player's colour bounces it up; one of another colour ends the game.</summary>
    private static void BounceThenCrash(MonoBehaviour player, MonoBehaviour controller)
    {
        // A cube of the player's current colour must set velocity.y to 5 and must not end the
        // game.
        Host.Contact(player.gameObject, Cube(Colour(player)));
        Host.Frame();
        Assert.Equal(5f, player.GetComponent<Rigidbody>().velocity.y);
        Assert.False(Over(controller));
        // Picks blue for a red player and red for any other, so the colour never matches the
        // player's.
        Host.Contact(player.gameObject, Cube(Colour(player) == colours[0] ? colours[1] : colours[0]));
        Host.Frame();
        Assert.True(player == null);
        Assert.True(Over(controller));
    }

    private static Level05GameController ColourLevel()
    {
        Level05GameController controller = Scenes.Wire(Scenes.Make("GameController", "GameController", false).AddComponent<Level05GameController>());
        controller.materialColors = colours;
        controller.maxColorPosition = 2;
        controller.bounceObject = Scenes.Make("BounceCube", "BounceCube", true, typeof(MeshRenderer), typeof(Collider));
        controller.startOfTheGameWait = 1f;
        controller.spawnWait = 1f;
        return controller;
    }

    [Fact]
    public void MatchingCubesBounceAndScoreUntilAWrongColour()
    {
        Level05GameController controller = ColourLevel();
        Level05PlayerController player = Bouncer<Level05PlayerController>(controller);
        player.startTimeBetweenChangeColor = 10f;
        // After 3.1 s with spawnWait 1, exactly three cubes are expected, coloured red, blue, red
        // in the order they are found.
        Host.Run(3.1f);
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("BounceCube");
        Assert.Equal(new[] { colours[0], colours[1], colours[0] }, System.Array.ConvertAll(cubes, c => Colour(c.transform)));
        // This match relies on the player being red or blue; a green player would be sent to the
        // blue cube.
        GameObject match = Colour(player) == colours[0] ? cubes[0] : cubes[1];
        Host.Contact(player.gameObject, match);
        Host.Frame();
        Assert.Equal("1", controller.scoreText.text);
        Assert.Equal(5f, player.GetComponent<Rigidbody>().velocity.y);
        Assert.True(player.bumpSource.isPlaying);
        BounceThenCrash(player, controller);
        // A score of 2 is expected to give a highscore of 2 and 20 xp.
        Assert.Equal(2, PlayerPrefs.GetInt("highscoreLevel05"));
        Assert.Equal(20, PlayerPrefs.GetInt("CurrentXpPlayer"));
        Assert.Equal("+ 20 xp", controller.addXpText.text);
    }

    [Fact]
    public void ColourTimerOrABorderEndsTheGame()
    {
        Level05GameController controller = ColourLevel();
        Level05PlayerController player = Bouncer<Level05PlayerController>(controller);
        // With the colour timer at 3, the count sound and the notice text 2 are expected just over
        // one second in.
        Host.Run(1.02f);
        Assert.True(player.changeColorCountSound.isPlaying);
        Assert.Equal("2", player.noticeTimeCubeText.text);
        // Keys in keysDown last one frame, and "s" should push the player down at -5.
        Input.keysDown.Add("s");
        Host.Frame();
        Assert.Equal(-5f, player.GetComponent<Rigidbody>().velocity.y);
        // 1.02 s plus a frame plus 2 s passes the 3 s colour timer, which ends the game without
        // any contact.
        Host.Run(2f);
        Assert.True(player == null && controller.restartButton.activeSelf);

        Host.Reset("Level05");
        controller = ColourLevel();
        player = Bouncer<Level05PlayerController>(controller);
        Host.Frame();
        // A Border contact alone should end the game in the next frame.
        Host.Contact(player.gameObject, Scenes.Make("Border", "Border", false, typeof(Collider)));
        Host.Frame();
        Assert.True(player == null && controller.restartButton.activeSelf);
    }

    [Fact]
    public void OtherColourBouncePlayersBounceAndCrash()
    {
        Level01GameController level01 = Scenes.Battle<Level01GameController, EnemyScript>(1, 1);
        PlayerController player01 = Bouncer<PlayerController>(level01);
        Host.Frame();
        // For this player, mouse button 0 drives it down.
        Input.mouseButtonsDown.Add(0);
        Host.Frame();
        Assert.Equal(-5f, player01.GetComponent<Rigidbody>().velocity.y);
        BounceThenCrash(player01, level01);

        Host.Reset("Wave01");
        Level02GameController level02 = ModeTests.Wave();
        Host.Frame();
        Level02PlayerController player02 = Bouncer<Level02PlayerController>(level02);
        Host.Frame();
        BounceThenCrash(player02, level02);

        Host.Reset("Fall01");
        Level03GameController level03 = ModeTests.Fall();
        Level03PlayerControlle left = Bouncer<Level03PlayerControlle>(level03);
        Level03PlayerControllerRight right = Bouncer<Level03PlayerControllerRight>(level03);
        left.rightRigidbody = right.GetComponent<Rigidbody>();
        Host.Frame();
        // With Screen.width at 1080, a touch at x 100 should move only the left player and one at
        // x 1000 only the right one.
        Input.touches.Add(new Touch { position = new Vector2(100f, 500f), phase = TouchPhase.Began });
        Host.Frame();
        Assert.Equal(-5f, left.GetComponent<Rigidbody>().velocity.y);
        Assert.Equal(0f, right.GetComponent<Rigidbody>().velocity.y);
        Input.touches.Add(new Touch { position = new Vector2(1000f, 500f), phase = TouchPhase.Began });
        Host.Frame();
        Assert.Equal(-5f, right.GetComponent<Rigidbody>().velocity.y);
        BounceThenCrash(right, level03);

        Host.Reset("Stand01");
        Level04GameController level04 = Scenes.Battle<Level04GameController, EnemyStand>(1, 1);
        Level04PlayerController player04 = Bouncer<Level04PlayerController>(level04);
        Host.Frame();
        // After one matching cube, the Level04 score text is expected to read 2.
        Host.Contact(player04.gameObject, Cube(Colour(player04)));
        Host.Frame();
        Assert.Equal("2", level04.scoreText.text);
        BounceThenCrash(player04, level04);

        Host.Reset("Stand02");
        level04 = Scenes.Battle<Level04GameController, EnemyStand>(1, 1);
        player04 = Bouncer<Level04PlayerController>(level04);
        Host.Frame();
        BattleTests.KillAll();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelScoreStandMode"));
        // Crashing after the level is already won must leave the stand score at 1.
        Host.Contact(player04.gameObject, Scenes.Make("Border", "Border", false, typeof(Collider)));
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelScoreStandMode"));
    }

    [Fact]
    public void BallBouncesOnTheGroundUntilNoneAreLeft()
    {
        Level01GameController controller = Scenes.Battle<Level01GameController, EnemyScript>(1, 1);
        GameObject ball = Scenes.Make("Ball", "Untagged", false, typeof(Rigidbody), typeof(MeshRenderer));
        FallingMovement falling = Scenes.Wire(ball.AddComponent<FallingMovement>());
        falling.materialColors = colours;
        falling.forceAddNumber = 500f;
        falling.xMinLevel01 = -2f;
        falling.xMaxLevel01 = 2f;
        falling.yMaxLevel01 = 10f;
        // The first frame should give the ball the first colour; each ground contact is then
        // expected to move it one colour along and set velocity.y to 10.
        Host.Frame();
        Assert.Same(colours[0], Colour(ball.transform));
        GameObject ground = Scenes.Make("Ground", "Ground", false, typeof(Collider));
        Host.Contact(ball, ground);
        Host.Frame();
        Assert.Same(colours[1], Colour(ball.transform));
        Assert.Equal(10f, ball.GetComponent<Rigidbody>().velocity.y);
        Assert.True(falling.bounceSound.isPlaying);
        // Moving the ball to x 5 is expected to be pulled back to xMaxLevel01, 2, after one frame.
        ball.transform.position = new Vector3(5f, 0f, 0f);
        Host.Frame();
        Assert.Equal(2f, ball.transform.position.x);
        Host.Contact(ball, ground);
        // The colour change is checked with no frame in between, so it must happen during the
        // contact itself.
        Assert.Same(colours[2], Colour(ball.transform));
        // A ground contact on the last colour should destroy the ball and end the game.
        Host.Contact(ball, ground);
        Host.Frame();
        Assert.True(ball == null && controller.gameOver);
    }

    /// <summary>
    /// The ball's first colour index is expected to depend on the scene: 2 in Level09 and 0 in
    /// Level02.
    /// </summary>
    [Theory]
    [InlineData("Level09", 2)]
    [InlineData("Level02", 0)]
    public void BounceCountDependsOnTheScene(string scene, int colour)
    {
        Host.Reset(scene);
        Scenes.Battle<Level01GameController, EnemyScript>(1, 1);
        GameObject ball = Scenes.Make("Ball", "Untagged", false, typeof(Rigidbody), typeof(MeshRenderer));
        Scenes.Wire(ball.AddComponent<FallingMovement>()).materialColors = colours;
        Host.Frame();
        Assert.Same(colours[colour], Colour(ball.transform));
    }
}
