/*
 * Test harness for buffs and hiding. OnGUI shows the static Count when it is zero or more.
 * Releasing Q clears si and adds buff 190017 to entity 0 through KActionRoot.Current. Releasing Y
 * sets entity 9's enemy alpha to fixed-point 0.
 */
using UnityEngine;

public class TestCase : MonoBehaviour
{
    /// <summary>
    /// At -1 the label is hidden; any value of 0 or more is drawn.
    /// </summary>
    public static int Count = -1;

    void OnGUI()
    {
        if(Count >= 0)
            GUI.TextField(new Rect(300, 300, 200, 100), "hideInfoCount:" + Count);
    }

    private int[] attackerID;
    private DRALEBEX.KSkillInfo si;
    void BeforeStartBuff(DRALEBEX.KOpBuff buff)
    {
        if (si != null)
        {
            buff.SetSkillInfo(si);
        }
    }

    void AddBuff(int buffID)
    {
        DRALEBEX.KEntityManager EntitiesManager = DRALEBEX.KernalCache.Instance.EntitiesManager;

        DRALEBEX.KernalEntity kKernalIndicator = EntitiesManager.FindEntityByID(0);
        if (kKernalIndicator != null)
        {
            DRALEBEX.KActionRoot actionRoot = DRALEBEX.KActionRoot.Current;
            if (actionRoot != null)
            {
                // When si is null, no pre-start callback is passed; otherwise BeforeStartBuff
                // gives si to the buff first. Q clears si just before calling, so the call from
                // Update takes the null branch.
                if (si == null)
                {
                    actionRoot.AddBuff(buffID, kKernalIndicator, null, null, true);
                }
                else
                {
                    actionRoot.AddBuff(buffID, kKernalIndicator, BeforeStartBuff, null, true);
                }
            }
        }
    }

    //测试显示隐藏逻辑
    void Update()
    {
        if (UnityEngine.Input.GetKeyUp(KeyCode.Q))
        {
            si = null;
            AddBuff(190017);
        }

        if (UnityEngine.Input.GetKeyUp(KeyCode.Y))
        {
            DRALEBEX.KernalEntity kKernalIndicator = DRALEBEX.KernalCache.Instance.EntitiesManager.FindEntityByID(9);
            kKernalIndicator.Model.HideInfo.SetEnemyAlpha(DRALEBEX.Fix.ToFix(0));
        }
    }
}
