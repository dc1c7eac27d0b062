/*
 * Keeps the first child hidden until delayShowTime seconds have passed, then shows it once. Each
 * re-enable hides it and restarts the count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DelayShowFx : MonoBehaviour
{
    public float delayShowTime;

    float startTime;
    bool isDelayShow;
    Transform trans;

    void Start()
    {
        if (delayShowTime != 0)
        {
            isDelayShow = true;
        }
        trans = transform.GetChild(0);
        if (trans != null)
        {
            trans.gameObject.SetActive(false);
            isDelayShow = true;
        }
    }

    void OnEnable()
    {
        if (trans != null)
        {
            trans.gameObject.SetActive(false);
            isDelayShow = true;
            startTime = 0;
        }
    }

    void Update()
    {
        if (isDelayShow)
        {
            // Shows once elapsed time exceeds delayShowTime, so with 0 the child appears on the
            // second Update.
            if ((delayShowTime - startTime) >= 0)
            {
                startTime += Time.deltaTime;
            }
            else
            {
                trans.gameObject.SetActive(true);
                isDelayShow = false;
            }
        }
    }
}
