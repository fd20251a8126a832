using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;

//Manages the whole game flow, gets and assings objects and articulates level systems.
public class GameManager : MonoBehaviour
{
    public List<Color> colors;//colors pool
    public List<Level> levels;//levels pool
    public List<Circle> passiveCircles;//disabled circle pool
    public List<Circle> activeCircles;//Active circle pool

    public GameObject circlePrefab;//circle prefab
    public GameState gameState;//current game state
    public Transform circleEnd;//finish line to start the level
    public Ball ball;//player's ball

    private Level currentLevel;//holds current level data

    /// <summary>
    /// Zero-based level index kept in PlayerPrefs, so progress survives restarts.
    /// </summary>
    public int userLevel
    {
        get
        {
            return PlayerPrefs.GetInt("playerLevel", 0);
        }
        set
        {
            PlayerPrefs.SetInt("playerLevel", value);
        }
    }

    public static GameManager instance;
    private void Awake()
    {
        // Set as singleton
        instance = this;
    }
    void Start()
    {
        currentLevel = new Level();
        gameState = GameState.menu;
        // Use the GameAnalytics singleton (MUST to call at start)
        GameAnalytics.Initialize();
    }

    public Color GetRandomColor() 
    {
        return colors[Random.Range(0, colors.Count)];
    }
    public List<Color> Get3Color()
    {
        // One colour index is left out first, so Get3Color never picks it. The colours list needs
        // at least four entries for three to remain.
        int randomColorIndex = Random.Range(0, colors.Count);
        List<Color> tempColorPool = new List<Color>();

        for (int i = 0; i < colors.Count; i++)
        {
            if (i != randomColorIndex)
                tempColorPool.Add(colors[i]);
        }

        List<Color> pool = new List<Color>();
        for (int i = 0; i < 3; i++)
        {
            int random = Random.Range(0, tempColorPool.Count);
            pool.Add(tempColorPool[random]);
            tempColorPool.RemoveAt(random);
        }
        return pool;
    }
    public List<Color> Get4Color()
    {
        List<Color> tempColorPool = new List<Color>();

        for (int i = 0; i < colors.Count; i++)
        {
            tempColorPool.Add(colors[i]);
        }

        List<Color> pool = new List<Color>();
        for (int i = 0; i < 4; i++)
        {
            int random = Random.Range(0, tempColorPool.Count);
            pool.Add(tempColorPool[random]);
            tempColorPool.RemoveAt(random);
        }
        return pool;
    }

    public void CreateLevel()
    {
        // Clamped so that players past the last level keep replaying the final level rather than
        // indexing past the end.
        int level = Mathf.Clamp(userLevel, 0, levels.Count - 1);
        currentLevel = levels[level];

        for (int i = 0; i < currentLevel.circleCount; i++)
        {
            Circle tempCircle = GetCircle();
            tempCircle.name = tempCircle.name + "+";
            activeCircles.Add(tempCircle);
            // Rings are 28.5 units apart. With 5 rings the last one sits at z = 114 and the finish
            // line at 114 + 10 = 124.
            tempCircle.transform.position = new Vector3(0, 0, i * 28.5f);

            //decide circle types according to level
            tempCircle.FillCircleColor(currentLevel. typePool[Random.Range(0, currentLevel.typePool.Count)]);

            //decide circle turning logic according to level
            if (Random.Range(0, 100) < currentLevel.turningRatio)
            {
                tempCircle.SetTurning(true);
            }
            else
            {
                tempCircle.SetTurning(false);
            }
        }

        //Move finish line
        circleEnd.position = new Vector3(0, 0, currentLevel.circleCount * 28.5f + 10);
        circleEnd.gameObject.SetActive(true);

        // set the colour of the player's sphere
        for (int i = 0; i < activeCircles[0].parts.Count; i++)
        {
            if (activeCircles[0].parts[i]._renderer.enabled)
            {
                ball.SetNewColor(activeCircles[0].parts[i].material.color);
                break;
            }
        }
    }

