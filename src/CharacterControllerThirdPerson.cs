using UnityEngine;

/// <summary>
/// Moves the hero along the given direction at its speed and turns it to face the way it moves.
/// </summary>
public class CharacterControllerThirdPerson : MonoBehaviour
{
    [SerializeField]
    private float speed = 5f;

    public void Move(Vector3 move, bool crouch, bool jump)
    {
        if (move.magnitude > 1f)
        {
            move.Normalize();
        }
        if (move == Vector3.zero)
        {
            return;
        }
        transform.position += move * speed * Time.deltaTime;
        transform.rotation = Quaternion.LookRotation(move);
    }
}
