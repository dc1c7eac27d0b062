/*
 * On HERO_CREATED, turns each Transform in BornPos.Current.PowerPoint into a view entity. Each one
 * uses the scene object as it is, gets uid 30 plus its list index and is mapped to hero table row
 * 500003. Its controllers are created, it is registered in mViewEntities and its object is hidden;
 * POWER_POINT is then sent on the pipe.
 */
using System.Collections.Generic;


namespace DRALEBEX
{
    public class VCreatePowerPoint : VGameSceneComponent
    {

        /// <summary>
        /// Overwritten for every point, so after CreatePower it holds the last point's entity. It
        /// stays null if the list is empty.
        /// </summary>
        public ViewEntity entity;
        public override bool HandlePipeMsg
        {
            get { return true; }
        }

        public override bool NeedUpdate
        {
            get { return false; }
        }

        public override E_VGameSceneComponent Type
        {
            get { return E_VGameSceneComponent.VCreatePowerPoint; }
        }

        public override void OnPipeMsg(int msgType, SimplePipe pipe)
        {
            switch (msgType)
            {
                case VGameScene.E_Msg.HERO_CREATED:
                {

                    CreatePower();
                    break;
                }
            }
        }

        void CreatePower()
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            PowerPointEntityFactory vFactory = cache.PowerPointFactory;
            GameViewData viewData = cache.ViewData;
            // Without view data nothing is created and POWER_POINT is not sent.
            if (viewData == null)
            {
                return;
            }

            XDictionary<int, ViewEntity> dic = viewData.mViewEntities;

            List<UnityEngine.Transform> list = BornPos.Current.PowerPoint;
            
            Dictionary<int, int> dic_uid_2_heroid = VMConfig.HeroInfo.Uid2HeroID;

            for (int i = 0, loop = list.Count; i < loop; i++)
            {
                // Uids run from 30, so three points become 30, 31 and 32.
                int uid = 30 + i;

                 entity = vFactory.Make();
                UnityEngine.Transform tf = list[i];
                entity.SetUid(uid);
                entity.SetTransform(tf);

                entity.SetGameObject(tf.gameObject);

                // Dictionary.Add throws on an existing key, so building the points twice into the
                // same Uid2HeroID fails at the first point.
                dic_uid_2_heroid.Add(uid, 500003);

                var desc = DescInfo.GetDescInfo(tf.gameObject);

                entity.SetDesc(desc);

                vFactory.CreateCtrls(entity);

                dic.Add(uid, entity);

                // The scene object itself becomes the entity's view and starts hidden.
                tf.gameObject.SetActive(false);
            }

            Scene.Pipe.SendMsg(VGameScene.E_Msg.POWER_POINT);
        }

        bool mDisposed = false;

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
        }

        public override void Start()
        {

        }
    }
}
