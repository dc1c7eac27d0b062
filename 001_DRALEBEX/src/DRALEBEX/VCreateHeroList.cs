/*
 * Builds the match heroes once resources are ready. On RES_READY it loads the UI, creates a view
 * entity for each hero record in VMConfig.HeroInfo.VecRecord, and then sends HERO_CREATED. The
 * boss/castle, buff, car and power point creators wait for that message. Each hero's uid is its
 * index in VecRecord. It is placed at the next free spawn point of its team, gets its summons
 * reserved first, and is tinted according to whether it is on the player's camp. CreateGuideEnemy
 * builds one more hero from TempRecord on demand.
 */
using System.Collections.Generic;
using UnityEngine;
using TBL;

namespace DRALEBEX
{
	public class VCreateHeroList : VGameSceneComponent
	{
		/// <summary>
		/// colTeamate and colEnemies hold the same RGBA values, so the teammate flag passed to
		/// SetShaderColor does not change the resulting colour.
		/// </summary>
		private static readonly Color colTeamate = new Color(0 / 255f, 204f / 255f, 255f / 255f, 255f / 255f);
		private static readonly Color colEnemies = new Color(0 / 255f, 204f / 255f,	255f / 255f, 255f / 255f);
		private const string PROPERTY = "_BackColor";


		public override bool NeedUpdate
		{
			get { return false; }
		}

		public override E_VGameSceneComponent Type
		{
			get { return E_VGameSceneComponent.VCreateHeroList; }
		}

		public override bool HandlePipeMsg
		{
			get { return true; }
		}

		public override void OnPipeMsg( int msgType, SimplePipe pipe)
		{
			switch (msgType)
			{
				case VGameScene.E_Msg.RES_READY:
				{
					CreateHeros();
					break;
				}
			}
		}

		/// <summary>
		/// HERO_CREATED is sent only after all heroes are registered, so listeners can already read
		/// the player and the hero records.
		/// </summary>
		private void CreateHeros()
		{
            Uimanager.Ins.LoadUIRes();
			if (GameConfig.bDisableBattleUI)
			{
				UICanvasManager.Instance.DisableShowBattleUI();
			}

			CreatePVPTeam();

			Scene.Pipe.SendMsg(VGameScene.E_Msg.HERO_CREATED);
		}

        void CreatePVPTeam()
        {
            var phinfo = VMConfig.HeroInfo;

            if (phinfo == null)
            {
                return;
            }

            var vec_info_matchhero = phinfo.VecRecord;

            VMCache cache = SimpleSingleton<VMCache>.Instance;
            GameViewData viewdata = cache.ViewData;

            XDictionary<int, ViewEntity> dic = viewdata.mViewEntities;
            List<Transform> list = null;
            BornPos bp = BornPos.Current;
            int campA = 0;
            int campB = 0;
            int playerCamp = 0;

            // Finds the camp of the record marked as the player. If no record is marked,
            // playerCamp stays 0, which is team A.
            for (int j = 0,max = vec_info_matchhero.Count; j < max; j++)
            {
                if(vec_info_matchhero[j].IsPlayer)
                {
                    playerCamp = vec_info_matchhero[j].IsTeamA? 0:1;
                    break;
                }
            }

            for (int j = 0,max = vec_info_matchhero.Count;
                        j < max; 
                        j++)
            {

                var info = vec_info_matchhero[j];

                list = info.IsTeamA ? bp.teamA0 : bp.teamB0;

                // idx counts heroes of the same team so far, starting at 0. For records A, B, A
                // the indexes are 0, 0 and 1, each taken from that team's own spawn list.
                int idx = 0;
                if (info.IsTeamA)
                {
                    campA++;
                    idx = campA - 1;
                }
                else
                {
                    campB++;
                    idx = campB - 1;
                }

                // A hero beyond the number of spawn points for its team is skipped, but its record
                // index is still used up as a uid.
                if (list.Count > idx)
                {
                    ViewEntity entity = null;
                    if (info.IsPlayer)
                    {
                        // The player entity comes from PlayerFactory and is set as the view data's
                        // player before the rest of its setup.
                        entity = cache.PlayerFactory.Make();
                        cache.ViewData.SetPlayer(entity);
                    }
                    else
                    {
                        entity = cache.HeroFactory.Make();
                    }

                    entity.SetUid(j);
                    // A record without BattleInfo returns from the whole method. No later record
                    // is built, and this entity is not added to dic.
                    if (null == info.BattleInfo)
                    {
                        return;
                    }

                    uint heroID = info.BattleInfo.hero_id;
                    string resname = GetHeroResPath(info.BattleInfo);
                    TBL.X_Hero.Data.Values config = TBL.X_Hero.Data.map[(int)heroID];
                    if(!VMConfig.HeroInfo.Uid2HeroID.ContainsKey(j))
                    {
                        VMConfig.HeroInfo.Uid2HeroID.Add(j,(int)heroID);
                    }

                    int campIndex = vec_info_matchhero[j].IsTeamA ? 0 : 1;
                    // Summons are reserved before the owner's own view is loaded. Their tint
                    // depends on whether the owner's camp equals the player's camp.
                    this.CreateSummonEntities(entity, info.BattleInfo, j, campIndex == playerCamp);

                    DescInfo desc = DescInfo.InitResView(resname, entity);

                    desc.GetRenderers();
                    desc.GetMaterials();

                    entity.SetDesc(desc);

                    VAnimCtrl animCtrl = entity.CreateVAmimCtrl();
                    animCtrl.Init(desc, entity.Anim, false);
                    animCtrl.LoadAnimationInfo(config.game_model);
                    
                    dic.Add(entity.Uid, entity);

                    SetPos(entity, list[idx]);

                    entity.SetActive(true);


					SetShaderColor(entity.mGameObject, campIndex == playerCamp);

                    // The factory's entity components are set up last, after the entity is
                    // registered, placed and activated.
                    if (info.IsPlayer)
                    {
                        cache.PlayerFactory.InitEntityComponent(entity);

                    }else
                    {
                        cache.HeroFactory.InitEntityComponent(entity);
                         
                    }
                }
            }
        }

