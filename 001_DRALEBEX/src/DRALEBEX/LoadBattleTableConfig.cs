/*
 * Component on the scene's TableManager object that loads three battle tables a single time.
 * Instance returns the registered component. On first access it adds one to the GameObject named
 * TableManager, or returns null if there is no such object. LoadTable sets a flag and starts a
 * coroutine that reads the skill resource, entity type and power tables, so later calls do
 * nothing.
 */
using UnityEngine;
using System.Collections;

namespace DRALEBEX
{
public class LoadBattleTableConfig  : MonoBehaviour {

    private bool m_isTableLoadEnd;

    public static LoadBattleTableConfig Instance
    {
        get
        {
            // Unity's bool conversion treats a destroyed component as false, so a destroyed
            // instance is replaced by a new AddComponent.
            if (!s_instance)
            {
                GameObject go = GameObject.Find("TableManager");
                if (null == go)
                {
                    return null;
                }
                s_instance = go.AddComponent(typeof(LoadBattleTableConfig)) as LoadBattleTableConfig;
            }
            return s_instance;
        }
    }

    private static LoadBattleTableConfig s_instance = null;

    void Awake()
    {
        // AddComponent runs Awake at once, so s_instance is already set when Instance assigns it.
        s_instance = this;
    }

    public void LoadTable()
    {
        if (m_isTableLoadEnd)
        {
            return;
        }
        // The flag is set before loading starts, so a load that fails is not tried again.
        m_isTableLoadEnd = true;
        StartCoroutine("LoadTableConfig");
    }

    /// <summary>
    /// Only for fight panel is init
    /// 目前只让战斗的场景预加载这两张表，别的场景里需要这两张表的话，需要改成统一加载，放表管理里。
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadTableConfig()
    {
        {
            // ReadTable_Sync finishes before the next loader is created, so all three tables are
            // loaded within the coroutine's first step.
            TBL.X_SkillResConfig.Loader loader = new TBL.X_SkillResConfig.Loader();
            TableManager.Instance.ReadTable_Sync(loader);
        }


        {
            TBL.X_EntityType.Loader loader = new TBL.X_EntityType.Loader();
            TableManager.Instance.ReadTable_Sync(loader);
        }

        {
            TBL.X_Power.Loader loader = new TBL.X_Power.Loader();
            TableManager.Instance.ReadTable_Sync(loader);
        }

        yield return 0;
    }
}
}
