/*
 * Checks the scene that Program.LoadScene builds: HUD text at start, spawn counts and positions,
 * player and camera movement, and how enemies and bunnies react near the player. Each test gets a
 * fresh scene from the field initializer and one 0.02 s frame from the constructor, so Start has
 * run before the test body. Most checks pin objects with the Frame helper, run one frame and read
 * back where the first one ended.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    readonly PlayerMovement player = Program.LoadScene();

    public GameTests() => Engine.Frame(0.02f);

    static GameObject[] Tagged(string tag) => Engine.Objects.Where(o => o.CompareTag(tag)).ToArray();

    /// <summary>
    /// Objects passed together land on the same point, which is how the contact tests stack enemies
    /// or bunnies on the player.
    /// </summary>
    static Vector3 Frame(float x, float y, float z, params GameObject[] objects)
    {
        foreach (GameObject o in objects)
            o.transform.position = new Vector3(x, y, z);
        Engine.Frame(0.02f);
        return objects[0].transform.position;
    }

    [Fact]
    public void StartShowsFullHealthAndNoBunnies()
    {
        Assert.Equal("HP: 10", player.HP.text);
        Assert.Equal("Bunnies: 0", player.BunnyText.text);
        Assert.Equal("", player.winText.text + player.loseText.text);
    }

    [Theory]
    [InlineData("Enemy", 25)]
    [InlineData("Bunny", 4)]
    public void SpawnsAtWholeNumbersOutsideTheCentre(string tag, int amount)
    {
        Assert.Equal(amount, Tagged(tag).Length);
        // Each position must have whole x and z in [-40, 100) and lie outside the open square from
        // -10 to 10 around the origin.
        foreach (Vector3 p in Tagged(tag).Select(o => o.transform.position))
            Assert.True(p.x % 1 == 0 && p.z % 1 == 0 && p.x >= -40 && p.x < 100 && p.z >= -40 && p.z < 100
                && !(p.x > -10 && p.x < 10 && p.z > -10 && p.z < 10));
    }

    [Fact]
    public void ArrowKeysPushThePlayer()
    {
        Input.Axes["Horizontal"] = 1;
        Input.Axes["Vertical"] = -1;
        Engine.Frame(0.04f);
        Vector3 p = Frame(0, 0, 0, player.gameObject);
        Assert.True(p.x > 0.01f && p.z == -p.x); // two fixed steps
    }

    [Fact]
    public void CameraKeepsItsOffsetFromThePlayer()
    {
        Frame(5, 0, 7, player.gameObject);
        Assert.Equal(new Vector3(5, 10, -3), Tagged("MainCamera")[0].transform.position);
    }

    [Fact]
    public void EnemyWithinElevenUnitsChasesThePlayer()
    {
        // Precision 4 compares after rounding to four decimals; going from 10 to 9.9 is 0.1 in a
        // 0.02 s frame, or 5 units per second, while at 11.5 the enemy does not move.
        Assert.Equal(9.9f, Frame(0, 0, 10, Tagged("Enemy")[0]).z, 4);
        Assert.Equal(11.5f, Frame(0, 0, 11.5f, Tagged("Enemy")[0]).z);
    }

    [Fact]
    public void BunnyWithinElevenUnitsFleesAndKeepsInBounds()
    {
        GameObject bunny = Tagged("Bunny")[0];
        Assert.Equal(5.12f, Frame(0, 0, 5, bunny).z, 4);
        player.transform.position = new Vector3(90, 0, 90);
        Vector3 p = Frame(94.95f, -1, 90, bunny);
        Assert.True(p.x < 95 && p.y > -1 && p.z < 90);
        player.transform.position = new Vector3(-30, 0, -30);
        p = Frame(-30, 4, -34.95f, bunny);
        Assert.True(p.x > -30 && p.y < 4 && p.z > -35);
    }

    [Fact]
    public void EnemyTouchCostsOneHitPointPerContactAndTheLastOneLoses()
    {
        GameObject[] enemies = Tagged("Enemy")[..10];
        Frame(0.5f, 0, 0, enemies[0]);
        // A second frame with no reset must not cost another point, since Engine.Frame fires
        // OnTriggerEnter only for a body and collider pair that was not touching in the frame
        // before.
        Engine.Frame(0.02f);
        Assert.Equal("HP: 9", player.HP.text);

        Frame(0.5f, 0, 0, enemies);
        Assert.Equal("YOU LOST!", player.loseText.text);
        Assert.False(player.gameObject.activeSelf);
        Assert.Single(enemies, e => !e.activeSelf);
    }

    [Fact]
    public void CatchingEveryBunnyWins()
    {
        GameObject[] bunnies = Tagged("Bunny");
        Frame(0.5f, 0, 0, bunnies[0]);
        Assert.Equal("Bunnies: 1", player.BunnyText.text);
        Assert.False(bunnies[0].activeSelf);

        Frame(0.5f, 0, 0, bunnies[1..]);
        Assert.Equal("Bunnies: 4", player.BunnyText.text);
        Assert.Equal("YOU WON!", player.winText.text);
        Assert.False(player.gameObject.activeSelf);
    }
}