        /// <summary>
        /// Returns the entity for TempRecord.ID if one is already registered. Otherwise it builds
        /// it like a match hero at the given parent's pose, but without summons or a tint. It
        /// returns null when there is no TempRecord.
        /// </summary>
        public ViewEntity CreateGuideEnemy(Transform parent)
        {
            var config = VMConfig.HeroInfo.TempRecord;
            if(config!= null)
            {
                var viewEntity = SimpleSingleton<VMCache>.Instance.ViewData.GetViewEntity(config.ID);
                if (viewEntity == null)
                {
                    viewEntity = SimpleSingleton<VMCache>.Instance.HeroFactory.Make();
                    viewEntity.SetUid(config.ID);
                    uint heroID = config.BattleInfo.hero_id;
                    string resname = GetHeroResPath(config.BattleInfo);
                    TBL.X_Hero.Data.Values data = TBL.X_Hero.Data.map[(int)heroID];
                    if (!VMConfig.HeroInfo.Uid2HeroID.ContainsKey(config.ID))
                    {
                        VMConfig.HeroInfo.Uid2HeroID.Add(config.ID, (int)heroID);
                    }
                
                    DescInfo desc = DescInfo.InitResView(resname, viewEntity);

                    desc.GetRenderers();
                    desc.GetMaterials();

                    viewEntity.SetDesc(desc);

                    VAnimCtrl animCtrl = viewEntity.CreateVAmimCtrl();
                    animCtrl.Init(desc, viewEntity.Anim, false);
                    animCtrl.LoadAnimationInfo(data.game_model);

                    SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities.Add(viewEntity.Uid, viewEntity);
   
                    SetPos(viewEntity, parent);

                    viewEntity.SetActive(true);

                    SimpleSingleton<VMCache>.Instance.HeroFactory.InitEntityComponent(viewEntity);

                }

                return viewEntity;
            }


            return null;
        }

        /// <summary>
        /// Counts how many of the first three summon ids are positive and then reads
        /// summon[0..count-1], so positive ids must come first. Uids start at cmNum = 100 + heroUID
        /// × 10 × summon.Length, plus 10 per summon type. With three summon slots, hero uid 2 gives
        /// 160 for the first type and 170 for the second. The base uid, type id and
        /// summonPreCount[j] entities are then reserved through MakeReserved.
        /// </summary>
        void CreateSummonEntities(ViewEntity owner, proto.PbBattleGameRole r, int heroUID, bool teamate)
        {
            uint heroID = r.hero_id;
            uint skinID = r.skin_id;
            // 1111取skin的最后两位 
            skinID %= 100;
            // A skin id ending in 00, such as 1200, maps to variant 1.
            skinID = skinID == 0 ? 1 : skinID;
            TBL.X_Hero.Data.Values data = TBL.X_Hero.Data.map[(int)heroID];
           

            XDictionary<int, ViewEntity> dic = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities;

            int summonCount = 0;
            if (data.summon[0] > 0)
            {
                ++summonCount;
            }
            if (data.summon[1] > 0)
            {
                ++summonCount;
            }
            if (data.summon[2] > 0)
            {
                ++summonCount;
            }

            int cmNum = 100 + heroUID * 10 * data.summon.Length;
            if (summonCount > 0)
            {
                ViewEntity.SummonMap map = owner.CreateSummonSet();
                for (int j = 0; j < summonCount; j++)
                {
                    int subHeroId = data.summon[j];
                    TBL.X_Hero.Data.Values subData = TBL.X_Hero.Data.map[subHeroId];
                    int count = data.summonPreCount[j];
                    int sunUID = cmNum + 10 * j;
                    ViewEntity.SummonList list =  map.AddList(subHeroId);
                    list.MakeReserved(subHeroId, count, sunUID);
                    for (int k = 0, max = count; k < max; k++)
                    {
                        ViewEntity entity = list[k];
                        if(!VMConfig.HeroInfo.Uid2HeroID.ContainsKey(entity.Uid))
                        {
                            VMConfig.HeroInfo.Uid2HeroID.Add(entity.Uid, subData.id);
                        }
                        entity.SetOwnerOfSummon(owner);

                        this.InitSummonEntityView(entity, subData, skinID, teamate);

                    }
                }
            }
        }

