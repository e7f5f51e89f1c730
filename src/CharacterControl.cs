using UnityEngine;

/// <summary>
/// First-person control of the player: turns with the mouse and walks with the movement axes, only
/// while canMove is set.
/// </summary>
public class CharacterControl : MonoBehaviour
{
    public bool canMove;
    public float lookSpeed;
    public float walkSpeed = 3f;

    void Update()
    {
        if (canMove)
        {
            transform.Rotate(0, Input.GetAxis("Mouse X") * lookSpeed, 0);
            transform.Translate(Input.GetAxis("Horizontal") * walkSpeed * Time.deltaTime, 0, Input.GetAxis("Vertical") * walkSpeed * Time.deltaTime);
        }
    }
}
