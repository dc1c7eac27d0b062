/*
 * Pressing Q adds buff 150022 to the entity with ID 0, but only when that entity and a current
 * action root both exist, and then fetches that buff from the entity. The buff value 500 is
 * applied twice: once through the BeforeStartBuff callback passed to AddBuff and once on the
 * returned operation.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class TestHelen:MonoBehaviour
    {
        int[] attackerID;

        void BeforeStartBuff(KOpBuff buff)
        {
            buff.SetBuffValue(500, true);
        }

        void AddBuff(int buffID)
        {
            KEntityManager allEntitys = KernalCache.Instance.EntitiesManager;
            // Entity ID 0 is the only target; if no entity has that ID, nothing is added.
            KernalEntity attacker = allEntitys.FindEntityByID(0);
            if(attacker != null)
            {
                KActionRoot current = KActionRoot.Current;
                // With no current action root, the buff is skipped without any message.
                if (current != null)
                {
                    var op = current.AddBuff(buffID, attacker, BeforeStartBuff, null, true);
                    op.SetBuffValue(500, true);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {

            if (Input.GetKeyUp(KeyCode.Q))
            {
                AddBuff(150022);
                KEntityManager allEntitys = KernalCache.Instance.EntitiesManager;
                KernalEntity attacker = allEntitys.FindEntityByID(0);
                if (attacker != null)
                {
                    KOpBuff opBuff = attacker.Model.AllBuffs.GetBuff(150022);
                }

            }

        }

    }
}
