using UnityEngine;

//Player's ball: carries a colour and decides how each ring is passed.
public class Ball : MonoBehaviour
{
    private MeshRenderer _renderer;//ball's own renderer

    private void Awake()
    {
        _renderer = GetComponent<MeshRenderer>();
    }

    public void SetNewColor(Color color)
    {
        _renderer.material.color = color;
    }

    //segment of the ring that is in line with the ball
    public CirclePart GetPartInLine(Circle circle)
    {
        Vector3 ballPosition = transform.position;
        CirclePart nearest = null;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < circle.parts.Count; i++)
        {
            float distance = Vector3.Distance(circle.parts[i].go.transform.position, ballPosition);
            if (distance < nearestDistance)
            {
                nearest = circle.parts[i];
                nearestDistance = distance;
            }
        }
        return nearest;
    }

    private void Update()
    {
        GameManager gameManager = GameManager.instance;
        if (gameManager.gameState != GameState.playing) // return if we are not playing
            return;

        if (gameManager.activeCircles.Count > 0)
        {
            // the first active ring is decided when the ball reaches it
            if (transform.position.z < gameManager.activeCircles[0].transform.position.z)
                return;

            CirclePart part = GetPartInLine(gameManager.activeCircles[0]);
            if (!part._renderer.enabled)
                gameManager.DestroyDirectPassedCircle();
            else if (part.material.color == _renderer.material.color)
                gameManager.DestroyCorrectCircle();
            else
                gameManager.GameOver();
        }
        else if (transform.position.z >= gameManager.circleEnd.position.z)
        {
            gameManager.EndLevelSuccesfully();
        }
    }
}