    //Gets circle from existing pool or initiating new one
    Circle GetCircle()
    {
        if (passiveCircles.Count > 0)
        {
            // Reused rings keep their earlier rotation. Only newly made rings get a random
            // starting angle.
            passiveCircles[0].gameObject.SetActive(true);
            Circle tempCircle = passiveCircles[0];
            passiveCircles.RemoveAt(0);
            return tempCircle;
        }

        // New rings spawn far off screen and are moved into place by CreateLevel.
        GameObject go = Instantiate(circlePrefab, Vector3.one * -100f, Quaternion.identity);
        go.transform.eulerAngles = new Vector3(Random.Range(-180, 0), -90, 90);
        return go.GetComponent<Circle>();
    }

    //starts the game when first touch happens
    public void StartGame()
    {
        UiManager.instance.SetLevelTxt();

        // ClearLevel has to run before CreateLevel, otherwise rings from the last run would stay
        // in activeCircles and ring 0 would be the wrong ring.
        ClearLevel();
        CreateLevel();
        InputManager.instance.StartBall(currentLevel.speed, circleEnd.position.z);

        gameState = GameState.playing;
    }

    //destroy the circle when player passes through the right way
    public void DestroyCorrectCircle()
    {
        passiveCircles.Add(activeCircles[0]);
        activeCircles[0].gameObject.SetActive(false);
        activeCircles.RemoveAt(0);
        if (activeCircles.Count > 0)
        {
            // Picks segments at random until it finds a visible one, so the ball never takes a
            // hidden colour. This relies on every layout showing at least one segment.
            int random = Random.Range(0, activeCircles[0].parts.Count);
            while (!activeCircles[0].parts[random]._renderer.enabled)
            {
                random = Random.Range(0, activeCircles[0].parts.Count);
            }
            ball.SetNewColor(activeCircles[0].parts[random].material.color);
        }
    }

    //destroy the circle when player is lucky  and passes through from the wrong area
    public void DestroyDirectPassedCircle()
    {
        passiveCircles.Add(activeCircles[0]);
        activeCircles[0].gameObject.SetActive(false);
        activeCircles.RemoveAt(0);
    }

    //start the level change sequence
    public void EndLevelSuccesfully()
    {
        instance.gameState = GameState.betweenLevel;
        circleEnd.gameObject.SetActive(false);
        // The level is raised before the transition, so its "LEVEL n Completed" text shows the new
        // zero-based value, which equals the one-based number just finished.
        userLevel++;
        StartCoroutine(UiManager.instance.PlayTransitionAnim());
    }

    //clears level parts and disable things 
    void ClearLevel()
    {
        circleEnd.gameObject.SetActive(false);
        for (int i = 0; i < activeCircles.Count; i++)
        {
            activeCircles[i].gameObject.SetActive(false);
            passiveCircles.Add(activeCircles[i]);
        }
        activeCircles.Clear();
    }

    //Game Over Handler
    public void GameOver()
    {
        gameState = GameState.gameOver;
        UiManager.instance.GameOver();
    }

    private void Update()
    {
        // Update all the circles
        int temp = activeCircles.Count;
        for (int i = 0; i < temp; i++)
        {
            if (i < activeCircles.Count)
            {
                activeCircles[i].MyUpdate();
            }
        }
    }


}
public enum GameState
{
    menu,
    betweenLevel,
    gameOver,
    playing

}

// holds the level informations
[System.Serializable]
public class Level
{
    public int circleCount; // how many circle are going to be spawned
    public List<CircleType> typePool; // what kind of types are gonna be spawned
    /// <summary>
    /// Percent chance for each ring to spin. Values of 100 or more make every ring spin.
    /// </summary>
    public int turningRatio; // how many times turning. 0-100
    public float speed = 22;// speed of the player
}
