/*
 * Plays the game under xUnit through the same scene and frame loop the start program uses. Each
 * test rebuilds an empty scene after writing the saved level, presses to start, then runs frames
 * and checks state, labels, ball colour and position, ring layouts and spin. The saved level goes
 * through PlayerPrefs, a file in the working folder, so it persists between tests. Steer only ever
 * drags rightward, so it turns the tube one way until the wanted segment lines up or the ring is
 * decided.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game played through the scene the start program builds and its frames.
public class GameTests
{
    GameObject startOverlay;
    /// <summary>
    /// The cursor starts at 540, the middle of the 1080-wide screen, and only grows, 20 pixels per
    /// Steer drag.
    /// </summary>
    float mouseX = 540;

    static GameManager Game => GameManager.instance;
    static UiManager Ui => UiManager.instance;
    static InputManager Input => InputManager.instance;
    static Color BallColor => Game.ball.GetComponent<MeshRenderer>().material.color;
    static float BallZ => Game.ball.transform.position.z;

    void Launch(int savedLevel)
    {
        // The level is written before the build, so the new scene's first frame reads it.
        PlayerPrefs.SetInt("playerLevel", savedLevel);
        Restart();
    }

    // the program starts again: the scene, then its first frame
    void Restart()
    {
        startOverlay = Scene.Build();
        // This first frame runs Awake and Start on every behaviour, leaving the game in the menu.
        Player.Frame();
    }

    void Press()
    {
        // The y value 960 is the middle of the 1920-high screen. The button-down lasts for this
        // one frame only.
        Player.Press(mouseX, 960);
        Player.Frame();
    }

    // plays as a player would: drags while the segment in line with the ball is not the wanted one, until the next ring is decided
    void Steer(Func<CirclePart, bool> wanted)
    {
        int rings = Game.activeCircles.Count;
        // The loop stops after 600 frames (10 seconds), when play stops, or when the ring count
        // changes, which means the first ring has been decided.
        for (int i = 0; i < 600 && Game.gameState == GameState.playing && Game.activeCircles.Count == rings; i++)
        {
            if (!wanted(Game.ball.GetPartInLine(Game.activeCircles[0])))
                Player.Move(mouseX += 20, 960);
            Player.Frame();
        }
    }

    /// <summary>
    /// The segment's angle about the world z axis, in degrees between -180 and 180, is read from
    /// its world x and y.
    /// </summary>
    static float SegmentAngle(Circle ring)
    {
        Vector3 p = ring.parts[0].go.transform.position;
        return MathF.Atan2(p.y, p.x) * 180 / MathF.PI;
    }

    [Fact]
    public void LaunchShowsTheMenu()
    {
        Launch(0);
        Assert.Equal(GameState.menu, Game.gameState);
        Assert.Equal(("1", "2"), (Ui.currentLevelTxt.text, Ui.nextLevelTxt.text));
        Assert.Equal(-40, BallZ);
        Assert.Equal(-50.5f, Camera.main.transform.position.z);
        Assert.Equal(0, Input.progresBar.fillAmount);
        Assert.True(startOverlay.activeSelf);
        Assert.False(Ui.gameOverPanel.activeSelf || Ui.transitionPanel.gameObject.activeSelf || Ui.transitionLevelTxt.gameObject.activeSelf);
    }

    [Fact]
    public void PressBuildsTheLevelAndStarts()
    {
        Launch(2);
        Press();
        Level level = Game.levels[2];
        Assert.Equal(GameState.playing, Game.gameState);
        Assert.False(startOverlay.activeSelf);
        // Rings sit 28.5 apart from z 0. Level 2's five rings are at 0, 28.5, 57, 85.5 and 114.
        Assert.Equal(Enumerable.Range(0, level.circleCount).Select(i => i * 28.5f), Game.activeCircles.Select(c => c.transform.position.z));
        Assert.All(Game.activeCircles, c => Assert.True(c.isTurning));
        // The finish sits 10 past the last spacing: 5 × 28.5 + 10 = 152.5.
        Assert.Equal(level.circleCount * 28.5f + 10, Game.circleEnd.position.z);
        Assert.True(Game.circleEnd.gameObject.activeSelf);
        Assert.Equal(Game.activeCircles[0].parts.First(p => p._renderer.enabled).material.color, BallColor);
        // The ball has moved one frame since the press: -40 + 26/60 ≈ -39.567.
        Assert.Equal(-40 + level.speed * Time.deltaTime, BallZ, 3);
    }

    [Fact]
    public void EachLayoutShowsItsArcs()
    {
        // a letter a colour, '-' hidden, each followed by its segment count
        Dictionary<CircleType, string> layouts = new Dictionary<CircleType, string>
        {
            [CircleType.single] = "a36", [CircleType.part2is50and50] = "a18b18", [CircleType.part2is60and40] = "a22b14",
            [CircleType.part2isBracket] = "-2a13-5b13-3", [CircleType.part3is66and33] = "a24b12", [CircleType.part3is66and0] = "a24-12",
            [CircleType.part3is33and33and0] = "a12b12-12", [CircleType.part3is33and33and33] = "a12b12c12", [CircleType.part4is75and0] = "a27-9",
            [CircleType.part4is75and25] = "a27b9", [CircleType.part4is50and25and25] = "a18b9c9", [CircleType.part4is50and25and0] = "a18b9-9",
            [CircleType.part4is25and25and25and25] = "a9b9c9d9",
        };
        Launch(0);
        Press();
        Circle ring = Game.activeCircles[0];
        // Refilling the same ring every time also checks that no layout leaves a hidden or
        // coloured segment behind from the one before.
        for (int round = 0; round < 10; round++)
            foreach ((CircleType type, string layout) in layouts)
            {
                // Each letter is expanded by its count, so "-2a13-5b13-3" becomes 36 characters.
                string expected = string.Concat(Regex.Matches(layout, @"(\D)(\d+)").Select(m => new string(m.Groups[1].Value[0], int.Parse(m.Groups[2].Value))));
                ring.FillCircleColor(type);
                for (int i = 0; i < 36; i++)
                {
                    Assert.True(expected[i] != '-' == ring.parts[i]._renderer.enabled, $"{type} segment {i}");
                    for (int j = 0; j < 36; j++)
                        if (expected[i] != '-' && expected[j] != '-')
                            Assert.True(expected[i] == expected[j] == (ring.parts[i].material.color == ring.parts[j].material.color), $"{type} segments {i}, {j}");
                }
            }
    }

    [Fact]
    public void SpinningRingsTurnAboutTheirAxisAndStillOnesDoNot()
    {
        Launch(2); // every ring of the last level spins
        Press();
        Circle ring = Game.activeCircles[0];
        float before = SegmentAngle(ring);
        Player.Run(1);
        // The difference is wrapped into -180..180. For example, 170 to -165 gives (-335 + 540) %
        // 360 - 180 = 25.
        float turned = (SegmentAngle(ring) - before + 540) % 360 - 180;
        // Either direction of spin is accepted.
        Assert.InRange(Math.Abs(turned), 24.5f, 25.5f);
        // Segment 0 stays at z 0, so the ring turns about its own z axis and does not wobble.
        Assert.Equal(0, ring.parts[0].go.transform.position.z, 3);

        Launch(0); // no ring of the first level spins
        Press();
        ring = Game.activeCircles[0];
        before = SegmentAngle(ring);
        Player.Run(1);
        Assert.Equal(before, SegmentAngle(ring), 3);
    }

    [Fact]
    public void DragTurnsTheTubeOnlyWhilePlaying()
    {
        Launch(0);
        Player.Move(700, 960);
        // A move made in the menu, without a press, must neither move the ball nor turn the tube.
        Player.Frame();
        Assert.Equal(-40, BallZ);
        Assert.Equal(0, Input.tube.eulerAngles.z);

        Press();
        Player.Move(700, 960);
        Player.Frame();
        // Screen x 540 maps to the camera's own x. Screen x 700 at depth 10 lies about 0.962 world
        // units to the right.
        float from = Camera.main.ScreenToWorldPoint(new Vector3(540, 960, 10)).x, to = Camera.main.ScreenToWorldPoint(new Vector3(700, 960, 10)).x;
        // The tube turns 90 degrees per world unit dragged: 0.962 × 90 ≈ 86.6.
        Assert.Equal((to - from) * 90, Input.tube.eulerAngles.z, 2);
        Assert.Equal(to, Input.imlec.position.x, 3);
        // The ball has moved two frames: the press frame and the move frame.
        Assert.Equal(-40 + 2 * Game.levels[0].speed * Time.deltaTime, BallZ, 3);
        // The camera trails the ball by 10.5, as its start at -50.5 against the ball's -40 shows.
        Assert.Equal(BallZ - 10.5f, Camera.main.transform.position.z, 3);
        // Progress is distance travelled over 40 plus the finish z. For level 0 the finish is 3 ×
        // 28.5 + 10 = 95.5, so the divisor is 135.5.
        Assert.Equal((BallZ + 40) / (40 + Game.circleEnd.position.z), Input.progresBar.fillAmount, 4);
    }

    [Fact]
    public void RingsPassOnTheBallsColourOrThroughAGap()
    {
        Launch(0);
        // The pool is set before the press, so every ring is built from the bracket layout, which
        // has hidden gaps.
        Game.levels[0].typePool = new List<CircleType> { CircleType.part2isBracket };
        Press();
        Circle first = Game.activeCircles[0], second = Game.activeCircles[1];
        // the later rings show other colours than the ball's, one each
        Color[] others = Game.colors.Where(c => c != BallColor).ToArray();
        // Giving each later ring one colour makes the ball's next colour predictable.
        second.parts.ForEach(p => p.material.color = others[0]);
        Game.activeCircles[2].parts.ForEach(p => p.material.color = others[1]);
        Steer(p => p._renderer.enabled && p.material.color == BallColor);
        Assert.Equal(2, Game.activeCircles.Count);
        Assert.Contains(first, Game.passiveCircles);
        Assert.False(first.gameObject.activeSelf);
        // Passing on a matching colour hands the ball the colour of the next ring.
        Assert.Equal(others[0], BallColor);

        // Passing through a gap removes the ring but leaves the ball's colour unchanged.
        Steer(p => !p._renderer.enabled);
        Assert.Single(Game.activeCircles);
        Assert.Contains(second, Game.passiveCircles);
        Assert.Equal(others[0], BallColor);
        Assert.Equal(GameState.playing, Game.gameState);
    }

    [Fact]
    public void GameOverThenAPressRetriesTheLevel()
    {
        Launch(0);
        // The 50/50 layout has no gap, so steering onto the other colour must end the game.
        Game.levels[0].typePool = new List<CircleType> { CircleType.part2is50and50 };
        Press();
        Steer(p => p.material.color != BallColor);
        Assert.Equal(GameState.gameOver, Game.gameState);
        Assert.True(Ui.gameOverPanel.activeSelf);
        float z = BallZ;
        Player.Run(0.5f);
        // After game over, half a second of frames leaves the ball where it stopped.
        Assert.Equal(z, BallZ);

        int rings = Game.activeCircles.Count + Game.passiveCircles.Count;
        // One frame with the button up separates the losing press from the retry.
        Player.Release();
        Player.Frame();
        Press();
        Assert.Equal(GameState.playing, Game.gameState);
        Assert.False(Ui.gameOverPanel.activeSelf);
        Assert.Equal(3, Game.activeCircles.Count);
        // The total of active and passive rings is unchanged, so the retry reuses rings instead of
        // creating more.
        Assert.Equal(rings, Game.activeCircles.Count + Game.passiveCircles.Count);
        Assert.Equal("1", Ui.currentLevelTxt.text);
        // The ball is back at -40 and has moved one frame since the retry press.
        Assert.Equal(-40 + Game.levels[0].speed * Time.deltaTime, BallZ, 3);
    }

    [Fact]
    public void FinishingALevelStartsTheNextByItself()
    {
        Launch(0);
        Game.levels[0].typePool = new List<CircleType> { CircleType.single }; // every ring shows the ball's colour
        Press();
        // The loop runs at most 1000 frames, about 16.7 seconds.
        for (int i = 0; i < 1000 && Game.gameState == GameState.playing; i++)
            Player.Frame();
        Assert.Equal(GameState.betweenLevel, Game.gameState);
        Assert.False(Game.circleEnd.gameObject.activeSelf);
        Assert.Equal(1, Game.userLevel);

        // The checks on the transition are cumulative: the text shows by 0.5 s, the panel by 1 s,
        // both are gone by 3 s, and play resumes by 3.5 s.
        Player.Run(0.5f);
        Assert.True(Ui.transitionLevelTxt.gameObject.activeSelf);
        Assert.Equal("LEVEL 1 Completed", Ui.transitionLevelTxt.text);
        Assert.False(Ui.transitionPanel.gameObject.activeSelf);
        Player.Run(0.5f);
        Assert.True(Ui.transitionPanel.gameObject.activeSelf);
        Player.Run(2);
        Assert.False(Ui.transitionPanel.gameObject.activeSelf || Ui.transitionLevelTxt.gameObject.activeSelf);
        Assert.Equal(GameState.betweenLevel, Game.gameState);
        Player.Run(0.5f);
        Assert.Equal(GameState.playing, Game.gameState);
        Assert.Equal(("2", "3"), (Ui.currentLevelTxt.text, Ui.nextLevelTxt.text));
        Assert.Equal(Game.levels[1].circleCount, Game.activeCircles.Count);
    }

    [Fact]
    public void TheSavedLevelIsReadBackAfterARestart()
    {
        Launch(0);
        // The value must survive Restart, which empties the scene, so setting userLevel is
        // expected to save it.
        Game.userLevel = 1;
        Restart();
        Assert.Equal(("2", "3"), (Ui.currentLevelTxt.text, Ui.nextLevelTxt.text));

        Game.userLevel = 7; // past the last level, the last one is played again
        Restart();
        Press();
        // The label still counts past the list, even though the rings come from the last level.
        Assert.Equal("8", Ui.currentLevelTxt.text);
        Assert.Equal(Game.levels[2].circleCount, Game.activeCircles.Count);
    }
}
