/*
 * Scene component that polls the view model every frame to drive occupy-point effects, a marker at
 * the escort car's path end, and two battle events. Awake publishes the instance through Current
 * and numbers the points by list position; OccupyPointSignLogic reads that Index. Update compares
 * cached values with the frame's occupy data. It dispatches events or restarts and hides effects
 * only when a cached value changes, and it refreshes per-point progress every frame while set up.
 * Dispose releases the points and the marker effect, and OnDestroy calls it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class OccupyPoints : MonoBehaviour, System.IDisposable
    {
        /// <summary>
        /// List order sets each point's Index and must match the order of PointLastTeamList and
        /// PointProgressList.
        /// </summary>
        public List<OccupyPointLogic> PointsList = new List<OccupyPointLogic>();

        /// <summary>
        /// Path end anchors; index 0 and 1 are chosen by the car's team in UpdateCarPathData.
        /// </summary>
        public List<Transform> PathEndList = new List<Transform>();
        private GameObject PathEndEffect = null;

        private VMOccupyPointsData mOccupyPointsData = null;
        /// <summary>
        /// Last seen Occupy_Team_ID; -1 is the starting value and is never announced.
        /// </summary>
        private int mWinTeamID = -1;
        private bool mSetUp = false;
        private bool mDisposed = false;

        public static OccupyPoints Current { get; private set; }

        private void Awake()
        {
            Current = this;

            if (PointsList.Count > 0)
            {
                for (int i = 0; i < PointsList.Count; i++)
                {
                    var op = PointsList[i];
                    if (op != null)
                    {
                        // Index comes from list position, so reordering PointsList changes which
                        // letter each point shows.
                        op.Index = i;
                        op.HideAllEffect();
                    }
                }
            }
        }

        void Update()
        {
            // Each source is checked in turn, and Update returns quietly until the view data,
            // player and occupy data all exist.
            if(SimpleSingleton<VMCache>.Instance == null)
            {
                return;
            }

            var vm = SimpleSingleton<VMCache>.Instance.ViewData;
            if (vm == null)
                return;

            var player = vm.Player;
            if (player == null)
                return;

            this.mOccupyPointsData = vm.CurFrameBuffer.mSceneData.GetOccupyPointsData();
            if (this.mOccupyPointsData == null)
                return;

            // Runs only after occupy data is present, so the path marker is not refreshed on
            // frames without it.
            UpdateCarPathData();

            // Both events fire once per change of team, not every frame; a change back to -1 is
            // recorded silently.
            if (this.mWinTeamID != this.mOccupyPointsData.Occupy_Team_ID)
            {
                this.mWinTeamID = this.mOccupyPointsData.Occupy_Team_ID;
                if (this.mWinTeamID != -1)
                {
                    E_BattleEvent.sNotifier.DispatchCmdInt("GAME_BOSS_START_CREATE", this.mWinTeamID);
                    E_BattleEvent.sNotifier.DispatchCmdInt("GAME_OCCUPY_RESULT", this.mWinTeamID);
                }
            }

            if (this.mSetUp != this.mOccupyPointsData.Set_Up)
            {
                this.mSetUp = this.mOccupyPointsData.Set_Up;
                // Effects are hidden on a true-to-false edge and restarted on a false-to-true
                // edge.
                if (this.mSetUp == false)
                {
                    for (int i = 0, icnt = PointsList.Count; i < icnt; i++)
                    {
                        PointsList[i].HideAllEffect();
                    }
                }
                else
                {
                    for (int i = 0, icnt = PointsList.Count; i < icnt; i++)
                    {
                        PointsList[i].ReStart();
                    }
                }
            }

            if (this.mSetUp == true)
            {
                // Using the smaller count keeps the loop inside both lists when their lengths
                // differ.
                var minCount = Mathf.Min(this.PointsList.Count, this.mOccupyPointsData.PointLastTeamList.Count);
                for (int i = 0; i < minCount; i++)
                {
                    var opl = PointsList[i];
                    int team = this.mOccupyPointsData.PointLastTeamList[i];
                    // Team 0 takes Point_TeamA_P and any other value takes Point_TeamB_P; for team
                    // 1, point i shows Point_TeamB_P with its own progress entry.
                    float p = team == 0 ? this.mOccupyPointsData.Point_TeamA_P : this.mOccupyPointsData.Point_TeamB_P;
                    opl.ShowEffect(team, p, mOccupyPointsData.PointProgressList[i]);
                }
            }
        }

        private void UpdateCarPathData()
        {
            var targetCar = SimpleSingleton<VMCache>.Instance.ViewData.Car;
            // Needs an active car and at least two path ends; otherwise an existing marker is
            // hidden.
            if(targetCar != null && targetCar.Active && PathEndList.Count > 1)
            {
                // The effect is instantiated once and then reused.
                if(this.PathEndEffect == null)
                {
                    var resLoader = SimpleSingleton<ResManager>.Instance.Load("Scene/Effects/Prefab/map02_zhandian", false);
                    this.PathEndEffect = GameObject.Instantiate(resLoader.mMainAsset) as GameObject;
                }

                // A team 0 car puts the marker on PathEndList[1]; any other team uses
                // PathEndList[0].
                Transform endTrans = targetCar.Model.TeamId == 0 ? this.PathEndList[1] : this.PathEndList[0];

                Transform effTrans = this.PathEndEffect.transform;
                // Reparenting happens only when the anchor changes, so local scale and position
                // are not reset every frame.
                if(effTrans.parent != endTrans)
                {
                    effTrans.SetParent(endTrans);
                    effTrans.localScale = Vector3.one;
                    effTrans.localPosition = Vector3.zero;
                }
                this.PathEndEffect.SetActive2(true);
            }      
            else if(this.PathEndEffect != null)
            {
                this.PathEndEffect.SetActive2(false);
            }      
        }

        public void Dispose()
        {
            // The flag makes a second call, such as OnDestroy after an explicit Dispose, do
            // nothing.
            if (!mDisposed)
            {
                mDisposed = true;
                Current = null;

                if (this.PointsList != null && this.PointsList.Count > 0)
                {
                    var icnt = this.PointsList.Count;
                    for (int i = 0; i < icnt; i++)
                    {
                        var point = this.PointsList[i];
                        if (point != null)
                        {
                            point.TryDispose();
                        }
                    }
                    this.PointsList.Clear();
                }
                this.PointsList = null;
                this.PathEndList = null;
                this.PathEndEffect = this.PathEndEffect.TryDispose();
            }
        }

        void OnDestroy()
        {
            Dispose();
        }
    }
}
