using UnityEngine;

[RequireComponent(typeof (CharacterControllerThirdPerson))]
public class UserControlThirdPerson : MonoBehaviour
{
    private CharacterControllerThirdPerson m_Character;
    // A reference to the ThirdPersonCharacter on the object
    private Transform m_Cam;                  // A reference to the main camera in the scenes transform
    private Vector3 m_CamForward;             // The current forward direction of the camera
    private Vector3 m_Move;
    private bool m_Jump;


    private void Start()
    {
        // get the transform of the main camera
        if (Camera.main != null)
        {
            m_Cam = Camera.main.transform;
        }
        else
        {
            Debug.LogWarning(
                "Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.");
            // we use self-relative controls in this case, which probably isn't what the user wants, but hey, we warned them!
        }

        // get the third person character ( this should never be null due to require component )
        m_Character = GetComponent<CharacterControllerThirdPerson>();
    }


    private void Update()
    {
        // Jump is latched here because GetButtonDown is true for a single rendered frame, and
        // FixedUpdate may not run in that frame. The flag stays set until FixedUpdate consumes it.
        if (!m_Jump)
        {
            m_Jump = Input.GetButtonDown("Jump");
        }
    }

    private void FixedUpdate()
    {
        // read inputs
        var h = Input.GetAxis("Horizontal");
        var v = Input.GetAxis("Vertical");
        var crouch = Input.GetKey(KeyCode.C);

        // calculate move direction to pass to character
        if (m_Cam != null)
        {
            // calculate camera relative direction to move:
            m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
            // Forward is flattened and renormalised so a tilted camera does not shorten forward
            // movement.
            m_Move = v*m_CamForward + h*m_Cam.right;
        }
        else
        {
            // we use world-relative directions in the case of no main camera
            m_Move = v*Vector3.forward + h*Vector3.right;
        }

        // pass all parameters to the character control script
        m_Character.Move(m_Move, crouch, m_Jump);
        // Cleared only after Move has seen it, so each press produces one jump.
        m_Jump = false;
    }
}
