using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The game's scene in its plainest working form, wired as the Unity editor would; the start program and the tests build it.
public static class Scene
{
    public const float Radius = 2; // rings' radius, where the ball rides

    // Builds the scene in an empty world and returns the start overlay, which no script refers to
    public static GameObject Build()
    {
        Player.Reset();

        // ring prefab: 36 segments in ring order around its own y axis, kept out of play
        GameObject prefab = new GameObject("Circle");
        prefab.AddComponent<Circle>();
        for (int i = 0; i < 36; i++)
        {
            GameObject part = new GameObject("Part" + i);
            part.AddComponent<MeshRenderer>();
            part.transform.SetParent(prefab.transform);
            part.transform.localPosition = new Vector3(Radius * MathF.Cos(i * MathF.PI / 18), 0, Radius * MathF.Sin(i * MathF.PI / 18));
        }
        prefab.SetActive(false);

        // the tube turns about the path; the ball rides on it, off the axis
        GameObject tube = new GameObject("Tube");
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<MeshRenderer>();
        ball.transform.SetParent(tube.transform);
        ball.transform.localPosition = new Vector3(0, -Radius, 0);

        GameObject finish = Hidden("CircleEnd");

        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.colors = new List<Color> { Color.red, Color.green, Color.blue, Color.yellow };
        gameManager.levels = new List<Level>
        {
            new Level { circleCount = 3, turningRatio = 0, typePool = new List<CircleType> { CircleType.single, CircleType.part2is50and50, CircleType.part2is60and40, CircleType.part2isBracket } },
            new Level { circleCount = 4, turningRatio = 50, speed = 24, typePool = new List<CircleType> { CircleType.part3is66and33, CircleType.part3is66and0, CircleType.part3is33and33and0, CircleType.part3is33and33and33 } },
            new Level { circleCount = 5, turningRatio = 100, speed = 26, typePool = new List<CircleType> { CircleType.part4is75and0, CircleType.part4is75and25, CircleType.part4is50and25and25, CircleType.part4is50and25and0, CircleType.part4is25and25and25and25 } },
        };
        gameManager.passiveCircles = new List<Circle>();
        gameManager.activeCircles = new List<Circle>();
        gameManager.circlePrefab = prefab;
        gameManager.circleEnd = finish.transform;
        gameManager.ball = ball.AddComponent<Ball>();

        new GameObject("Main Camera").AddComponent<Camera>();

        InputManager inputManager = new GameObject("InputManager").AddComponent<InputManager>();
        inputManager.imlec = new GameObject("Cursor").transform;
        inputManager.tube = tube.transform;
        inputManager.ball = ball.transform;
        inputManager.progresBar = new GameObject("ProgressBar").AddComponent<Image>();

        UiManager uiManager = new GameObject("UiManager").AddComponent<UiManager>();
        uiManager.currentLevelTxt = new GameObject("CurrentLevel").AddComponent<Text>();
        uiManager.nextLevelTxt = new GameObject("NextLevel").AddComponent<Text>();
        uiManager.transitionLevelTxt = Hidden("TransitionText").AddComponent<Text>();
        uiManager.transitionPanel = Hidden("TransitionPanel").AddComponent<Image>();
        uiManager.gameOverPanel = Hidden("GameOverPanel");
        uiManager.gameOverPanel.AddComponent<DragToStart>(); // a press on the panel plays again

        GameObject startOverlay = new GameObject("DragToStart");
        startOverlay.AddComponent<DragToStart>();
        return startOverlay;
    }

    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }
}
