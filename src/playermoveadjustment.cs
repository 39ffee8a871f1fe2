/*
 * Keeps the axis values of the joystick named "movejoystick" in two public fields, but only while
 * the game state is not gameOver. Update zeroes both fields when the first touch ends on Android,
 * or when the left mouse button is released on other platforms.
 */
using UnityEngine;

public class playermoveadjustment : MonoBehaviour {
    public GameObject ui_gamemanager;
    //摇杆坐标X
    public float joyPositionX;
    //摇杆坐标Y
    public float joyPositionY;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        taishou();
	}

    void OnEnable()
    {
        EasyJoystick.On_JoystickMove += OnJoystickMove;
    }

    void OnJoystickMove(MovingJoystick move)
    {
        if (gameManager.gamemanager.gamestate != gameState.gameOver)
        {
            // Every joystick raises the same event, so moves from any other stick are dropped by
            // name before they reach the fields.
            if (move.joystickName != "movejoystick")
            {
                return;
            }
            joyPositionX = move.joystickAxis.x;
            joyPositionY = move.joystickAxis.y;
        }
    }
    //当手机手机松开时，人物移动停止
    public void taishou()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    joyPositionX = 0;
                    joyPositionY = 0;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            joyPositionX = 0;
            joyPositionY = 0;
        }
    }

    void OnGUI()
    {
    }
}
