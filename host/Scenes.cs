// The host's table of scenes: what the engine would build from each scene file, the objects and the scripts each holds.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static class Scenes
	{
		// The scene the engine opens first.
		public const string First = "SplashScene";

		// The test scenes of the game: each is an object holding its script, started by its scene name.
		static readonly string[] sTestScenes =
		{
			"Test", "TestCase", "TestCase20", "TestCase21", "TestCase22", "TestCase23", "TestCase24", "TestRim", "TestUI",
			"TestEntityMove", "DRALEBEX.TestMoveCamera", "TBL.TestToFix", "TestMT", "TestCaseFor", "DRALEBEX.TestCaseStreamTool",
			"TestCaseEncode", "DRALEBEX.TestCaseUI", "DRALEBEX.TestDebugLogAndMathMode", "PageDemo", "ZmLuaTest001",
			"DRALEBEX.TestCase2", "DRALEBEX.TestCase14", "DRALEBEX.TestCase15", "DRALEBEX.TestCase16", "DRALEBEX.TestCase17",
			"DRALEBEX.TestCase18", "DRALEBEX.TestCaseSearch", "DRALEBEX.TestHelen", "DRALEBEX.TestSummon",
		};

		// The battle maps: those GameConfig.GetMapName gives and those the scene table (X_Scene.MapName) names.
		static readonly string[] sMaps =
		{
			"Map01", "Map02", "Map03", "Map04", "Map05", "Map06", "Map07", "Map08", "Map09", "Map10", "scene_training", "scene_payload",
		};

		public static void RegisterAll()
		{
			EngineLoop.RegisterScene("SplashScene", () =>
			{
				MainCamera();
				Add(new GameObject("SplashScene"), "DRALEBEX.SplashScene");
			});
			EngineLoop.RegisterScene("InitScene", () =>
			{
				MainCamera();
				GameObject game = new GameObject("GameLogic");
				Add(game, "DRALEBEX.GameMarker");
				Add(game, "SetObjNotDestory");
				Add(game, "DRALEBEX.GameLogic");
				Add(new GameObject("InitScene"), "DRALEBEX.InitScene");
				Add(new GameObject("MgrLoginCallbackBehaviour"), "MgrLoginCallbackBehaviour");
				GameObject events = new GameObject("EventSystem");
				events.AddComponent<EventSystem>();
				Object.DontDestroyOnLoad(events);
			});
			// The login scene, which also holds the main screen (GlobalFunction.MAIN_SCENE_NAME): the login panel's
			// opener and the backdrops ChangeScene switches between.
			EngineLoop.RegisterScene("Login", () =>
			{
				MainCamera();
				Add(new GameObject("LoginPanelEngine"), "DRALEBEX.LoginPanelEngine");
				GameObject bg = new GameObject("SceneBg");
				List<GameObject> backdrops = new List<GameObject>();
				for (int i = 0; i < 5; i++)
				{
					GameObject b = new GameObject("Scene" + i);
					b.transform.SetParent(bg.transform, false);
					b.SetActive(false);
					backdrops.Add(b);
				}
				new GameObject("character_position");
				Component change = Add(bg, "ChangeScene");
				if (change != null) change.GetType().GetField("Scenes").SetValue(change, backdrops.ToArray());
			});
			EngineLoop.RegisterScene("Account", () =>
			{
				MainCamera();
			});
			foreach (string map in sMaps)
			{
				EngineLoop.RegisterScene(map, () =>
				{
					MainCamera();
					new GameObject(map);
				});
			}
			foreach (string script in sTestScenes)
			{
				string name = script.Substring(script.LastIndexOf('.') + 1);
				EngineLoop.RegisterScene(name, () =>
				{
					MainCamera();
					TestSceneObjects(name, Add(EngineLoop.ScenePlaceholder(name), script));
				});
			}
		}

		// What a test scene holds besides its script: the scene's light, the controls the script is wired to.
		static void TestSceneObjects(string name, Component script)
		{
			switch (name)
			{
				case "Test":
				case "TestCase20":
					// The scene's sun, as the engine places it in a new scene: both scripts read the first directional light.
					GameObject sun = new GameObject("Directional Light");
					sun.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
					sun.AddComponent<Light>().type = LightType.Directional;
					break;
				case "PageDemo":
					// The three slots' x (the pass view's, whose paging the demo repeats) and the previous and next buttons,
					// wired to the script's click callbacks.
					script.GetType().GetField("PosX").SetValue(script, new float[] { -995f, 0f, 995f });
					Button previous = new GameObject("BtnPre").AddComponent<Button>();
					previous.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), script, "OnClickPre"));
					Button next = new GameObject("BtnNext").AddComponent<Button>();
					next.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), script, "OnClickNext"));
					break;
			}
		}

		// The game's scripts, as the engine compiles them.
		static readonly Assembly sGame = Assembly.Load("Assembly-CSharp");

		// The scene's camera, tagged as the engine's Camera.main finds it.
		static void MainCamera()
		{
			GameObject go = new GameObject("Main Camera");
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
		}

		// Adds the script of that full name; a script that isn't in the build is reported the way the engine does.
		static Component Add(GameObject go, string typeName)
		{
			Type t = typeof(Camera).Assembly.GetType(typeName) ?? sGame.GetType(typeName);
			if (t == null)
			{
				Debug.LogWarning("The referenced script (" + typeName + ") on this Behaviour (Game Object '" + go.name + "') is missing!");
				return null;
			}
			return go.AddComponent(t);
		}
	}
}
