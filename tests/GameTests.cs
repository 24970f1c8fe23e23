/*
 * Drives the level through text commands and engine frames, then checks the status line returned
 * by the last command and the lines the engine printed. xUnit builds a new GameTests for each
 * test, so the constructor runs before every test. Play feeds commands in order, Launch turns a
 * drag in pixels into such commands, and Printed checks Engine.Printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

// Each test builds the example's level and plays it through the stand-in's input and frames.
public class GameTests
{
    /// <summary>
    /// Stepping one frame here runs Awake, OnEnable and Start before any test command.
    /// </summary>
    public GameTests()
    {
        Level.Build();
        Engine.Step();
    }

    /// <summary>
    /// Every command runs, but only the last command's status is returned. With no commands the
    /// result is null.
    /// </summary>
    static string Play(params string[] commands)
    {
        string status = null;
        foreach (var command in commands) status = Level.Command(command);
        return status;
    }

    /// <summary>
    /// Order and repeats are ignored, and an empty list gives true.
    /// </summary>
    static bool Printed(params string[] lines) => lines.All(Engine.Printed.Contains);

    // Clicks the ball where it is, drags it by (dx, dy) pixels and releases it.
    static string Launch(float dx, float dy)
    {
        // The screen centre (960, 540) is the world origin, at 100 pixels per unit. A ball at
        // (1.22, 0) is clicked at pixel (1082, 540).
        float x = 960 + Level.ball.transform.position.x * 100, y = 540 + Level.ball.transform.position.y * 100;
        // Invariant keeps a '.' decimal point whatever the current culture.
        return Play(Invariant($"mouse {x} {y}"), "down", Invariant($"mouse {x + dx} {y + dy}"), "up");
    }

    [Fact]
    public void StartGivesTheBlackLookIdle()
    {
        Assert.Contains("power=Black", Level.Status());
        // Assert.Equal needs exactly these two lines, in this order, from the constructor's frame.
        Assert.Equal(new[] { "[show] Black", "[anim] Black Idle" }, Engine.Printed);
    }

    [Fact]
    public void ClickOnTheBallAimsAwayFromTheMouseWithinTheThresholds()
    {
        // A click far from the ball at the centre grabs nothing.
        Play("mouse 100 100", "down", "up");
        Assert.False(Printed("[cursor] Grab"));
        // A drag of (-100, -100) pixels aims at (1, 1), opposite the drag. The colour equals
        // Color.Lerp(green, red, 0.2).
        Assert.Contains("aim=(0.00, 0.00)->(1.00, 1.00) RGBA(0.20, 0.80, 0.00, 1.00)", Play("mouse 960 540", "down", "mouse 860 440"));
        Assert.True(Printed("[cursor] Grab", "[sound] Throw", "[anim] Black Charging"));
        // A 10-pixel drag gives pure green.
        Assert.Contains("->(0.00, -0.71) RGBA(0.00, 1.00, 0.00, 1.00)", Play("mouse 960 550"));
        // Dragging to the corner gives pure red. The aim ratio 3.70/2.08 ≈ 1.78 matches 960/540.
        Assert.Contains("->(3.70, 2.08) RGBA(1.00, 0.00, 0.00, 1.00)", Play("mouse 0 0"));
    }

    [Fact]
    public void ReleaseLaunchesByTheDragsStrengthUnlessTooShort()
    {
        // A drag of 10 pixels leaves the ball still.
        Assert.Contains("v=(0.00, 0.00) power=Black aim=off", Launch(10, 10));
        Assert.True(Printed("[cursor] Normal") && !Printed("[sound] Flying"));
        // Force 3.6 along (1, 1): a fifth of the way from 2 to 10.
        Assert.Contains("v=(2.55, 2.35)", Launch(-100, -100));
        Assert.True(Printed("[sound] Flying", "[anim] Black Flying"));
    }

    [Fact]
    public void FlyingBallLandsWhenItStopsThenIdles()
    {
        Launch(-100, -100);
        Engine.Printed.Clear();
        Assert.Contains("ball=(1.22, 0.00) v=(0.00, 0.00)", Play("wait 2"));
        // Landing's animation line appears twice, around its sound.
        Assert.Equal(new[] { "[anim] Black Landing", "[sound] Landing", "[anim] Black Landing", "[anim] Black Idle" }, Engine.Printed);
    }

    [Fact]
    public void PauseKeyShowsTheTvAndFreezesTimeUntilPressedAgain()
    {
        // The 0.02 is the constructor's single frame. With timeScale 0, Engine.Step adds no time
        // and skips FixedUpdate and physics.
        Assert.StartsWith("t=0.02", Play("key escape", "wait 1"));
        Assert.True(Printed("[show] TV") && Time.timeScale == 0);
        Play("key escape");
        Assert.True(Printed("[hide] TV") && Time.timeScale == 1);
    }

    [Fact]
    public void ChannelKeysAndTvButtonsMixTheLookOnlyWhileTheTvIsOn()
    {
        Assert.Contains("power=Black aim=off mixer=---", Play("key a"));
        Play("key escape");
        // The looks add up as RGB light, with a toggling red, s green and d blue. For example, red
        // plus green gives Yellow, and removing red from White gives Cyan.
        foreach (var (key, look) in new[] { ("a", "Red"), ("s", "Yellow"), ("d", "White"), ("a", "Cyan"), ("d", "Green"), ("s", "Black"), ("d", "Blue"), ("a", "Magenta") })
            Assert.Contains("power=" + look, Play("key " + key));
        Assert.True(Printed("[sound] Red", "[show] RedLight", "[hide] RedLight", "[show] Magenta"));
        // Clicking at pixel (960, 890) leaves all three channels on.
        Assert.Contains("power=White aim=off mixer=RGB", Play("mouse 960 890", "down"));
    }

    [Fact]
    public void OnlyARedBallBreaksTheRedWall()
    {
        // The reference is taken before the launches so it can be compared with null once the wall
        // is destroyed.
        var wall = GameObject.FindAnyObjectByType<RedWall>();
        Launch(-400, -100);
        Assert.Contains("ball=(3.21, 0.00)", Play("wait 2"));
        // Red is switched on with the TV shown, and the second escape hides the TV again.
        Play("key escape", "key a", "key escape");
        Assert.Contains("v=(0.00, -1.00)", Launch(-400, -100));
        Assert.True(Printed("[destroy] RedWall") && wall == null);
    }

    [Fact]
    public void OnlyACyanBallMovesTheCyanBlock()
    {
        Launch(300, -200);
        Assert.Contains("cyan=(-4.00, 2.00) Static", Play("wait 2"));
        Play("key escape", "key s", "key d", "key escape");
        Launch(439, -400);
        // With green and blue on, the look is Cyan and the block becomes Dynamic, dropping from y
        // 2 to y 1.
        Assert.Contains("cyan=(-4.00, 1.00) Dynamic", Play("wait 2"));
    }

    [Fact]
    public void MagentaGlidesAndDoesNotLand()
    {
        // Red plus blue gives Magenta.
        Play("key escape", "key a", "key d", "key escape");
        Launch(0, -300);
        Assert.Contains("v=(0.00, -1.10)", Play("wait 2.5"));
        Play("wait 5");
        Assert.False(Printed("[sound] Landing"));
    }

    [Fact]
    public void EndPointEndsTheLevelOnce()
    {
        Launch(-220, -380);
        Play("wait 2");
        Assert.True(Printed("[show] EndScreen") && Time.timeScale == 0);
        // After the end screen, two escapes restore time. A second arrival leaves timeScale at 1,
        // so the level does not end again.
        Play("key escape", "key escape", "wait 1");
        Launch(0, -300);
        Play("wait 2");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void IdleBallSleepsUntilDragged()
    {
        Play("wait 2.9", "mouse 960 540", "down");
        Assert.False(Printed("[anim] Black AFK"));
        Engine.Printed.Clear();
        // While the ball is held down, four seconds print nothing.
        Play("wait 4");
        Assert.Empty(Engine.Printed);
        Play("up", "wait 3");
        Assert.True(Printed("[anim] Black AFK", "[show] Sleep"));
        Play("mouse 960 540", "down");
        Assert.True(Printed("[hide] Sleep"));
    }

    [Fact]
    public void TilemapFollowsTheBallAtItsHeight()
    {
        Launch(-100, -100);
        // The tilemap's x must equal the ball's x of 0.81.
        Assert.Matches(@"ball=\(0\.81, .* tilemap\.x=0\.81 ", Play("wait 0.3"));
        // This is an exact float comparison.
        Assert.Equal(-0.584f, Level.tilemap.transform.position.y);
    }

    [Fact]
    public void TurnOffSwitchesAChannelAndItsLightOff()
    {
        // The TV stays on here while all three channels are switched on.
        Play("key escape", "key a", "key s", "key d");
        RGBManager.instance.TurnOffRed();
        RGBManager.instance.TurnOffGreen();
        RGBManager.instance.TurnOffBlue();
        Assert.Contains("mixer=---", Level.Status());
        Assert.True(Printed("[hide] RedLight", "[hide] GreenLight", "[hide] BlueLight"));
    }
}
