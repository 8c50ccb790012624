using UnityEngine;

/// <summary>
/// Reads an Xbox-style pad through Unity's Input; pads are numbered 1 to 4 and 0 means any pad.
/// </summary>
public static class JoyInput
{
    // Unity's joystick button numbers for these buttons.
    private const int RIGHT_BUTTON = 1;
    private const int LEFT_BUMPER = 4;
    private const int RIGHT_BUMPER = 5;

    public static bool LeftBumper(ushort pad)
    {
        return Held(pad, LEFT_BUMPER);
    }

    public static bool RightBumper(ushort pad)
    {
        return Held(pad, RIGHT_BUMPER);
    }

    public static bool RightButton(ushort pad)
    {
        return Held(pad, RIGHT_BUTTON);
    }

    /// <summary>
    /// The build's input settings define the two axes of each pad's right stick.
    /// </summary>
    public static Vector2 RightThumbstick(ushort pad)
    {
        return new Vector2(Input.GetAxis("RightStickX" + pad), Input.GetAxis("RightStickY" + pad));
    }

    private static bool Held(ushort pad, int button)
    {
        return Input.GetKey(pad == 0 ? "joystick button " + button : "joystick " + pad + " button " + button);
    }
}
