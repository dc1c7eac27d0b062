/*
 * Moves TracingTarget along the world axes with W, A, S and D at MoveSpeed units per second. It
 * then places the camera at a fixed offset from the target and aims it at a point deltaY above the
 * target. Update sets the direction and moves the target. LateUpdate runs after every Update, so
 * the camera follows the position from this frame.
 */
using UnityEngine;

public class TestEntityMove : MonoBehaviour {

    /// <summary>
    /// Holds the direction key that is in effect; None means the target stays still.
    /// </summary>
    KeyCode moveDir = KeyCode.None;
    public Transform TracingTarget;
    public Camera MainCamera;
    Transform mTracingTransform;
    public float MoveSpeed = 5.0f;

    /// <summary>
    /// The camera's offset from the target in near mode. With SpacingScale 1.2857143, the far
    /// offset becomes about (6.43, 9.09, -6.43).
    /// </summary>
    public Vector3 Spacing = new Vector3(5,7.071f,-5);
    public float deltaY = 1.8f;
    public float SpacingScale = 1.2857143f;
    public bool nearMode = true;
    // Use this for initialization
    void Start () {
        if(MainCamera == null)
        {
            MainCamera = Camera.main; 
        }
    }
	
	// Update is called once per frame
	void Update () {
        UdpateDir();
        MoveHero();
    }

    /// <summary>
    /// The newest key press wins. A release clears the direction only if that key is still the
    /// active one. So if you hold W, tap A and release it, the target stops even though W is still
    /// held, because W's GetKeyDown does not fire again.
    /// </summary>
    void UdpateDir()
    {
        // If several keys go down in the same frame, the later checks overwrite the earlier ones,
        // so D beats A, A beats S and S beats W.
        if (Input.GetKeyDown(KeyCode.W))
        {
            moveDir = KeyCode.W;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            moveDir = KeyCode.S;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            moveDir = KeyCode.A;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            moveDir = KeyCode.D;
        }

        if(Input.GetKeyUp(KeyCode.W) && moveDir == KeyCode.W)
        {
            moveDir = KeyCode.None;
        }

        if (Input.GetKeyUp(KeyCode.S) && moveDir == KeyCode.S)
        {
            moveDir = KeyCode.None;
        }

        if (Input.GetKeyUp(KeyCode.A) && moveDir == KeyCode.A)
        {
            moveDir = KeyCode.None;
        }

        if (Input.GetKeyUp(KeyCode.D) && moveDir == KeyCode.D)
        {
            moveDir = KeyCode.None;
        }
    }

    void MoveHero()
    {
        if(TracingTarget == null)
        {
            return;
        }

        Vector3 curPos = TracingTarget.position;
        switch (moveDir)
        {
            case KeyCode.W:
                // The step is MoveSpeed times the frame time; for example 5 * 0.02 = 0.1 units per
                // frame at 50 fps.
                curPos += Vector3.forward * MoveSpeed * Time.deltaTime;
                break;
            case KeyCode.S:
                curPos += Vector3.back * MoveSpeed * Time.deltaTime;
                break;
            case KeyCode.A:
                curPos += Vector3.left * MoveSpeed * Time.deltaTime;
                break;
            case KeyCode.D:
                curPos += Vector3.right * MoveSpeed * Time.deltaTime;
                break;
        }
        TracingTarget.position = curPos;
    }

    void LateUpdate ()
    {
        if(null != TracingTarget && MainCamera != null)
        {
            Vector3 center = TracingTarget.position;
            Vector3 realCenter = center;
            if(nearMode)
            {
                realCenter = center + Spacing;
            }
            else
            {
                realCenter = center + Spacing * SpacingScale;
            }
            
            Transform cameraTransform = MainCamera.transform;
            cameraTransform.position = realCenter;
                                              
            // The look-at point is an empty object created once, on first use, and reused every
            // frame after that.
            if(mTracingTransform == null)
            {
                GameObject tmpObj = new GameObject("LookAtPoint");
                mTracingTransform = tmpObj.transform;
            }

            // center is a Vector3 copy, so raising its y moves only the look-at point, not the
            // target.
            center.y += deltaY;
            mTracingTransform.position = center;
            cameraTransform.LookAt(mTracingTransform);
        }
    }
}
