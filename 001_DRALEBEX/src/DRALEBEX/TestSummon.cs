

/*
 * Pressing E puts entities 101 and 102 on teams 0 and 1, stores their logic transforms, and sets
 * entity 101's hide info to enemy alpha zero and friend alpha one. Pressing Y then moves entity
 * 101 to entity 102's position plus Vec3.left times 2.
 */
namespace DRALEBEX
{
    using UnityEngine;

    public class TestSummon : MonoBehaviour
    {
        public static bool sEnemyFlag = false;
        public KLogicTransform mEnt1;
        public KLogicTransform mEnt2;

        void Update()
        {
            if (Input.GetKeyUp(KeyCode.E))
            {

                KEntityManager allEntitys = KernalCache.Instance.EntitiesManager;
                // Neither entity is null-checked, so both IDs must exist when E is pressed.
                KernalEntity ent1 = allEntitys.FindEntityByID(101);
                KernalEntity ent2 = allEntitys.FindEntityByID(102);
                ent1.Model.SetTeamID(0);
                ent2.Model.SetTeamID(1);
                mEnt1 = ent1.Transform;
                mEnt2 = ent2.Transform;

                KHideInfo hideInfo = ent1.Model.HideInfo;
                KHideInfo hideInfo2 = ent1.Model.HideInfo;
                hideInfo.SetEnemyAlpha(LFixed.zero);
                hideInfo.SetFriendAlpha(LFixed.one);

                hideInfo2.SetEnemyAlpha(LFixed.zero);
                hideInfo2.SetFriendAlpha(LFixed.one);




            }


            if (Input.GetKeyUp(KeyCode.Y))
            {
                // Y depends on mEnt1 and mEnt2 already being set, either by an earlier E press or
                // in the Inspector.
                mEnt1.position = mEnt2.position + Vec3.left * 2;
            }
           

            
            
        }
    }

}
