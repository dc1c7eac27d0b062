/*
 * Spins the attached object every frame around its local axes by xSpeed, ySpeed and zSpeed degrees
 * per second, scaled by Time.deltaTime so the speed does not depend on frame rate.
 */
using UnityEngine;

public class KunaiRotation : MonoBehaviour
{
    /// <summary>  
    /// X轴旋转速度  
    /// </summary>  
    public float xSpeed;
    /// <summary>  
    /// Y轴旋转速度  
    /// </summary>  
    public float ySpeed;
    /// <summary>  
    /// Z轴旋转速度  
    /// </summary>  
    public float zSpeed;

    public KunaiRotation()
    {
    }

    void Start()
    {

    }

    void Update()
    {
        this.transform.Rotate(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
    }
}
