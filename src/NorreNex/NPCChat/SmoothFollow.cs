using UnityEngine;

namespace NorreNex.NPCChat
{
    public class SmoothFollow : MonoBehaviour
    {


        // The target we are following
        [SerializeField]
        private Transform target;
        // The distance in the x-z plane to the target
        [SerializeField]
        private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField]
        private float height = 5.0f;

        /// <summary>
        /// Both damping values scale Time.deltaTime to a Lerp factor, so at 0 the camera never
        /// turns or rises. Once the product reaches 1 it snaps; at 5 and 60 fps the factor is about
        /// 0.083.
        /// </summary>
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;

        /// <summary>
        /// Runs in LateUpdate so the target's movement for this frame is already applied before the
        /// camera follows it.
        /// </summary>
        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // The offset is flat because the rotation is yaw only. Y is overwritten below with the
            // damped height, so only x and z of this step remain.
            transform.position -= currentRotation * Vector3.forward * distance;
            

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
