/*
 * Plays a sprite-sheet animation on the first RawImage in the hierarchy by stepping its uvRect
 * from cell to cell. The timer runs from 0 to 1 over one pass of the sheet, at Speed passes per
 * second. After an optional delay the animation either loops, or stops and deactivates the object
 * unless isEndstop is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMainFirstRechargeAnimation : MonoBehaviour {
    public float Speed = 1f;
    public bool isLoop = true;
    [HideInInspector]
    public bool isStarting = false;
    public bool isEndstop = false;
    [HideInInspector]
    public float timer = 0f;
    public float delay;
    Rect curImageRect = new Rect();
    private RawImage image;

    void Awake()
    {
        // Searches this object and its children, and takes the first RawImage found.
        image = GetComponentInChildren<RawImage>();
    }

    void Start()
    {
        PlayUIAnimation();
    }

    public void PlayUIAnimation()
    {
        // Sets x to 0 and y to 1 and keeps the cell size already on the image. The uvRect width
        // and height therefore define the grid.
        isStarting = true;
        timer = 0;
        if (image != null)
        {
            curImageRect.x = 0;
            curImageRect.y = 1;
            curImageRect.width = image.uvRect.width;
            curImageRect.height = image.uvRect.height;
            image.uvRect = curImageRect;
        }
    }

    void Update()
    {
        if (isStarting == false) { return; }
        timer += Time.deltaTime * Speed;
        // delay is reduced by each frame's timer. With delay 0.5 and steps of 0.2, delay goes 0.3,
        // then 0.1, then -0.1. The timer then keeps the 0.1 overshoot plus its own 0.2, giving
        // 0.3.
        if (delay > 0)
        {
            delay -= timer;
            if (delay > 0)
            {
                timer = 0;
                return;
            }
            else
            {
                timer += delay * -1;
                delay = 0;
            }
        }
        if (timer >= 1)
        {
            if (isLoop == false)
            {
                timer = 0;
                isStarting = false;
                if (isEndstop == false)
                {
                    gameObject.SetActive(false);
                }
                return;
            }
            else
            {
                timer = timer % 1;
            }
        }
        //换行
        int x = (int)((timer / image.uvRect.height) % 1 / image.uvRect.width);
        curImageRect.x = x * image.uvRect.width;
        //换列
        int y = (int)(timer / image.uvRect.height);
        y = Mathf.RoundToInt(1 / image.uvRect.height) - y - 1;//因为UvRect的矩阵坐标是反的，所以这里要反相
        curImageRect.y = y * image.uvRect.height;
        curImageRect.width = image.uvRect.width;
        curImageRect.height = image.uvRect.height;
        image.uvRect = curImageRect;
    }
}
