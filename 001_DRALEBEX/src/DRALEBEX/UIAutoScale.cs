/*
 * On Awake, if this object has a CanvasScaler, makes it match height when the aspect adjustment
 * exceeds 1 and width otherwise, including exactly 1.
 */
namespace DRALEBEX {
    using UnityEngine;
    using UnityEngine.UI;
 
    public class UIAutoScale : MonoBehaviour {

	    // Use this for initialization
	    void Awake () {
            CanvasScaler cs = transform.GetComponent<CanvasScaler>();
            if ( cs != null){
                //1136px/640px=1.775   2340px/1080px=2.16 full aspect
                var adjustorAspect = UICanvasManager.Instance.AdjustorAspect;
                if (adjustorAspect > 1)
                {
                    // 1 weights the scaler fully to screen height, 0 fully to width.
                    cs.matchWidthOrHeight = 1f;
                }
                else
                {
                    cs.matchWidthOrHeight = 0f;
                }
            }
	    }
    }

}
