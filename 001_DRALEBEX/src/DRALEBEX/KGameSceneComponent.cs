/*
 * Base class for scene components, which live as long as their scene. KGameScene.Add sets Scene,
 * calls Start, then reads RegistPipMsg and NeedUpdate to decide whether the component receives
 * pipe messages and per-frame Update calls. The defaults here opt out of both.
 */
using System;

using UnityEngine;
namespace DRALEBEX
{
	/// <summary>
	/// GameScene中的一个组件，生命周期同scene
	/// </summary>
	/// 具体的component类直接从KGameSceneComponent继承即可，不用从IDisposable继承
	public abstract class KGameSceneComponent : IDisposable, SimplePipe.IPipeHandler
	{
		/// <summary>
		/// Null until SetScene runs; Add sets it before Start.
		/// </summary>
		public KGameScene		Scene;
		public abstract int	Type { get; }

		public abstract void Start();

		/// <summary>
		/// 是否需要每帧更新，在每帧 update 函数会自动调用，这个设置非常有必要，避免在不需要 update 的子系统中无谓的遍历
		/// </summary>
		public abstract bool NeedUpdate { get; }
		public abstract void Dispose();

		protected KGameSceneComponent() {}

		public void SetScene(KGameScene scene)
		{
			Scene = scene;
		}

		public virtual void Update() {}

		public virtual bool RegistPipMsg{
			get{return false;}
		}

		public virtual void OnPipeMsg(int msgType , SimplePipe pipe){
		}
	}
}
