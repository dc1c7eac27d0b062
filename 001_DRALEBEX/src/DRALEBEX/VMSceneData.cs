/*
 * Base view model for a scene's per-frame state, extended by the game-mode-specific scene data
 * classes. CopyFrom pulls pause state, game time, battle flags, active buffs and fog-of-war
 * position revealers from the kernel. Encode writes them to a binary stream and Decode reads them
 * back in the same order, and subclasses call these base methods first, then append their own
 * fields. Subclass constructors set GameMode through SetGameMode. GetOccupyPointsData and
 * GetAutoGatesData return null here; subclasses that carry occupy-point data override the first.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace DRALEBEX
{
    public class VMSceneData : EventData
    {
        public int GameMode;

        public int GameTime;

        public int GameTotalTime;
        //战斗开始标识
        public bool IsBattleBegin;

        //战斗结束标识
        public bool IsBattleEnd;
        //游戏是否已经暂停
        public bool IsPaused;
        /// <summary>
        /// Copied from the fog-of-war logic's change flag, which CopyFrom then clears on that
        /// logic.
        /// </summary>
        public bool isPositionRevealersChanged;
        /// <summary>
        /// Revealers from all teams are flattened into one list, and each entry keeps its own team
        /// id.
        /// </summary>
        public List<VFowPositionRevealer> vPositionRevealerList;

        public bool IsShowPathLine;

        /// <summary>
        /// Maps a buff instance id to a packed vector: x is elapsed time, y is refresh time, z is 1
        /// while the buff is cooling down and 0 otherwise.
        /// </summary>
        public XDictionary<int, Vector3> BuffInfos = new XDictionary<int, Vector3>();

        public VMSceneData() : base(E_EventDataType.VMSceneData)
        {
            vPositionRevealerList = new List<VFowPositionRevealer>();
        }

        /// <summary>
        /// Subclasses with occupy points override this to expose their nested block.
        /// </summary>
        public virtual VMOccupyPointsData GetOccupyPointsData(){ return null; }

        public virtual VmAutoGatesData GetAutoGatesData() { return null; }

        public void SetGameMode(int gameMode)
        {
            GameMode = gameMode;
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            // Field order must match Encode exactly: pause flag, game time, begin, end and
            // path-line flags, total time, then buffs and revealers.
            this.IsPaused = In.ReadBoolean();
            this.GameTime = In.ReadInt32();
            this.IsBattleBegin = In.ReadBoolean();
            this.IsBattleEnd = In.ReadBoolean();
            this.IsShowPathLine = In.ReadBoolean();
            this.GameTotalTime = In.ReadInt32();
            // The map is cleared first so decoding into a reused object does not mix old buffs
            // with new ones.
            this.BuffInfos.Clear();
            // Buff count is one byte; Encode writes at most 255 buffs so the count matches the
            // stream.
            byte count = In.ReadByte();
            for (byte i = 0; i < count; ++i)
            {
                int buffID = In.ReadInt32();
                Vector3 vec;
                vec = new Vector3();
                vec.x = In.ReadSingle();
                vec.y = In.ReadSingle();
                vec.z = In.ReadSingle();
                this.BuffInfos.Add(buffID, vec);
            }
            this.isPositionRevealersChanged = In.ReadBoolean();
            this.vPositionRevealerList.Clear();
            // Unlike the buff count, the revealer count is a full Int32.
            int revealerListLength = In.ReadInt32();
            for (int i = 0; i < revealerListLength; i++)
            {
                int teamId = In.ReadInt32();
                float visionRange = In.ReadSingle();
                float posX = In.ReadSingle();
                float posZ = In.ReadSingle();
                // Only x and z travel in the stream; y is rebuilt as 0, so any height in the
                // source position is lost.
                this.vPositionRevealerList.Add(new VFowPositionRevealer()
                {
                    teamId = teamId,
                    visionRange = visionRange,
                    position = new Vector3(posX, 0, posZ)
                });
            }
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(this.IsPaused);
            Out.Write(this.GameTime);
            Out.Write(this.IsBattleBegin);
            Out.Write(this.IsBattleEnd);
            Out.Write(this.IsShowPathLine);
            Out.Write(this.GameTotalTime);
            XList<System.Collections.Generic.KeyValuePair<int,Vector3>> datas = BuffInfos.GetList();
            // With 300 buffs, for example, only the first 255 in the map's list order are written
            // and the rest are dropped for that frame.
            int count = Mathf.Min(datas.Count, byte.MaxValue);
            Out.Write((byte)count);
            for (int i = 0; i < count; ++i)
            {
                Out.Write(datas[i].Key);
                Vector3 vec = datas[i].Value;
                Out.Write(vec.x);
                Out.Write(vec.y);
                Out.Write(vec.z);
            }
            Out.Write(this.isPositionRevealersChanged);
            int revealerListLength = vPositionRevealerList.Count;
            Out.Write(revealerListLength);
            for (int i = 0; i < revealerListLength; i++)
            {
                VFowPositionRevealer data = vPositionRevealerList[i];
                Out.Write(data.teamId);
                Out.Write(data.visionRange);
                Out.Write(data.position.x);
                Out.Write(data.position.z);
            }
        }

        public virtual void CopyFrom(KBaseGameMode gamemode)
        {
            // With no mode, scene or scene model the copy stops early and every field keeps its
            // previous value.
            if (null == gamemode || null == gamemode.Scene)
                return;

            KGameSceneModel model = gamemode.Scene.Model;

            if (null == model)
                return;

            // Pause state comes from the kernel's frame driver, not from the scene model.
            IsPaused = KernalCache.Instance.FrameDriver.Paused;
            // The int casts truncate the times, e.g. 59.8 becomes 59.
            GameTime = (int)model.mGameTime;
            IsBattleBegin = model.mIsBattleBegin;
            IsBattleEnd = model.mIsBattleEnd;
            IsShowPathLine = model.mIsShowPathLine;
            GameTotalTime = (int)model.mGameTotalTime;
            // Buffs are rebuilt from scratch on each copy; with no current buff logic the map
            // stays empty.
            BuffInfos.Clear();
            KBuffLogic logic = KBuffLogic.Current;
            if (null != logic)
            {
                var list = logic.GetUnitList();
                var buffs= list.GetList();
                for (int i = 0, length = buffs.Count; i < length; ++i )
                {
                    var obj = buffs[i];
                    KBuffLogic.Unit unit = obj.Value;
                    Vector3 vec;
                    vec = new Vector3();
                    vec.x = (float)unit.mElapsedTime;
                    vec.y = (float)unit.mRefreshTime;
                    vec.z = unit.mIsCoolDown ? 1 : 0;
                    BuffInfos.Add(unit.InstID, vec);
                }
            }

            // Revealers are refreshed only when fog of war exists, is enabled and has a revealer
            // map; otherwise the list and the change flag keep their previous values.
            if(KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable && KFogOfWarLogic.Instance.teamPositionRevealerDictionary != null)
            {
                vPositionRevealerList.Clear();
                XDictionary<int, System.Collections.Generic.List<KFowPositionRevealer>> visionRevealerDictionary = KFogOfWarLogic.Instance.teamPositionRevealerDictionary;
                XList<System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<KFowPositionRevealer>>> visionRevealerList = visionRevealerDictionary.GetList();
                // The flag is read and then cleared on the logic, so one change is reported by
                // only one CopyFrom; a second copy before the next change sees false.
                this.isPositionRevealersChanged = KFogOfWarLogic.Instance.isPositionRevealersChanged;
                KFogOfWarLogic.Instance.isPositionRevealersChanged = false;
                // Each team's list is appended in turn to the one flat list.
                for (int i = 0; i < visionRevealerList.Count; i++)
                {
                    System.Collections.Generic.List<KFowPositionRevealer> positionRevealerList = visionRevealerList[i].Value;
                    for (int j = 0; j < positionRevealerList.Count; j++)
                    {
                        KFowPositionRevealer originData = positionRevealerList[j];
                        // visionRange goes through ToRoundFloat, and the position is cast to a
                        // Unity Vector3.
                        vPositionRevealerList.Add(new VFowPositionRevealer()
                        {
                            teamId = originData.teamId,
                            visionRange = originData.visionRange.ToRoundFloat(),
                            position = (Vector3)originData.position
                        });
                    }
                }
            }
        }

        public override void Release()
        {
            base.Release();
        }

        public override void Reset()
        {
            base.Reset();
            GameTime = 0;
            // IsBattleBegin resets to true, not false.
            IsBattleBegin = true;
            IsBattleEnd = false;
            IsPaused = false;
            BuffInfos.Clear();
        }
    }
}
