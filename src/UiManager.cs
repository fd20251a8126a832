/*
 * Shows level numbers, plays the timed level-complete transition and shows the game-over panel.
 * GameManager starts the transition coroutine, and the coroutine ends by calling
 * GameManager.StartGame, which refreshes these texts through SetLevelTxt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Manages the Ui elements and their needs
public class UiManager : MonoBehaviour
{

    public Text currentLevelTxt;// Bottom level indicator
    public Text nextLevelTxt;// Botoom level indicator (next one)

    // UI for level transition.
    public Text transitionLevelTxt;
    public Image transitionPanel;
    public GameObject gameOverPanel;

    public static UiManager instance;

    private void Awake()
    {
        instance = this;    
    }
    void Start()
    {
        SetLevelTxt();
    }

    public void SetLevelTxt()
    {
        // userLevel is stored 0-based, so a stored 0 shows as level 1 with 2 as the next level.
        currentLevelTxt.text = (GameManager.instance.userLevel+ 1).ToString();
        nextLevelTxt.text = (GameManager.instance.userLevel + 2).ToString();
    }

    public IEnumerator PlayTransitionAnim()
    {
        yield return new WaitForSeconds(0.5f);
        // EndLevelSuccesfully increments userLevel before starting this coroutine. Finishing
        // displayed level 1 therefore moves userLevel from 0 to 1, and the text reads "LEVEL 1
        // Completed".
        transitionLevelTxt.text = "LEVEL " + GameManager.instance.userLevel.ToString()+ " Completed";
        transitionLevelTxt.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        transitionPanel.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        transitionPanel.gameObject.SetActive(false);
        transitionLevelTxt.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        // Runs after a total wait of 3.5 seconds.
        GameManager.instance.StartGame();

    }

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
    }
}
