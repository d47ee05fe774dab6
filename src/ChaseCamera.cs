using UnityEngine;

/// <summary>
/// The level camera: follows the hero (the Player-tagged object) from behind, at one of three
/// distance and height settings; it starts at the saved choice.
/// </summary>
public class ChaseCamera : MonoBehaviour
{
    private Transform target;
    private float distance;
    private float height;

    void Start()
    {
        switch (GameController.instance.selectedCamera)
        {
            case 2:
                setCameraType2();
                break;
            case 3:
                setCameraType3();
                break;
            default:
                setCameraType1();
                break;
        }
    }

    void LateUpdate()
    {
        if (target == null)
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (player == null)
            {
                return;
            }
            target = player.transform;
        }
        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }

    public void setCameraType1()
    {
        distance = 6f;
        height = 3f;
    }

    public void setCameraType2()
    {
        distance = 9f;
        height = 5f;
    }

    public void setCameraType3()
    {
        distance = 12f;
        height = 8f;
    }
}
