/*
 * On HERO_CREATED, wraps the scene object named "Car" in a ViewEntity with the fixed uid 11. The
 * entity is built inactive, registered in mViewEntities and stored as the view data's car, then
 * CAR_READY is sent. If the view cannot be set up, it logs an error and sends no ready message.
 */
using UnityEngine;
using TBL;

namespace DRALEBEX
{
	public class VCreateCar : VGameSceneComponent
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
			get { return E_VGameSceneComponent.VCreateCar; }
		}

		public override void Dispose()
		{
			if (mDisposed)
			{
				return;
			}

			mDisposed = true;

		}

		public override void OnPipeMsg( int msgType, SimplePipe pipe)
		{
			switch (msgType)
			{
				case VGameScene.E_Msg.HERO_CREATED:
				{
					CreateCarEntity();
					break;
				}


			}
		}

		private void CreateCarEntity()
		{
            VMCache cache = SimpleSingleton<VMCache>.Instance;
			GameViewData viewData = cache.ViewData;
			// The car entity comes from the cache's CarFactory and uses fixed uid 11, alongside
			// the fixed uids 12 and up used for the boss and castles.
			ViewEntity entity = cache.CarFactory.Make();
			entity.SetUid(11);

			var desc = this.InitViewRes(entity);
            if (desc != null)
            {
                desc.GetRenderers();
                desc.GetMaterials();

                entity.SetDesc(desc);

                cache.CarFactory.CreateCtrl(entity);

                // The car starts hidden even though InitViewRes activated its game object.
                entity.SetActive(false);


                viewData.mViewEntities.Add(11, entity);

                viewData.SetCar(entity);
				Scene.Pipe.SendMsg(VGameScene.E_Msg.CAR_READY);
            }else
            {
                Debug.LogError("start create car happen error, because vmcache camp_layout is null, created default");
            }

		}

		/// <summary>
		/// Uses an object already in the scene rather than a pooled prefab. GameObject.Find only
		/// finds active objects, so the Car object must be active when this runs. The object gets a
		/// DescInfo and AudioSource if missing, is detached from its parent and is attached to the
		/// entity. Any exception makes the method return null.
		/// </summary>
		DescInfo InitViewRes(ViewEntity entity)
		{

			try
			{
				VMCache cache = SimpleSingleton<VMCache>.Instance;
				GameObject gobj = null;
				DescInfo descinfo = null;
                gobj = GameObject.Find("Car");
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
                entity.SetGameObject(gobj);
                entity.SetAnim(gobj.GetComponent<Animator>());
                entity.SetTransform(gobj.transform);


                return descinfo;
			}
			catch (System.Exception)
			{
				return null;
			}
		}


		bool mDisposed = false;

		public override void Start()
		{

		}
	}
}
