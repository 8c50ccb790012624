using UnityEngine;

/// <summary>
/// Turns the player to face the right stick; tilts of 0.75 or less keep the last heading so a
/// resting stick does not snap the aim.
/// </summary>
public class playerRotate : MonoBehaviour
{
    public ushort playerNum;
    Vector3 rotation;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 axis = JoyInput.RightThumbstick(playerNum);

        // Stick y is negated so pushing up maps onto the world z axis this way.
        rotation = new Vector3(axis.x, 0, -axis.y);

        if (rotation.magnitude > 0.75)
            this.transform.forward = rotation;
    }

}
