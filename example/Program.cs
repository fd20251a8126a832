/*
 * Runs the game from the command line, standing in for the engine's host. It builds the scene and
 * runs one frame, so the scripts' first frame has run before any input. It then reads standard
 * input one line at a time until end of input. Press, move and release each run one frame, and
 * wait runs a stretch of frames. After each known command it prints one status line, read from the
 * game, UI and input managers' shared instances.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: does the host's part. Builds the scene, runs its frames and reads commands on standard input:
// press X Y, move X Y, release (one frame each) and wait S (S seconds of frames).
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// The returned overlay is held only so PrintStatus can report whether it is still shown.
GameObject startOverlay = Scene.Build();
Player.Frame();
PrintStatus();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A blank or all-space line is skipped without a frame or a status line.
    if (words.Length == 0) continue;
    switch (words[0])
    {
        case "press": Player.Press(float.Parse(words[1]), float.Parse(words[2])); Player.Frame(); break;
        case "move": Player.Move(float.Parse(words[1]), float.Parse(words[2])); Player.Frame(); break;
        case "release": Player.Release(); Player.Frame(); break;
        // Wait runs S divided by the fixed frame time, rounded: wait 0.5 runs 30 frames.
        case "wait": Player.Run(float.Parse(words[1])); break;
        // An unknown command prints the usage, and continue skips the status line.
        default: Console.WriteLine("commands: press X Y, move X Y, release, wait S"); continue;
    }
    PrintStatus();
}

void PrintStatus()
{
    GameManager game = GameManager.instance;
    UiManager ui = UiManager.instance;
    InputManager input = InputManager.instance;
    string ahead = "none";
    if (game.activeCircles.Count > 0)
    {
        // The segment of the nearest ring that lines up with the ball is what decides the pass
        // when the ball reaches it.
        CirclePart part = game.ball.GetPartInLine(game.activeCircles[0]);
        // A hidden segment is reported as "gap", which is the case the ball passes without a
        // colour check.
        ahead = part._renderer.enabled ? part.material.color.ToString() : "gap";
    }
    string transition = ui.transitionLevelTxt.gameObject.activeSelf ? "\"" + ui.transitionLevelTxt.text + "\"" : "hidden";
    Console.WriteLine($"state={game.gameState} level={ui.currentLevelTxt.text}/{ui.nextLevelTxt.text} progress={input.progresBar.fillAmount:0.00} " +
        $"ballZ={game.ball.transform.position.z:0.00} ball={game.ball.GetComponent<MeshRenderer>().material.color} ahead={ahead} " +
        $"rings={game.activeCircles.Count} tube={input.tube.eulerAngles.z:0.0} overlay={Shown(startOverlay)} " +
        $"gameOver={Shown(ui.gameOverPanel)} transitionPanel={Shown(ui.transitionPanel.gameObject)} transition={transition}");
}

// This checks activeSelf only, so an object shown under a hidden parent still reads "shown".
static string Shown(GameObject go) => go.activeSelf ? "shown" : "hidden";