        /// <summary>
        /// Builds the summon's prefab path with the skin number. For a skin other than 1, it loads
        /// that path, and if the load returns a loader with no main asset, it swaps the last
        /// character for 1, so "..._V5" becomes "..._V1". The object is then taken from the
        /// matching pool, kept inactive and attached to the entity with its DescInfo and, if
        /// present, an Animator-driven controller.
        /// </summary>
        void InitSummonEntityView(ViewEntity entity, TBL.X_Hero.Data.Values record, uint skinID, bool teamate)
        {

            VMCache cache = SimpleSingleton<VMCache>.Instance;
			XDictionary<string, XPool<GameObject>> resname_pools = cache.Resname2ObjPool;
			string game_model = record.game_model;
			string resname = string.Empty;
            string model = game_model;
            resname = string.Format("{0}{1}/Prefab/{2}_Game_{3}_V{4}", "Character/", model, game_model, GameConfig.GetHeroModelQualityStr(), skinID);
            if (skinID != 1)
			    {
				      ResLoader rl = SimpleSingleton<ResManager>.Instance.Load(resname);
				      if (rl != null && rl.mMainAsset == null)
				    	  {
					    	resname = resname.Substring(0, resname.Length - 1);
						    resname += "1";
					    }
			    }

			XPool<GameObject> pool = null;
			GameObject gobj = null;
			DescInfo descinfo = null;
			// If no pool exists under the final path, or the pool returns null, the entity is left
			// without a view object.
			if (resname_pools.TryGetValue(resname,out pool))
			{
				gobj = pool.Get();
				if (gobj == null)
				{
					return;
				}
                gobj.SetActive2(false);

				descinfo = DescInfo.GetDescInfo(gobj);
				if (null == descinfo)
				{
					descinfo = gobj.AddComponent<DescInfo>();
				}

				descinfo.GetRenderers();
				descinfo.GetMaterials();


				entity.SetDesc(descinfo);

				gobj.transform.SetParent(null);
				Animator anim = gobj.GetComponent<Animator>();
				if (null != anim)
				{
					entity.SetAnim(anim);
					VAnimCtrl vAnimCtrl = entity.CreateVAmimCtrl();
					vAnimCtrl.Init(descinfo, entity.Anim, true);
					vAnimCtrl.LoadAnimationInfo(record.game_model);
				}
            entity.SetTransform(gobj.transform);
            entity.SetGameObject(gobj);

            entity.CreateVDetailCtrl();
            SetShaderColor(gobj,  teamate);
            }

   
        }

        /// <summary>
        /// Applies the colour to the PROPERTY shader property of the renderers found under the
        /// object.
        /// </summary>
        void SetShaderColor(GameObject go, bool teamate)
		{
			Renderer[] rds = go.GetComponentsInChildren<Renderer>();
			rds.ChangeColor(PROPERTY, teamate ? colTeamate : colEnemies);
		}

		/// <summary>
		/// Keeps the last two digits of the skin id, with 00 mapped to 1. For example, model "M",
		/// quality "Q" and skin 1203 give "Character/M/Prefab/M_Game_Q_V3".
		/// </summary>
		string GetHeroResPath(proto.PbBattleGameRole r)
		{
			string resname = string.Empty;
			uint heroID = r.hero_id;
			uint skinID = r.skin_id;
			TBL.X_Hero.Data.Values data = TBL.X_Hero.Data.map[(int)heroID];
			string game_model = data.game_model;
			// 1111取skin的最后两位 
			skinID %= 100;
			skinID = skinID == 0 ? 1 : skinID;
			resname = string.Format("Character/{0}/Prefab/{0}_Game_{1}_V{2}", game_model, GameConfig.GetHeroModelQualityStr(), skinID);

			return resname;
		}



        /// <summary>
        /// Same placement as the boss creator's SetPos, but without its null checks; both arguments
        /// must be non-null.
        /// </summary>
        public void SetPos(ViewEntity entity, Transform targetTf)
        {

            Transform tf = entity.mTransform;
            tf.SetParent(targetTf.parent);
            tf.position = targetTf.position;
            tf.rotation = targetTf.rotation;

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
