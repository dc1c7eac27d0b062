/*
 * Reacts to the HERO_CREATED pipe message by building the tower-type entities for the current game
 * mode. In THREE_ROAD_DESTROY_TOWER it builds three towers per side; in every other mode it builds
 * one boss and two castles. Each entity is made by a factory and given a fixed uid. Its uid is
 * mapped to a hero table id in Uid2HeroID, its view object comes from a pooled prefab, and it gets
 * a controller and animation setup. It is then placed at a BornPos point and registered in
 * mViewEntities. Afterwards BOSS_READY or CASTLE_READY is sent on the scene pipe.
 */
using System.Collections.Generic;
using UnityEngine;
using TBL;

namespace DRALEBEX
{
    public class VCreateBossAndCastle : VGameSceneComponent
    {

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
            get { return E_VGameSceneComponent.VCreateBossAndCastle; }
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
        }

        /// <summary>
        /// Only HERO_CREATED is handled, so these entities are built after the heroes, and
        /// CreateCastle can read viewData.Player.
        /// </summary>
        public override void OnPipeMsg(int msgType, SimplePipe pipe)
        {
            switch (msgType)
            {
                case VGameScene.E_Msg.HERO_CREATED:
                    {
                        if(Scene != null && Scene.mCurGameMode == E_GAME_MODE.THREE_ROAD_DESTROY_TOWER)
                        {
                            CreateThreeRoadDestroyTower();
                        }
                        else
                        {
                            CreateBoss();
                            CreateCastle();
                        }
 
                        break;
                    }

            }
        }

        /// <summary>
        /// Builds the boss as uid 12 using hero table row 200001. It is registered, stored as the
        /// view data's boss and left inactive, then BOSS_READY is sent.
        /// </summary>
        private void CreateBoss()
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            GameViewData viewData = cache.ViewData;
            ViewEntity entity = cache.BossFactory.Make();
            entity.SetUid(12);
            VMConfig.HeroInfo.Uid2HeroID.Add(12, 200001);

            TBL.X_Hero.Data.Values config = TBL.X_Hero.Data.map[200001];

            // Requires a pool for the boss prefab in Resname2ObjPool. Without one, InitViewRes
            // returns null and the calls on desc below fail.
            var desc = this.InitViewRes(entity, config);

            desc.GetRenderers();
            desc.GetMaterials();

            entity.SetDesc(desc);

            // Uses boss spawn point 0 from the current BornPos; SetPos does nothing if that point
            // is null.
            Transform trans = BornPos.Current.GetBossPoint(0);
            SetPos(entity, trans);
           

            cache.BossFactory.CreateCtrl(entity);
            VAnimCtrl animCtrl = entity.mVAnimCtrl;
            animCtrl.Init(desc, entity.Anim, false);
            animCtrl.LoadAnimationInfo(config.game_model);

            entity.SetActive(false);


            viewData.mViewEntities.Add(12, entity);

