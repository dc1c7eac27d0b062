/*
 * Turns the local player's input into command objects and hands them to the scene's
 * VSendKernalMsgComponent. Start stores that component and hooks GameInput.OnSkillCtrl to
 * SendSkillCmd, and Dispose unhooks it, so Start must run before any Send method. Each Send method
 * takes a command from a VMCache pool, fills in the player's Uid and its arguments, passes it on,
 * and puts it back in the pool at once. Movement shares two fields: mLastAngle suppresses repeated
 * move commands for the same angle, and StopMoveTimes caps how many stop commands follow one move.
 */
using System;
using UnityEngine;
using TBL;
namespace DRALEBEX
{
	public class VControlComponent : VGameSceneComponent
	{


		public override bool HandlePipeMsg
		{
			get { return false; }
		}

		public override bool NeedUpdate
		{
			get { return true; }
		}

		public override E_VGameSceneComponent Type
		{
			get { return E_VGameSceneComponent.VControlComponent; }
		}

        /// <summary>
        /// Accumulated time for TryToSendWithTcp. Starting at 1 lets the first call pass the
        /// GameConfig.FrameTime check whenever FrameTime is at most 1.
        /// </summary>
        float mElapsedTime = 1f;
		/// <summary>
		/// Number of stop commands sent since the last move. Starting at MaxStopMoveTimes means
		/// SendStopMoveCmd sends nothing until SendMoveCmd has reset it to 0.
		/// </summary>
		private int StopMoveTimes = MaxStopMoveTimes;
		private bool mDisposed = false;
        /// <summary>
        /// Angle of the last move command sent. -1 is used as "none", so the next SendMoveCmd sends
        /// whatever angle it computes.
        /// </summary>
        short mLastAngle = -1;
        
        VSendKernalMsgComponent SendKernalMsgComponent = null;

        const int ACTION_CMD_TCP_REQ = 1011;

        public VControlComponent()
        {
           
        }

		/// <summary>
		/// The mDisposed flag makes repeated calls do nothing. Clearing OnSkillCtrl stops input
		/// from calling SendSkillCmd on a disposed component.
		/// </summary>
		public override void Dispose()
		{
			if (mDisposed)
			{
				return;
			}

			mDisposed = true;

			GameInput.OnSkillCtrl = null;
		}

		public override void Start()
		{
            GameInput.OnSkillCtrl = SendSkillCmd;
            SendKernalMsgComponent = Scene.Get<VSendKernalMsgComponent>(E_VGameSceneComponent.VSendKernalMsgComponent);
		}

		/// <summary>
		/// Adds the frame time t to mElapsedTime and acts once the total reaches
		/// GameConfig.FrameTime.
		/// </summary>
		private void TryToSendWithTcp(float t)
		{
			this.mElapsedTime += t;
			if(this.mElapsedTime >= GameConfig.FrameTime)
			{
				// Resets to 0 rather than subtracting FrameTime, so time left over past the
				// threshold is dropped.
				this.mElapsedTime = 0;
				NetworkManagerMatch manager = SimpleSingleton<NetworkManagerMatch>.TryGetInstance();
                if(SendKernalMsgComponent != null)
				{
				}
			}
		}

        float mLeftTime = 0;
		const int MaxStopMoveTimes = 2;
		/// <summary>
		/// A const may be used before its declaration because it is a compile-time value, so mSwap
		/// gets MAX_BUFFER (512) bytes.
		/// </summary>
		byte[] mSwap = new byte[MAX_BUFFER];
		const int MAX_BUFFER = 512;

		public override void Update( float t)
		{
			base.Update(t);
		}

