// Replacement for the EasyTouch joystick plug-in (not EasyTouch): the host moves a joystick object, which
// raises On_JoystickMove with its name and axis.
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveHandler(MovingJoystick move);
    public static event JoystickMoveHandler On_JoystickMove;

    /// <summary>A finger moves this joystick to the given axis.</summary>
    public void Move(Vector2 axis)
    {
        if (On_JoystickMove != null) On_JoystickMove(new MovingJoystick { joystickName = name, joystickAxis = axis });
    }
}
