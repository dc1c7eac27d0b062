/*
 * Moves and orbits this object with held keys, 0.1 units or 1 degree per frame. The keys form one
 * if/else chain, so only the first held key of U, H, K, J, Q, E, R acts in a frame. K and J turn
 * the local position about the Y axis and set the local rotation from rotateValue. R puts the
 * object back at (0, 0, -10) with no rotation.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    ///摄像机控制器
    /// </summary>
    public class TestMoveCamera : MonoBehaviour
    {
        /// <summary>
        /// Yaw in degrees, changed by one each frame K or J is held; % 360 keeps it between -359
        /// and 359.
        /// </summary>
        private float rotateValue = 0;

        float r;

        void Start()
        {
            Debug.Log("Test game " + gameObject.name);
            r = Mathf.Abs(transform.localPosition.z);
            // Logs the sines of 0, 60 and 90 degrees (about 0, 0.866 and 1) at error level.
            Debug.LogError(Mathf.Sin(0) + "  " + Mathf.Sin(60f/180f*Mathf.PI) + "  " + Mathf.Sin(90f/180f*Mathf.PI));
        }

        void Update()
        {
            if (Input.GetKey(KeyCode.U))
            {
                transform.localPosition += transform.forward * 0.1f;
            }
            else if (Input.GetKey(KeyCode.H))
            {
                transform.localPosition -= transform.forward * 0.1f;
            }
            else if (Input.GetKey(KeyCode.K))
            {
                rotateValue--;
                rotateValue %= 360;

                // Mathf.Deg2Rad is the size of one degree in radians, so this turns the position
                // one degree about Y. From (0, 0, -10), K gives x ≈ 0.175 and z ≈ -9.998.
                float x = transform.localPosition.x * Mathf.Cos(Mathf.Deg2Rad);
                x -= transform.localPosition.z * Mathf.Sin(Mathf.Deg2Rad);

                float z = transform.localPosition.z * Mathf.Cos(Mathf.Deg2Rad);
                z += transform.localPosition.x * Mathf.Sin(Mathf.Deg2Rad);

                transform.localPosition = new Vector3(x, transform.localPosition.y, z);

                transform.localRotation = Quaternion.AngleAxis(rotateValue, Vector3.up);
            }
            else if (Input.GetKey(KeyCode.J))
            {
                rotateValue++;
                rotateValue %= 360;

                // This is the same one-degree turn with the sine terms' signs swapped, so it goes
                // the other way, matching rotateValue++.
                float x = transform.localPosition.x * Mathf.Cos(Mathf.Deg2Rad);
                x += transform.localPosition.z * Mathf.Sin(Mathf.Deg2Rad);

                float z = transform.localPosition.z * Mathf.Cos(Mathf.Deg2Rad);
                z -= transform.localPosition.x * Mathf.Sin(Mathf.Deg2Rad);

                transform.localPosition = new Vector3(x, transform.localPosition.y, z);

                transform.localRotation = Quaternion.AngleAxis(rotateValue, Vector3.up);
            }
            else if (Input.GetKey(KeyCode.Q))
            {
                transform.localPosition += Vector3.up * 0.1f;
            }
            else if (Input.GetKey(KeyCode.E))
            {
                transform.localPosition -= Vector3.up * 0.1f;
            }
            else if (Input.GetKey(KeyCode.R))
            {
                transform.localPosition = new Vector3(0, 0, -10);
                transform.localRotation = Quaternion.Euler(0,0,0);
            }
        }
    }
}