		/// <summary>
		/// While the left input is held, acts at most once every 0.05 s. It sends a move when the
		/// input is outside the base circle and a stop otherwise. When released it asks for a stop
		/// on every call, and StopMoveTimes caps how many are actually sent.
		/// </summary>
		private void UpdateLeft(float t)
		{
			mLeftTime += t;
			if(GameInput.LDown){
				if(mLeftTime >= 0.05f){
					// Runs before the move is sent, so if the player model has stopped moving, the
					// same angle is allowed to go out again.
					ClearLastAngle();
					mLeftTime = 0;
                    if ( GameInput.OutBaseCircle() ){
				SendMoveCmd();									
				}else{
						SendStopMoveCmd();
					}
				}
			}else{
				SendStopMoveCmd();
			}
		} 

        /// <summary>
        /// Walks VMCache, ViewData, Player and Model, returning quietly at the first null. It
        /// resets mLastAngle only when the model's AngleInfo exists and reports that it is not
        /// moving.
        /// </summary>
        void ClearLastAngle()
        {
             VMCache cache =  SimpleSingleton<VMCache>.Instance;
            if (cache == null)
            {
                return;
            }
            GameViewData data =  cache.ViewData;
            if (data == null)
            {
                return;
            }
            ViewEntity entity = data.Player;
            if (entity == null)
            {
                return;
            }
            ViewEntityModel model = entity.Model;
            if (model == null)
            {
                return;

            }
            
            if(  model.AngleInfo != null
                && (!model.AngleInfo.Moving)
                )
            {
                this.mLastAngle = -1;
            }
       }


    
        void SendMoveCmd()
        {
            if((SimpleSingleton<VMCache>.HasInstance() == false)
            || (SimpleSingleton<VMCache>.Instance.ViewData == null)
            || (SimpleSingleton<VMCache>.Instance.GetPlayer() == null)
              )
            {
                return;
            }
            ViewEntity player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            // A move re-arms the stop counter, so up to MaxStopMoveTimes stops can follow it.
            this.StopMoveTimes = 0;
            Vector3 currentPosition = Vector3.zero;                                         
            // Builds the input direction on the XZ plane with Y set to zero and normalizes it.
            // Tr.Angle then turns it into an integer angle, which is narrowed to short.
            Vec3 targetPosition = new Vec3(
                                Fix.ToFix(GameInput.LTargetX),
                                LFixed.zero,
                                Fix.ToFix(GameInput.LTargetZ));
            targetPosition.Normalize();
            int angle = Tr.Angle(targetPosition.x, targetPosition.z);

            short valueOfAngle = (short)angle;

            // The same angle as the last move sends nothing; only a change in direction produces a
            // new command.
            if (mLastAngle == valueOfAngle)
            {
                return;
            }

            mLastAngle = valueOfAngle;

            var move_cmd_pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdMove_Pool;
            var move_cmd = move_cmd_pool.Get();

            move_cmd.MsgType = (int)E_NetMatchCmd.REQ_MOVE;
			move_cmd.HeroId = player.Uid;

			move_cmd.RotationY = valueOfAngle;

            this.SendKernalMsgComponent.AddMoveCmd(move_cmd);
            
            // The command goes back to the pool as soon as AddMoveCmd returns, so the pool may
            // hand out the same object on the next call.
            move_cmd_pool.Put(move_cmd);
        }

