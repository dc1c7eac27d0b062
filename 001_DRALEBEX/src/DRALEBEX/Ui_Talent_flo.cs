/*
 * Flies three effect objects along arcs from local x 144 toward 950 after ActiveEffect is called,
 * then spawns a hit effect on the player. Start records the first object's local position as the
 * shared rest point. ActiveEffect shows the objects and raises canFlyThisEffect, and Update then
 * moves them every frame while the flag is set. All three share the timer in smoothTime[0] but
 * finish their arcs at 0.3, 0.4 and 0.5 seconds. Once the timer reaches 0.5, the hit prefab is
 * instantiated and ResetFlowEffect puts everything back at rest.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class Ui_Talent_flo : MonoBehaviour
    {
        /// <summary>
        /// smoothTime[0] is the elapsed-time clock all three objects read.
        /// </summary>
        float[] smoothTime = new float[3];
        float[] mEffectPosx = new float[3];//当前移动圆心点

        float mEffectPosy = 0f;//当前移动圆心点
        float mEffectPosy2 = 0f;//当前移动圆心点
        float mEffectPosy3 = 0f;//当前移动圆心点

        private Vector3 mEffectFirstLocalPos = Vector3.zero;//初始默认圆心点,

        public GameObject mUi_Talent_hit;
        GameObject obj;
        public GameObject[] ui_Talent_Flo = new GameObject[3];
        public bool canFlyThisEffect=false;
        void Start()
        {
            // ui_Talent_Flo[0] must be assigned before Start; its position is where the objects
            // return on reset.
            mEffectFirstLocalPos = ui_Talent_Flo[0].transform.localPosition;
            mEffectPosy = mEffectFirstLocalPos.y;
            mEffectPosy2 =mEffectFirstLocalPos.y;
            mEffectPosy3 = mEffectFirstLocalPos.y;
        }
        public void  ActiveEffect()
        {
            // Particles are shown here, and the flight starts on the next Update.
            canFlyThisEffect=true;
            ui_Talent_Flo[0].SetActive2(true);
            ui_Talent_Flo[1].SetActive2(true);
            ui_Talent_Flo[2].SetActive2(true);
        }

        void Update()
        {
            UpdateEffectPos();
        }
        void UpdateEffectPos()
        {
            if (canFlyThisEffect)
            {
                if (smoothTime[0] < 0.5f)
                {
                    smoothTime[0] += Time.deltaTime;
                    if (smoothTime[0] < 0.3f)
                    {
                        // At 0.15 s, x is 144 + 806 × 0.5 = 547 and y peaks 100 above the rest
                        // height. Past 0.3 s this branch stops, so the object holds its last-frame
                        // position, short of 950.
                        mEffectPosx[0] = 144f + 806f * (smoothTime[0] / 0.3f);
                        mEffectPosy = mEffectFirstLocalPos.y + 100f * (Mathf.Sin(smoothTime[0] / 0.3f * Mathf.PI));
                   
                    }
                    if (smoothTime[0] < 0.4f)
                    {
                        mEffectPosx[1] = 144f + 806f * (smoothTime[0] / 0.4f);
                        // Same path stretched to 0.4 s, but dipping 100 below the rest height.
                        mEffectPosy2 = mEffectFirstLocalPos.y + -100f * (Mathf.Sin(smoothTime[0] / 0.4f * Mathf.PI));
                 
                    }
                    // Slowest object: a 50-unit rise spread over the full 0.5 s.
                    mEffectPosx[2] = 144f + 806f * (smoothTime[0] / 0.5f);
                    mEffectPosy3 = mEffectFirstLocalPos.y + 50f * (Mathf.Sin(smoothTime[0] / 0.5f * Mathf.PI));

                    // All three take object 0's current z.
                    float mEffectPosz1 = ui_Talent_Flo[0].transform.localPosition.z;
                    ui_Talent_Flo[0].transform.localPosition = new Vector3(mEffectPosx[0], mEffectPosy, mEffectPosz1);
                    ui_Talent_Flo[1].transform.localPosition = new Vector3(mEffectPosx[1], mEffectPosy2, mEffectPosz1);
                    ui_Talent_Flo[2].transform.localPosition = new Vector3(mEffectPosx[2], mEffectPosy3, mEffectPosz1);
                }
                else
                {
                    // Resetting clears canFlyThisEffect, so the hit effect spawns once per
                    // activation.
                    obj = GameObject.Instantiate(mUi_Talent_hit) as GameObject;
                    // Reset activates obj, so it must come after Instantiate.
                    ResetFlowEffect();
                    if (obj != null)
                    {
                        GameViewData tempDt = SimpleSingleton<VMCache>.Instance.ViewData;
                        if(tempDt!= null && tempDt.Player != null)
                        {
                            if(tempDt.Player.mTransform != null)
                            {
                                // The hit effect sits one unit above the player's origin; without
                                // a player transform it stays unparented.
                                obj.transform.parent = tempDt.Player.mTransform;
                                obj.transform.localPosition = new Vector3(0, 1f, 0);
                            }
                        }
                    }
                }
            }  
        }

        void ResetFlowEffect()
        {
            canFlyThisEffect = false;
            smoothTime[0] = 0f;
            mEffectPosy = mEffectFirstLocalPos.y;
            mEffectPosy2 = mEffectFirstLocalPos.y;
            mEffectPosy3 = mEffectFirstLocalPos.y;
            for (int i = 0; i < 3; i++)
            {
                ui_Talent_Flo[i].transform.localPosition = mEffectFirstLocalPos;
                ui_Talent_Flo[i].SetActive2(false);
            }
            obj.SetActive2(true);
        }
    }
}
