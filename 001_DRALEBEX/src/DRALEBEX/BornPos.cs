/*
 * Holds a scene's spawn points and related objects, set in the inspector, and exposes itself
 * through a static Current. Awake groups the six per-team spawn lists into a dictionary keyed by
 * team number, dropping empty lists; GetBastionPoint and GetBossPoint look up single points by
 * index. Dispose, reached from OnDestroy or called directly, clears Current and releases the lists
 * once.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    public class BornPos : MonoBehaviour , IDisposable
    {
        /// <summary>
        /// Set in Awake and cleared in Dispose; only the last instance to awake is reachable
        /// through it.
        /// </summary>
        public static BornPos Current
        {
            get;
            private set;
        }
        /// <summary>
        /// Maps a team key to its spawn groups. Built in Awake; each key gets only the non-empty
        /// teamN lists in order 0, 1, 2, so group indexes shift when a list is empty.
        /// </summary>
        private System.Collections.Generic.Dictionary<int , System.Collections.Generic.List<System.Collections.Generic.List<Transform> >> mALLBronPosList;

        void Awake()
        {
            Current = this;
            mALLBronPosList = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<System.Collections.Generic.List<Transform>>>();

            // Key 1 collects the teamA lists and key 0 the teamB lists.
            mALLBronPosList[0] = new System.Collections.Generic.List<System.Collections.Generic.List<Transform>>();
            mALLBronPosList[1] = new System.Collections.Generic.List<System.Collections.Generic.List<Transform>>();

            // If teamA0 is empty and teamA1 and teamA2 are not, key 1 holds [teamA1, teamA2] and
            // teamA1 sits at index 0.
            if (teamA0.Count > 0)
            {
                mALLBronPosList[1].Add(teamA0);
            }
            if (teamA1.Count > 0)
            {
                mALLBronPosList[1].Add(teamA1);
            }
            if (teamA2.Count > 0)
            {
                mALLBronPosList[1].Add(teamA2);
            }

            if (teamB0.Count > 0)
            {
                mALLBronPosList[0].Add(teamB0);
            }
            if (teamB1.Count > 0)
            {
                mALLBronPosList[0].Add(teamB1);
            }
            if (teamB2.Count > 0)
            {
                mALLBronPosList[0].Add(teamB2);
            }

        }

        /// <summary>
        /// Whether each of these lists joins mALLBronPosList is decided once in Awake by its Count
        /// at that moment.
        /// </summary>
        public System.Collections.Generic.List<Transform> teamA0;
        public System.Collections.Generic.List<Transform> teamB0;

        public System.Collections.Generic.List<Transform> teamA1;
        public System.Collections.Generic.List<Transform> teamB1;

        public System.Collections.Generic.List<Transform> teamA2;
        public System.Collections.Generic.List<Transform> teamB2;

        public System.Collections.Generic.List<DescInfo> GateAList = new System.Collections.Generic.List<DescInfo>();
        public System.Collections.Generic.List<DescInfo> GateBList = new System.Collections.Generic.List<DescInfo>();
		//用于看不见物体还会生成怪物的传送门的配置
		public System.Collections.Generic.List<GameObject> UnVanishGateAList0 = new System.Collections.Generic.List<GameObject>();
		public System.Collections.Generic.List<GameObject> UnVanishGateAList1 = new System.Collections.Generic.List<GameObject>();
		public System.Collections.Generic.List<GameObject> UnVanishGateAList2 = new System.Collections.Generic.List<GameObject>();
		public System.Collections.Generic.List<GameObject> UnVanishGateBList0 = new System.Collections.Generic.List<GameObject>();
		public System.Collections.Generic.List<GameObject> UnVanishGateBList1 = new System.Collections.Generic.List<GameObject>();
		public System.Collections.Generic.List<GameObject> UnVanishGateBList2 = new System.Collections.Generic.List<GameObject>();
        public System.Collections.Generic.List<Transform> BastionBornA = new System.Collections.Generic.List<Transform>();
        public System.Collections.Generic.List<Transform> BastionBornB = new System.Collections.Generic.List<Transform>();
        public System.Collections.Generic.List<Transform> BossBorn = new System.Collections.Generic.List<Transform>();

        public System.Collections.Generic.List<GameObject> TeamABarrier = new System.Collections.Generic.List<GameObject>();
        public System.Collections.Generic.List<GameObject> TeamBBarrier = new System.Collections.Generic.List<GameObject>();

        public System.Collections.Generic.List<Transform> SupplyBornA = new System.Collections.Generic.List<Transform>();
        public System.Collections.Generic.List<Transform> SupplyBornB = new System.Collections.Generic.List<Transform>();
        public System.Collections.Generic.List<Transform> PowerPoint = new System.Collections.Generic.List<Transform>();

        public VCliffUnit[] CliffInfo;

		public System.Collections.Generic.List<VBuildingCtrl> BuildingInfo = new System.Collections.Generic.List<VBuildingCtrl>();
        void Update()
        {
            

        }

        
        void OnDestroy()
        {
            Dispose();
        }
        /// <summary>
        /// teamID 0 selects BastionBornA and any other value BastionBornB; an index at or past the
        /// end returns null.
        /// </summary>
        public Transform GetBastionPoint( int teamID , int idx )
        {
            var list = teamID == 0 ? BastionBornA : BastionBornB;
            if (idx < list.Count)
            {
                return list[idx];
            }
            return null;
        }

        /// <summary>
        /// Returns null when idx is at or past the end of BossBorn.
        /// </summary>
        public Transform GetBossPoint(int idx)
        {
            if (idx < BossBorn.Count)
            {
                return BossBorn[idx];
            }
            return null;
        }      
        bool mDisposed = false;
		/// <summary>
		/// Guarded by mDisposed so the releases run once even though OnDestroy also calls it.
		/// </summary>
		public virtual void Dispose()
		{
            if( mDisposed )
                return;
            mDisposed = true;
			Current = null;

			// Each field is replaced by what TryDispose returns; CliffInfo and PowerPoint are left
			// as they are.
			mALLBronPosList = mALLBronPosList.TryDispose();
			teamA0 = teamA0.TryDispose();
			teamB0 = teamB0.TryDispose();
			teamA1 = teamA1.TryDispose();
			teamB1 = teamB1.TryDispose();
			teamA2 = teamA2.TryDispose();
			teamB2 = teamB2.TryDispose();
			GateAList = GateAList.TryDispose();
			GateBList = GateBList.TryDispose();
			UnVanishGateAList0 = UnVanishGateAList0.TryDispose();
			UnVanishGateAList1 = UnVanishGateAList1.TryDispose();
			UnVanishGateAList2 = UnVanishGateAList2.TryDispose();
			UnVanishGateBList0 = UnVanishGateBList0.TryDispose();
			UnVanishGateBList1 = UnVanishGateBList1.TryDispose();
			UnVanishGateBList2 = UnVanishGateBList2.TryDispose();
			BastionBornA = BastionBornA.TryDispose();
			BastionBornB = BastionBornB.TryDispose();
			BossBorn = BossBorn.TryDispose();
			TeamABarrier = TeamABarrier.TryDispose();
			TeamBBarrier = TeamBBarrier.TryDispose();
			SupplyBornA = SupplyBornA.TryDispose();
			SupplyBornB = SupplyBornB.TryDispose();
			BuildingInfo =BuildingInfo.TryDispose();
		}
    }
}
