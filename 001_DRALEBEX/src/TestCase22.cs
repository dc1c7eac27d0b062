/*
 * Plays a character's show and idle animations together with their effects. Start reads
 * ModeShowEffectsDesc on the same object. For each effect point in its five lists, it loads the
 * matching effect prefab, parents a hidden instance under the point and keeps it in the list of
 * the same name. OnGUI buttons then start an animator state and restart that list's effects.
 * CommonEffect entries are switched on only if they are off.
 */
using DRALEBEX;
using System.Collections.Generic;
using UnityEngine;

public class TestCase22 : MonoBehaviour
{


    private ModeShowEffectsDesc desc;
    private Animator animator;//animator

    public List<GameObject> ShowEffect = new List<GameObject>();
    public List<GameObject> Idle1Effect = new List<GameObject>();
    public List<GameObject> Idle2Effect = new List<GameObject>();
    public List<GameObject> Idle3Effect = new List<GameObject>();
    public List<GameObject> CommonEffect = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        // Without the descriptor nothing is loaded and all five lists stay empty, so OnGUI shows
        // only the warning button.
        desc = gameObject.GetComponent<ModeShowEffectsDesc>();
        if (null == desc)
        {
            return;
        }
        animator = gameObject.GetComponent<Animator>();
        foreach (GameObject obj in desc.ShowEffect)
        {
            GameObject instance = Load(obj);
            ShowEffect.Add(instance);
        }
        foreach (GameObject obj in desc.Idle1Effect)
        {
            GameObject ins = Load(obj);
            Idle1Effect.Add(ins);
        }
        foreach (GameObject obj in desc.Idle2Effect)
        {
            GameObject ins = Load(obj);
            Idle2Effect.Add(ins);
        }
        foreach (GameObject obj in desc.Idle3Effect)
        {
            GameObject ins = Load(obj);
            Idle3Effect.Add(ins);
        }

        foreach (GameObject obj in desc.CommonEffect)
        {
            GameObject ins = Load(obj);
            CommonEffect.Add(ins);
        }
    }
    /// <summary>
    /// 获取特效路径
    /// </summary>
    private string GetAssetPath(GameObject obj)
    {
        // Worked example: an object named Hero01_Show(Clone) becomes Hero01_Show and then Hero01,
        // giving Effect_SHOW/Hero01/Prefab/<point name>. The effect prefab is looked up under the
        // same name as its attach point.
        var name = this.gameObject.name;
        string path = name.Replace("(Clone)", string.Empty);
        path = path.Split('_')[0];
        path = StringTools.Format("{0}/{1}/Prefab/{2}", UIPanelPrefabPathConfig.Effect_SHOW, path, obj.name);
        return path;
    }
    /// <summary>
    /// 加载特效
    /// </summary>
    private GameObject Load(GameObject effectPoint)
    {
        // A null point logs an error and puts null into the list; the Active methods skip null
        // entries.
        if (null == effectPoint)
        {
            Debug.LogError("挂点为空，请检查脚本挂点！！");
            return null;
        }
        ResLoader resLoader = SimpleSingleton<ResManager>.Instance.Load(GetAssetPath(effectPoint), false);
        // If no asset loaded, the attach point itself is kept in place of an instance, so the
        // buttons toggle the point and everything under it.
        if (null == resLoader.mMainAsset)
        {
            return effectPoint;
        }
        GameObject obj = Instantiate(resLoader.mMainAsset) as GameObject;
        obj.transform.parent = effectPoint.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
        obj.SetActive2(false);//特效实例化之后就自动播放了，所以这里需要先隐藏下，我们通过动画激活控制它的显示与隐藏
        return obj;
    }
    /// <summary>
    /// 播放show动画
    /// </summary>
    private void ActiveShowEffect()
    {
        ShowCommonEffect();
        foreach (GameObject obj in ShowEffect)
        {
            if (null != obj)
            {
                // Switching the object off and then on makes it play again from the start, which
                // is the replay ShowCommonEffect avoids for common effects.
                obj.SetActive2(false);
                obj.SetActive2(true);
            }
        }
    }

    /// <summary>
    /// 那么公共特效没有控制，所以它会受idle状态影响
    /// </summary>
    private void ShowCommonEffect()
    {
        foreach (GameObject obj in CommonEffect)
        {
            if (null != obj)
            {
                if (!obj.gameObject.activeSelf)
                {
                    //如果已经激活了，就不需要激活了，否则它会重新播放一遍
                    obj.SetActive2(true);
                }
            }
        }
    }


    /// <summary>
    /// 播放Idel1动画
    /// </summary>
    private void ActiveIdle1Effect()
    {
        ShowCommonEffect();
        foreach (GameObject obj in Idle1Effect)
        {
            if (null != obj)
            {
                obj.SetActive2(false);
                obj.SetActive2(true);
            }
        }
    }

    void ActiveIdle2Effect()
    {
        ShowCommonEffect();
        foreach (GameObject obj in Idle2Effect)
        {
            if (null != obj)
            {
                obj.SetActive2(false);
                obj.SetActive2(true);
            }
        }
    }

    void ActiveIdle3Effect()
    {
        ShowCommonEffect();
        foreach (GameObject obj in Idle3Effect)
        {
            if (null != obj)
            {
                obj.SetActive2(false);
                obj.SetActive2(true);
            }
        }
    }

    void OnGUI()
    {

        if (desc == null)
        {
            if (GUI.Button(new Rect(200, 60, 400, 70), "请检查ModeShowEffectsDesc脚本有没挂载"))
            {
            }
            return;
        }

        if (GUI.Button(new Rect(200, 60, 150, 70), "PlayShow"))
        {
            // Play restarts the Show state at normalized time 0; layer -1 means the first layer
            // that has that state.
            animator.Play("Show", -1, 0f);
            animator.Update(0f); //手动Update一下，使动作触发后，特效立即见到，否则，会延迟一帧的时间
            ActiveShowEffect();


        }
        if (GUI.Button(new Rect(200, 140, 150, 70), "PlayIdel1"))
        {

            // Idle states cross-fade over 0.2 seconds instead of cutting in, and they are not
            // forced to update at once the way Show is.
            animator.CrossFadeInFixedTime("Idle", 0.2f);
            ActiveIdle1Effect();

        }
        if (GUI.Button(new Rect(200, 220, 150, 70), "PlayIdel2"))
        {
            animator.CrossFadeInFixedTime("Idle2", 0.2f);
            ActiveIdle2Effect();

        }
        if (GUI.Button(new Rect(200, 300, 150, 70), "PlayIdel3"))
        {
            animator.CrossFadeInFixedTime("Idle3", 0.2f);
            ActiveIdle3Effect();

        }

    }
}
