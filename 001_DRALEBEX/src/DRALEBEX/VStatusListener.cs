/*
 * Holds back kernal scene creation until every pipe message type the game mode needs has arrived
 * at least once. Start picks the list of types by game mode, and each OnPipeMsg removes the type
 * it received. When the list first becomes empty, the string map, the kernal scene and the ready
 * flag are set up and VUpdateEntityLogic is added. Start must run before the first message,
 * because mInterestList is null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WWW = UnityEngine.WWW;
using Debug = UnityEngine.Debug;

namespace DRALEBEX
{
    public class VStatusListener : VGameSceneComponent
    {
        public VStatusListener()
        {
            
        }

        bool mReady = false;
        public List<int> mInterestList = null;
        public override bool HandlePipeMsg { get { return true; } }
        /// <summary>
        /// Types may arrive in any order, and a repeated type removes nothing more. Example for
        /// ESCORT_TOWER: after 2, 5 and 1 the list holds only 3, and setup runs when 3 arrives.
        /// mReady makes setup run only once.
        /// </summary>
        public override void OnPipeMsg(int msgType, SimplePipe pipe)
        {
            mInterestList.Remove(msgType);
            if (mInterestList.Count == 0 && mReady == false)
            {
                mReady = true;
                KVStringMap.Create();
                Scene.CreateKernalScene();
                Scene.SetGameModeReady(true);
                Scene.Add<VUpdateEntityLogic>();
            }
        }

        bool mDisposed;

        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
        }

        public override void Start()
        {
            switch (Scene.mCurGameMode)        
            {
                case E_GAME_MODE.TRAINED:
                case E_GAME_MODE.RANDOM_FIGHT:
                case E_GAME_MODE.GEMSTONE_FIGHT:
                case E_GAME_MODE.KING_FIGHT:
                    mInterestList = new List<int>
                    {
                        1,
                        2
                    };
                    break;
                case E_GAME_MODE.ESCORT_CAR:
                case E_GAME_MODE.OCCUPY_CAR:
                case E_GAME_MODE.RANK_OCCUPY_CAR:
                case E_GAME_MODE.GUIDE_OCCUPY_CAR:
                case E_GAME_MODE.SNOW_OCCUPY_CAR:
                case E_GAME_MODE.OCCUPY_CAR_TEST:
                    //怪物潮需要监听怪物数量信息来决定刷怪波次，世界boss模式也需要 
                    mInterestList = new List<int>
                    {
                        1,
                        2,
                        6,
                    };
                    break;
                case E_GAME_MODE.ESCORT_TOWER: 
                    mInterestList = new List<int>
                    {
                        1,
                        2,
                        5,
                        3,
                    };
                    break;
                case E_GAME_MODE.THREE_ESCORT_TOWER: 
                case E_GAME_MODE.RANK_THREE_ESCORT_TOWER:
                    mInterestList = new List<int>
                    {
                        1,
                        2,
                        5,
                        3,
                        4
                    };
                    break;
                case E_GAME_MODE.THREE_ROAD_DESTROY_TOWER: 
                    mInterestList = new List<int>
                    {
                        1,
                        2,
                        7,
                        5,
                    };
                    break;
                // With an empty list the first message of any type completes setup, because
                // removing a type that is not there leaves the count at 0.
                default: 
                    mInterestList = new List<int>();
                    break;
            }
        }

        public override bool NeedUpdate { get { return false; } }
        public override E_VGameSceneComponent Type { get { return E_VGameSceneComponent.VStatusListener; } }
    }
}
