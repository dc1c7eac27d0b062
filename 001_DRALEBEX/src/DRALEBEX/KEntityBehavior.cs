/*
 * Builds the AI for one entity from two sources: an optional per-hero manager tree, and a state
 * machine loaded from an encoded per-game-mode file. Both share one variable container. Update
 * ticks the manager tree only while the state machine is not in its first state, then advances the
 * state machine. If the file could not be loaded, Update does nothing and Reset only resets the
 * manager tree.
 */
using System;
using System.IO;
using LBehaviorTree;
using UnityEngine;

namespace DRALEBEX
{
    public class KEntityBehavior : IDisposable
    {
        private KernalEntity mEntity;

        /// <summary>
        /// Shared by the manager tree and every state and condition tree, so they all read and
        /// write the same variables.
        /// </summary>
        private BTVaribleConsign mBTVaribleConsign;

        private KAiStateMachine stateMachine;//状态机

        private BTree mManagerTree;

        private const string ManagerTreeName = "MANAGER_TREE";

        public KEntityBehavior(KernalEntity entity, int gameModeId)
        {
            mEntity = entity;

            //处理通用数据
            mBTVaribleConsign = new BTVaribleConsign();
            KTreeManager tTreeManager = KernalCache.Instance.TreeManager;
            // The hero's game_model string selects which trees are loaded for this entity.
            string heroName = entity.Model.ConfigData.HeroConfig.game_model;
            mManagerTree = tTreeManager.GetTree(ManagerTreeName, heroName);
            if (mManagerTree != null)
            {
                tTreeManager.AddBasicVariable(mManagerTree, mEntity, mBTVaribleConsign);
            }
            LoadStateMachine(heroName, gameModeId, mBTVaribleConsign);
        }

        /// <summary>
        /// 加载状态机
        /// </summary>
        private void LoadStateMachine(string heroName, int gameModeId, BTVaribleConsign variableConsign)
        {
            string path = DirTool.PersistantPath + "/statemachine" + gameModeId + ".bytes";
            if (!File.Exists(path))
            {
                // Falls back to the mode 2 file when no file exists for the requested mode.
                // Loading gives up only if that file is missing too.
                path = DirTool.PersistantPath + "/statemachine" + 2 + ".bytes";
                if (!File.Exists(path))
                {
                    Debug.LogErrorFormat("找不到游戏模式{0}的状态机文件 {1}", gameModeId, path);
                    return;
                }
            }

            // The file is decoded before deserialization. A null result is logged and leaves the
            // behaviour without a state machine.
            byte[] bytes = Encryption.DecodeFile(path);
            stateMachine = SerializeTool.ReadData<KAiStateMachine>(bytes);
            if (stateMachine != null)
            {
                stateMachine.Init(heroName, mEntity, variableConsign);
            }
            else
            {
                Debug.LogErrorFormat("无法反序列化状态机文件： {0}", path);
            }
        }

        //更新节点
        public void Update()
        {
            if (stateMachine == null)
            {
                return;
            }

            // The manager tree is skipped while the machine sits in its first state, but the
            // machine itself still updates so its conditions can move it out.
            if (!stateMachine.IsSleep)
            {
                if (mManagerTree != null)
                {
                    mManagerTree.Tick();
                }
            }

            stateMachine.Update();
        }

        public void Reset()
        {
            if (mManagerTree != null)
            {
                mManagerTree.Reset();
            }

            if (stateMachine!= null)
            {
                stateMachine.Reset();
            }
        }

        private bool mDisposed;
        public void Dispose()
        {
            // Later calls return early, so the fields are cleared only once.
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            mEntity = null;
            mBTVaribleConsign = null;
            mManagerTree = null;
        }
    }
}