		void SendStopMoveCmd()
		{
            if ((SimpleSingleton<VMCache>.HasInstance() == false)
            || (SimpleSingleton<VMCache>.Instance.ViewData == null)
			|| (SimpleSingleton<VMCache>.Instance.GetPlayer() == null)
			  )
			{
				return;
			}
			// After a move StopMoveTimes is 0. The first call raises it to 1 and sends, the second
			// raises it to 2 and sends, and later calls return here until the next move.
			if (StopMoveTimes >= MaxStopMoveTimes){
				return;
			}

			StopMoveTimes++;
            // Clearing the angle makes the next SendMoveCmd send even if it points the same way as
            // before the stop.
            mLastAngle = -1;

            var move_cmd_pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdStop_Pool;
            var move_cmd = move_cmd_pool.Get();
			
			move_cmd.MsgType = (int)E_NetMatchCmd.REQ_STOP;
			move_cmd.HeroId = SimpleSingleton<VMCache>.Instance.GetPlayer().Uid;
            this.SendKernalMsgComponent.AddStopCmd(move_cmd);
            move_cmd_pool.Put(move_cmd);		
		}
        /// <summary>
        /// Registered as GameInput.OnSkillCtrl in Start. It skips all work once the battle is over
        /// and copies angle, control state, ratio, drag state and skill index from param. It
        /// expects VMCache and a player to exist.
        /// </summary>
        public void SendSkillCmd(SkillCtrlCmdParam param)
        {
            if (SimpleSingleton<DataManager>.Instance.IsBattleOver)
            {
                return;
            }

            var pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdSkillCtrl_Pool;
            var cmdSkillCtrl = pool.Get();

            cmdSkillCtrl.MsgType = (int)E_NetMatchCmd.SEND_SKILL_CTRL;
            cmdSkillCtrl.Caster = SimpleSingleton<VMCache>.Instance.GetPlayer().Uid;
            cmdSkillCtrl.Angle = param.Angle;
            cmdSkillCtrl.CtrlState = param.CtrlState;
            cmdSkillCtrl.Ratio = param.Ratio;
            cmdSkillCtrl.DragState = param.DragState;
            cmdSkillCtrl.SkillIndex = param.SkillIndex;
            SendKernalMsgComponent.AddSkillCtrlCmd(cmdSkillCtrl);
            pool.Put(cmdSkillCtrl);
        }

        /// <summary>
        /// Uses the same VMCache, ViewData and player guard as the movement commands, but has no
        /// battle-over check.
        /// </summary>
        public void SendReloadCmd()
        {
            if ((SimpleSingleton<VMCache>.HasInstance() == false)
                || (SimpleSingleton<VMCache>.Instance.ViewData == null)
                || (SimpleSingleton<VMCache>.Instance.GetPlayer() == null)
            )
            {
                return;
            }
            var pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdReload_Pool;
            var cmdReload = pool.Get();
            cmdReload.MsgType = (int)E_NetMatchCmd.REQ_RELOAD;
            cmdReload.HeroId = SimpleSingleton<VMCache>.Instance.GetPlayer().Uid;
            SendKernalMsgComponent.AddReLoadCmd(cmdReload);
            pool.Put(cmdReload);
        }
        public void SendLevelUpCmd( int selection,int level)
        {
            if (SimpleSingleton<DataManager>.Instance.IsBattleOver)
            {
                return;
            }
            var pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdLevelUp_Pool;
            var cmdLevelUp = pool.Get();
            cmdLevelUp.MsgType = (int)E_NetMatchCmd.LEVEL_UP;
            cmdLevelUp.HeroIndex = SimpleSingleton<VMCache>.Instance.GetPlayer().Uid;
            // The casts to byte keep only the low 8 bits: a selection of 256 is sent as 0 and 300
            // as 44.
            cmdLevelUp.Selection = (byte)selection;
            cmdLevelUp.Level = (byte)level;
            SendKernalMsgComponent.AddLevelUpCmd(cmdLevelUp);
            pool.Put(cmdLevelUp);
        }

        public void SendChangeLockType(int lockType)
        {
            if (SimpleSingleton<DataManager>.Instance.IsBattleOver)
            {
                return;
            }
            var pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdChangeLockType_Pool;
            var cmdChangeLockType = pool.Get();
            cmdChangeLockType.MsgType = (int)E_NetMatchCmd.CHANGE_LOCK_TYPE;
            cmdChangeLockType.HeroEntityID = SimpleSingleton<VMCache>.Instance.GetPlayer().Uid;
            cmdChangeLockType.LockType = lockType;
            SendKernalMsgComponent.AddChangeLockTypeCmd(cmdChangeLockType);
            pool.Put(cmdChangeLockType);
        }
	}
}
