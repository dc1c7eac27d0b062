// The one helper that begins a battle behind the frame driver's dated check. The check stays in force in the program and
// the host: KFrameDriver.Create calls CheckKeyChain, whose hidden-name step (CoreExtImpl.CallSafely) refuses, so the
// program's own battle load (a match's, or a replay's, which loads the map the same way) stops there. Once the load has
// reached the check and its refusal is heard (the engine logs the exception), Begin calls on KFrameDriver.Current the
// set-up that the check guards (its plainly named SetUp, which the program's own path through the check has enabled
// before refusing), then runs the lines that the refusal skipped.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DRALEBEX;

public sealed class BehindTheCheck : IDisposable
{
	string mStack;

	// Listens for the refusal from here on (the game turns its log off; the engine logs an exception only with it on).
	public BehindTheCheck()
	{
		Debug.unityLogger.logEnabled = true;
		Application.logMessageReceived += Hear;
	}

	public bool Refused
	{
		get { return mStack != null; }
	}

	void Hear(string condition, string stack, LogType type)
	{
		if (type == LogType.Exception && condition.StartsWith("NotSupportedException") && stack.Contains("KFrameDriver.CheckKeyChain"))
			mStack = stack;
	}

	public void Begin()
	{
		if (!Refused)
			throw new InvalidOperationException("the battle load has not reached the frame driver's check");
		KFrameDriver driver = KFrameDriver.Current;
		typeof(KFrameDriver).GetMethod("SetUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(driver, null);

		// The rest of KFrameDriver.Create after CheckKeyChain.
		FrameInfo.SetFrame(0);
		FrameInfo.SetLastRecvFrame(0);
		FrameInfo.SetServerFrame(1);

		// The rest of KGameScene.Create after KFrameDriver.Create.
		KernalCache.Instance.KTimer.StartThread();

		// The rest of VStatusListener.OnPipeMsg after CreateKernalScene.
		VGameScene scene = VMCache.Instance.CurScene;
		scene.SetGameModeReady(true);
		scene.Add<VUpdateEntityLogic>();

		// The rest of the scene pipe's messages that the refusal cut short: HERO_CREATED, when VCreateHeroList.CreateHeros
		// sent it, to the components after the status listener; then RES_READY (VLoadResources.LoadFinishedHandler) to
		// those after the one it was handed to.
		List<SimplePipe.IPipeHandler> handlers = (List<SimplePipe.IPipeHandler>)typeof(SimplePipe).GetField("mHandlers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scene.Pipe);
		int next = handlers.FindIndex(h => h is VStatusListener) + 1;
		if (mStack.Contains("VCreateHeroList.CreateHeros"))
		{
			for (int i = next; i < handlers.Count; i++)
				handlers[i].OnPipeMsg(VGameScene.E_Msg.HERO_CREATED, scene.Pipe);
			next = handlers.FindIndex(h => h is VCreateHeroList) + 1;
		}
		for (int i = next; i < handlers.Count; i++)
			handlers[i].OnPipeMsg(VGameScene.E_Msg.RES_READY, scene.Pipe);
	}

	public void Dispose()
	{
		Application.logMessageReceived -= Hear;
	}
}
