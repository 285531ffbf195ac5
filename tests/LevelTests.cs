/*
 * Plays the levels through Run's text commands ("key", "hit", "move", "wait" in frames) and checks
 * physics, positions, colours and death state read from scene objects. LevelState and Clones are
 * shared lookups, and MoveAndFall's private ring fields are read by reflection. Each PlayLevel
 * call starts a fresh level, so one case can cover several levels in order.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// The GameOver component on LevelManager holds the player1dead and gameOver flags that several
    /// cases poll.
    /// </summary>
    static GameOver LevelState()
    {
        return Get<GameOver>("LevelManager");
    }

    /// <summary>
    /// Matches names exactly, so spawned copies are found by their full "(Clone)" name.
    /// </summary>
    static GameObject[] Clones(string name)
    {
        return Engine.Objects.Where(gameObject => gameObject.name == name).ToArray();
    }

    [Fact]
    public void EachPlayerMovesWithItsOwnBoundKeysAndJumpsOnlyFromTheGround()
    {
        // Rebinding before the level starts means the right arrow no longer moves player 1 while L
        // does.
        GameInputManager.SetKeyMap("Player1Right", KeyCode.L);
        PlayLevel(2, multiplayer: true);
        Rigidbody body = Get<Rigidbody>("Player");
        Rigidbody body2 = Get<Rigidbody>("Player2");

        // W is Player2Up by default, which pushes player 2 along +z; the right arrow moves neither
        // player.
        Run("key right", "key w");
        Assert.Equal(0, body.velocity.x);
        Assert.True(body2.velocity.z > 0);
        Run("key l");
        Assert.True(body.velocity.x > 0);
        Assert.Equal(0, body2.velocity.x);

        // Without a floor contact the jump key gives no vertical speed.
        Run("key space");
        Assert.Equal(0, body.velocity.y);
        Run("hit Player Floor", "key space");
        Assert.Equal(5.6f, body.velocity.y, 3);
        // C is player 2's default jump, and player 1's velocity staying 5.6 shows the two jumps
        // are separate.
        Run("hit Player2 Floor", "key c");
        Assert.Equal(5.6f, body2.velocity.y, 3);
        Assert.Equal(5.6f, body.velocity.y, 3);

        PlayLevel(1);
        // In level 1 touching a wall does not count as ground, so no jump happens.
        Run("hit Player Wall 1", "key space");
        Assert.Equal(0, Get<Rigidbody>("Player").velocity.y);
    }

    [Fact]
    public void SecondPlayerOnlyInMultiplayerAndTheLevelEndsWhenBothAreDead()
    {
        // Without the multiplayer flag no second player is created.
        PlayLevel(3);
        Assert.Null(Host.Find("Player2"));

        PlayLevel(3, multiplayer: true);
        Run("move Player2 6 0.5 0", "wait 1");
        Assert.Equal(2, Host.Find("Camera").transform.position.x);

        // One death alone does not end the level; only the second sets gameOver.
        Run("move Player 0 -20 0", "wait 50");
        Assert.False(LevelState().gameOver);
        Run("move Player2 0 -20 0", "wait 50");
        Assert.True(LevelState().gameOver);
        // Player 2 died last here and is the one named as winner.
        Assert.StartsWith("Player 2 wins", Text("Info"));
    }

    [Fact]
    public void WallsRiseAndSlideWhileTheFloorSlidesAndDropsItsTiles()
    {
        PlayLevel(1);
        Transform tile = Host.Find("Platte 12").transform;
        float tileZ = tile.position.z;
        float playerZ = Host.Find("Player").transform.position.z;

        Run("wait 250");

        GameObject[] walls = Engine.Objects.Where(wall => wall.name.StartsWith("Wall ") && wall.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(0, walls[0].transform.position.y);
        Assert.True(walls[0].transform.position.z < 15);
        Assert.True(walls[walls.Length - 1].transform.position.y < 0);
        // The floor moves 0.05 per frame towards -z, so 250 frames shift it by 12.5, and the
        // standing player is carried the same distance.
        Assert.Equal(tileZ - 250 * 0.05f, tile.position.z, 3);
        Assert.Equal(playerZ - 250 * 0.05f, Host.Find("Player").transform.position.z, 3);
        // After 250 frames the first tile has been given a Rigidbody to drop, while tile 24 has
        // not yet.
        Assert.NotNull(Host.Find("Platte 0").GetComponent<Rigidbody>());
        Assert.Null(Host.Find("Platte 24").GetComponent<Rigidbody>());

        // A row that runs past slot 500 before the ring wraps: its last wall rises too.
        MoveAndFall rows = Get<MoveAndFall>("Walls");
        // cloneNr is private; the loop stops once it passes 500 and is capped at 20000 frames so
        // it cannot run forever.
        FieldInfo cloneNr = typeof(MoveAndFall).GetField("cloneNr", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int frame = 0; frame < 20000 && (int)cloneNr.GetValue(rows) <= 500; frame++)
        {
            Run("wait 1");
        }
        GameObject[] slots = (GameObject[])typeof(MoveAndFall).GetField("cloneObjekt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rows);
        // cloneNr - 1 is the slot most recently filled.
        Assert.Equal(-49.5f, slots[(int)cloneNr.GetValue(rows) - 1].transform.position.y);
    }

    [Fact]
    public void LavaSpawnsMovesFasterOverTimeAndKills()
    {
        PlayLevel(2);
        // Exactly four of the lava prefab slots are filled.
        Assert.Equal(4, Host.Find("Lava").GetComponent<Spawn_Move>().feuerObjekt.Count(type => type != null));

        Run("wait 200");
        // Only lava whose tag parses to 8 or less is measured, the kind Step treats as moving
        // straight; the early and late samples are compared by speed.
        float early = Step(Clones("Object(Clone)").First(lava => int.Parse(lava.tag) <= 8));
        Run("wait 1000");
        float later = Step(Clones("Object(Clone)").Last(lava => int.Parse(lava.tag) <= 8));
        Assert.True(later > early);

        // The hit marks player 1 dead at once and starts the lava's sound, while the player object
        // is removed one frame later.
        Run("hit Object(Clone) Player");
        Assert.True(LevelState().player1dead);
        Assert.True(Get<AudioSource>("Object(Clone)").isPlaying);
        Run("wait 1");
        Assert.Null(Host.Find("Player"));
    }

    /// <summary>
    /// How far lava moving straight goes in one frame.
    /// </summary>
    static float Step(GameObject lava)
    {
        Vector3 before = lava.transform.position;
        Run("wait 1");
        Vector3 after = lava.transform.position;
        // The x and z distances are added, so a straight move along either axis gives its speed
        // per frame.
        return System.Math.Abs(after.x - before.x) + System.Math.Abs(after.z - before.z);
    }

    [Fact]
    public void FloorTilesGlowRedDropAndComeBack()
    {
        PlayLevel(3);
        Run("wait 100");
        // The tile with the lowest green channel is the one furthest into its red glow.
        Renderer tile = Enumerable.Range(0, 100).Select(i => Get<Renderer>("Platte " + i)).OrderBy(platte => platte.material.color.g).First();
        Assert.Equal(1, tile.material.color.r);
        Assert.True(tile.material.color.g < 1);

        Run("wait 150");
        // 150 frames later that tile has dropped below zero, and after 200 more it is back at
        // zero.
        Assert.True(tile.transform.position.y < 0);

        Run("wait 200");
        Assert.Equal(0, tile.transform.position.y);
    }

    [Fact]
    public void CubesFallOntoTowersWithColouredTopsAndTheRedPlaneUnderOneCrushes()
    {
        PlayLevel(4);
        Run("wait 30");
        GameObject cube = Host.Find("Cube");
        GameObject[] planes = Clones("Plane");
        // The blue plane sits above the cube and the red plane below it.
        Assert.Equal(new Color(0, 0, 1), planes[0].GetComponent<Renderer>().material.color);
        Assert.Equal(new Color(1, 0, 0), planes[1].GetComponent<Renderer>().material.color);
        Assert.True(planes[0].transform.position.y > cube.transform.position.y);
        Assert.True(planes[1].transform.position.y < cube.transform.position.y);

        Run("wait 300");
        Assert.InRange(cube.transform.position.y, 0.4f, 0.5f);
        Run("wait 1500");
        // cubeTürme holds the tower heights; after 1500 frames at least one reaches 1.5.
        Assert.True(Host.Find("Floor").GetComponent<CubeFalling>().cubeTürme.Max() >= 1.5f);

        // Touching the red plane removes the collider within 4 frames, but death is only flagged
        // on the next frame.
        Run("hit Player Plane", "wait 4");
        Assert.False(LevelState().player1dead);
        Assert.Null(Get<Collider>("Player"));
        Run("wait 1");
        Assert.True(LevelState().player1dead);
        Assert.Null(Host.Find("Player"));

        // The first slot's tower lags behind all others: a cube falling into it still lands.
        PlayLevel(4);
        CubeFalling towers = Get<CubeFalling>("Floor");
        // Raising slots 1–79 and the highest-tower mark to 3 leaves slot 0 far behind, and setting
        // status[0] starts a cube for it.
        for (int slot = 1; slot < 80; slot++)
        {
            towers.cubeTürme[slot] = 3;
            towers.actualTürme[slot] = 3;
        }
        towers.höchsterTurm = 3;
        towers.status[0] = 1;
        Run("wait 1");
        GameObject falling = towers.zufälligerWürfel[0];
        Run("wait 300");
        // Unity's overloaded == makes a destroyed object compare equal to null, so this also
        // proves the cube was not destroyed.
        Assert.True(falling != null);
        Assert.InRange(falling.transform.position.y, 0.4f, 0.5f);
    }

    [Fact]
    public void SnakesPaintBodiesBlackAndHeadsRedAndTheirBodiesSwallowPlayers()
    {
        PlayLevel(5);
        // Tile 54 is a snake body, 66 a head and 149 carries the portal material.
        Assert.Equal(new Color(0, 0, 0), Get<Renderer>("Platte 54").material.color);
        Assert.Equal(new Color(1, 0, 0), Get<Renderer>("Platte 66").material.color);
        Assert.Equal("portalMaterial", Get<Renderer>("Platte 149").material.name);

        // Touching a tile that is not a body leaves the player's collider in place.
        Run("hit Player Platte 55");
        Assert.NotNull(Get<Collider>("Player"));
        // A body swallows the player: the collider is gone after 39 frames and death follows on
        // the 40th.
        Run("hit Player Platte 54", "wait 39");
        Assert.Null(Get<Collider>("Player"));
        Assert.False(LevelState().player1dead);
        Run("wait 1");
        Assert.True(LevelState().player1dead);
        Assert.Null(Host.Find("Player"));

        Run("wait 450");
        // After 450 more frames at least two tiles are still painted red.
        Assert.True(Enumerable.Range(0, 150).Count(i => Get<Renderer>("Platte " + i).material.color == new Color(1, 0, 0)) >= 2);
    }

    [Fact]
    public void PlayersBelowTheLevelsDepthDieOnceWithTheCameraFollowing()
    {
        PlayLevel(1);
        Run("move Player 0 -5 0", "wait 1");
        Assert.False(LevelState().player1dead);
        // At y -5 the player lives, and the camera sits at y 5.
        Assert.Equal(5, Host.Find("Camera").transform.position.y);
        Run("move Player 0 -10 0", "wait 1");
        Assert.True(LevelState().player1dead);
        AudioSource sound = Get<AudioSource>("Camera");
        Assert.True(sound.isPlaying);
        // Stopping the sound and waiting 10 frames shows the death sound is started once, not
        // every frame.
        sound.Stop();
        Run("wait 10");
        Assert.False(sound.isPlaying);

        foreach (int level in new[] { 3, 4 })
        {
            PlayLevel(level);
            // Levels 3 and 4 share a depth of 10: -9.9 is survived and -10 kills.
            Run("move Player 0 -9.9 0", "wait 1");
            Assert.False(LevelState().player1dead);
            Run("move Player 0 -10 0", "wait 1");
            Assert.True(LevelState().player1dead);
            Assert.True(Get<AudioSource>("Camera").isPlaying);
        }
    }
}
