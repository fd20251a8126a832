using UnityEngine;

//Calculates and manages input and ball movement
public class InputManager : MonoBehaviour
{

    public Transform imlec; //cursor
    public Transform tube; // player's tube that we rotate
    public Transform ball; //player's ball
    private Camera _camera; //reference to the Camera
    public UnityEngine.UI.Image progresBar; // reference to progress bar

    private Vector3 ballStartPos;

    public static InputManager instance;

    private Vector2 downPos;//reference for pixel delta calculation
    private Vector2 lastMousePos;

    private float lastWorldPosX;

    private bool buttonDown;

    private float targetPathDistance;//reference for progress bar
    private float speed = 22f;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        _camera = Camera.main;
        // The ball starts at z = -40. The progress maths below adds 40 so that this start point
        // counts as zero.
        ballStartPos = ball.position = new Vector3(ball.position.x, ball.position.y, -40);
        _camera.transform.position =new Vector3(0,0, ball.position.z - 10.5f);//set camera far left.
        progresBar.fillAmount = 0;//reset progress bar
    }

    void Update()
    {

        if (GameManager.instance.gameState != GameState.playing) // return if we are not playing
            return;


        //Mouse left jey clicked, ensure that it handles events once.
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePos = downPos = Input.mousePosition;
            Vector3 screenToWorldPosOnDown = _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));//translate screen space to world space
            lastWorldPosX = screenToWorldPosOnDown.x;//cache x pos to use in calculation

            buttonDown = true;
        }
        else
        {
            if (buttonDown && Input.GetMouseButton(0))// mouse left hold
            {
                if (lastMousePos != (Vector2)Input.mousePosition)//track any change in the mouse position to reduce the calculations
                {
                    Vector3 screenToWorldPos = _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));//translate screen space to world space
                    imlec.position = screenToWorldPos;//Fix the cursor to mouse position

                    // World-space drag distance on a plane 10 units from the camera. Each unit of
                    // sideways drag turns the tube 90 degrees.
                    float rotDelta = screenToWorldPos.x - lastWorldPosX;//Calculate delta 

                    tube.eulerAngles += new Vector3(0, 0, rotDelta * 90);//rotate player's tube.

                    lastWorldPosX = screenToWorldPos.x;//again cache x pos for next operations
                    lastMousePos = Input.mousePosition;//cachr mouse position again
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0)) // on mouse released, ensure that it happens once.
                {
                    buttonDown = false;
                }
            }
        }
        // The ball keeps moving forward even when no input is given, until the game state leaves
        // playing.
        ball.position += new Vector3(0,0, Time.deltaTime * speed);//update the path
        _camera.transform.position = new Vector3(0,0, ball.position.z - 10.5f);//update the cmaera
        // Example: with the finish at 124, the path length is 164. A ball at z = 42 gives (42 +
        // 40) / 164 = 0.5.
        progresBar.fillAmount = (ball.position.z + 40)/ targetPathDistance; //progress control.
    }

    //For level change. Reset ball, camera and required variables
    public void StartBall(float levelSpeed, float lastPointZ)
    {
        progresBar.fillAmount = 0;//reset
        speed = levelSpeed;
        tube.eulerAngles = Vector3.zero;
        ball.transform.position = ballStartPos;
        _camera.transform.position = new Vector3(0, 0, ball.position.z - 10.5f);
        // Path length from the -40 start to the finish line. It must be set before play starts,
        // since Update divides by it.
        targetPathDistance = 40 + lastPointZ;
    }
}