            viewData.SetBoss(entity);
            Scene.Pipe.SendMsg(VGameScene.E_Msg.BOSS_READY);

        }

        /// <summary>
        /// Builds two castles with uids 13 and 14 at bastion points (0,0) and (1,0), leaves them
        /// active, stores them as the castle list and sends CASTLE_READY.
        /// </summary>
        private void CreateCastle()
        {

            VMCache cache = SimpleSingleton<VMCache>.Instance;
            GameViewData viewData = cache.ViewData;
            CastleEntityFactory vFactory = cache.CastleFactory;
            List<ViewEntity> vecCastles = new List<ViewEntity>();

            //base on player's hero
            int uid = viewData.Player.Uid;
            // Side index of the player's own team: 0 for team A, 1 otherwise. A castle whose side
            // index matches is treated as the player's side. For example, a player on team B gives
            // equalNum 1, so GetCastleID gets false for i=0 and true for i=1.
            int equalNum = VMConfig.HeroInfo.VecRecord[uid].IsTeamA ? 0 : 1;

            for (int i = 0, loop = 2; i < loop; i++)
            {
                int index_1 = i == 0 ? 0 : 1;
                Transform trans = BornPos.Current.GetBastionPoint(index_1, 0);

                ViewEntity entity = vFactory.Make();
                entity.SetUid(i + 13);
                viewData.mViewEntities.Add(entity.Uid, entity);
                vecCastles.Add(entity);

                int id = GetCastleID(index_1 == equalNum);
                // Uid2HeroID is a Dictionary, so Add throws if the uid is already present; these
                // fixed uids allow one build per map.
                VMConfig.HeroInfo.Uid2HeroID.Add(entity.Uid, id);

                TBL.X_Hero.Data.Values config = TBL.X_Hero.Data.map[ id ];

                var desc = this.InitViewRes(entity , config );

                desc.GetRenderers();
                desc.GetMaterials();

                entity.SetDesc(desc);
                vFactory.CreateCtrl(entity);

                VAnimCtrl animCtrl = entity.mVAnimCtrl;
                animCtrl.Init(desc, entity.Anim, false);
                animCtrl.LoadAnimationInfo(config.game_model );


                SetPos(entity, trans);

                entity.SetActive(true);
            }

            viewData.SetVecCastles(vecCastles);
            Scene.Pipe.SendMsg(VGameScene.E_Msg.CASTLE_READY);
        }

        /// <summary>
        /// Builds six towers. The first loop places side 0 at bastion points (0,0..2) with uids 24
        /// to 26. The second places side 1 at (1,0..2) with uids 27 to 29. The lane number i is
        /// passed to GetCastleID as index.
        /// </summary>
        public void CreateThreeRoadDestroyTower()
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            GameViewData viewData = cache.ViewData;
            CastleEntityFactory vFactory = cache.CastleFactory;
            List<ViewEntity> vecCastles = new List<ViewEntity>();

            //base on player's hero
            int uid = viewData.Player.Uid;
            int equalNum = VMConfig.HeroInfo.VecRecord[uid].IsTeamA ? 0 : 1;

            for (int i = 0, loop = 3; i < loop; i++)
            {
                int index_1 = 0;
                Transform trans = BornPos.Current.GetBastionPoint(index_1, i);

                ViewEntity entity = vFactory.Make();
                entity.SetUid(i + 24);
                viewData.mViewEntities.Add(entity.Uid, entity);
                vecCastles.Add(entity);

                // With the player on team A (equalNum 0), side 0 at lane 2 gets 300005 + 2 =
                // 300007, and side 1 at lane 2 gets 300008 + 2 = 300010.
                int id = GetCastleID(index_1 == equalNum, i);
                VMConfig.HeroInfo.Uid2HeroID.Add(entity.Uid, id);

                TBL.X_Hero.Data.Values config = TBL.X_Hero.Data.map[id];

                var desc = this.InitViewRes(entity, config);

                desc.GetRenderers();
                desc.GetMaterials();

                entity.SetDesc(desc);
                vFactory.CreateCtrl(entity);

                VAnimCtrl animCtrl = entity.mVAnimCtrl;
                animCtrl.Init(desc, entity.Anim, false);
                animCtrl.LoadAnimationInfo(config.game_model);


                SetPos(entity, trans);

                entity.SetActive(true);
            }

            for (int i = 0, loop = 3; i < loop; i++)
            {
                int index_1 = 1;
                Transform trans = BornPos.Current.GetBastionPoint(index_1,i);

                ViewEntity entity = vFactory.Make();
                entity.SetUid(i + 27);
                viewData.mViewEntities.Add(entity.Uid, entity);
                vecCastles.Add(entity);

                int id = GetCastleID(index_1 == equalNum,i);
                VMConfig.HeroInfo.Uid2HeroID.Add(entity.Uid, id);

                TBL.X_Hero.Data.Values config = TBL.X_Hero.Data.map[id];

                var desc = this.InitViewRes(entity, config);

                desc.GetRenderers();
                desc.GetMaterials();

                entity.SetDesc(desc);
                vFactory.CreateCtrl(entity);

                VAnimCtrl animCtrl = entity.mVAnimCtrl;
                animCtrl.Init(desc, entity.Anim, false);
                animCtrl.LoadAnimationInfo(config.game_model);


                SetPos(entity, trans);

                entity.SetActive(true);
            }

            viewData.SetVecCastles(vecCastles);
            Scene.Pipe.SendMsg(VGameScene.E_Msg.CASTLE_READY);

        }

        /// <summary>
        /// Chooses the hero table id by game mode. The flag picks between the two ids of each mode,
        /// and index offsets the ids only in THREE_ROAD_DESTROY_TOWER. It returns 0 when Scene is
        /// null or the mode is not listed.
        /// </summary>
        private int GetCastleID(bool teamA,int index = 0)
        {
            if(Scene != null)
            {
                switch( Scene.mCurGameMode)
                {
                    case E_GAME_MODE.ESCORT_TOWER:
                    {
                        return teamA? 300002:300001;
                    }
                    case E_GAME_MODE.RANK_THREE_ESCORT_TOWER:
                    case E_GAME_MODE.THREE_ESCORT_TOWER:
                    {
                        return teamA? 300003:300004;
                    }
                    case E_GAME_MODE.THREE_ROAD_DESTROY_TOWER:
                    {
                        return teamA ? (300005 + index) : (300008 + index);
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// Looks up an object pool by the prefab path. If one exists, it takes an object, activates
        /// it, and adds a DescInfo and an AudioSource if they are missing. It then detaches the
        /// object from its parent and attaches it, its Animator and its transform to the entity.
        /// With no pool it returns null and leaves the entity untouched; any exception also yields
        /// null.
        /// </summary>
        DescInfo InitViewRes(ViewEntity entity, TBL.X_Hero.Data.Values config)
        {
            string resname = GetResPath(config);

            try
            {
                VMCache cache = SimpleSingleton<VMCache>.Instance;
                XDictionary<string, XPool<GameObject>> resname_pools = cache.Resname2ObjPool;
                XPool<GameObject> pool = null;
                GameObject gobj = null;
                DescInfo descinfo = null;
                if (resname_pools.TryGetValue(resname, out pool))
                {
                    gobj = pool.Get();
                    gobj.SetActive2(true);

                    descinfo = DescInfo.GetDescInfo(gobj);
                    if (null == descinfo)
                    {
                        descinfo = gobj.AddComponent<DescInfo>();
                    }

                    if (null == descinfo.mAudioSource)
                    {
                        descinfo.mAudioSource = gobj.AddComponent<AudioSource>();
                    }

                    gobj.transform.SetParent(null);
                    entity.SetGameObject( gobj);
                    entity.SetAnim(gobj.GetComponent<Animator>());
                    entity.SetTransform(gobj.transform);

                }


                return descinfo;
            }
			catch (System.Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// Always uses skin variant V1. For example, game_model "M" with quality string "Q" gives
        /// "Character/M/Prefab/M_Game_Q_V1".
        /// </summary>
        string GetResPath(TBL.X_Hero.Data.Values config)
        {
            string game_model = config.game_model;
            return string.Format("Character/{0}/Prefab/{1}_Game_{2}_V1", game_model, game_model, GameConfig.GetHeroModelQualityStr());
        }

        /// <summary>
        /// Moves the entity under the target's parent and copies the target's world position and
        /// rotation. A null entity or target does nothing.
        /// </summary>
        void SetPos(ViewEntity entity, Transform targetTf)
        {

            if (entity == null || targetTf == null)
            {
                return;
            }

            Transform tf = entity.mTransform;
            tf.SetParent(targetTf.parent);
            tf.position = targetTf.position;
            tf.rotation = targetTf.rotation;
        }

        bool mDisposed = false;

        public override void Start()
        {

        }
    }
}
