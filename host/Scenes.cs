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
					GameObject backdrop = new GameObject("Scene" + i);
					backdrop.transform.SetParent(bg.transform, false);
					backdrop.SetActive(false);
					backdrops.Add(backdrop);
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
					// The battle camera's rig: its root (CameraRoot), the camera under it with its settings (CameraCtrl).
					GameObject camera = MainCamera();
					camera.transform.SetParent(new GameObject("CameraRoot").transform, false);
					Add(camera, "DRALEBEX.CameraCtrl");
					new GameObject(map);
					SpawnPoints(map);
					// The skill target sign that the battle's skill input shows (NewTargetSign.Current): awake, then hidden
					// until a skill shows it (ShowMark activates it, HideMark hides it again).
					GameObject sign = new GameObject("NewTargetSign");
					Add(sign, "DRALEBEX.NewTargetSign");
					sign.SetActive(false);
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

		// A battle map's spawn points (BornPos, the teams' first lists), placed as the map's collider file holds their
		// export (BornPosInfo, after the colliders and their cells, as MapColliderInfo.GetColliders2 reads it); none for a
		// map shipped without that file.
		static void SpawnPoints(string map)
		{
			string file = DRALEBEX.DirTool.PersistantPath + "/" + map + "_Colliders.bytes";
			if (!System.IO.File.Exists(file)) return;
			DRALEBEX.BornPosInfo info = new DRALEBEX.BornPosInfo();
			using (DRALEBEX.StreamTool st = new DRALEBEX.StreamTool(DRALEBEX.Encryption.DecodeFile(file)))
			{
				System.IO.BinaryReader reader = st.In;
				for (int i = reader.ReadInt32(); i > 0; i--) new DRALEBEX.MapColliderInfo().Decode(reader);
				for (int i = reader.ReadInt32(); i > 0; i--)
				{
					reader.ReadInt32();
					for (int j = reader.ReadInt32(); j > 0; j--) reader.ReadInt32();
					for (int j = reader.ReadInt32(); j > 0; j--) reader.ReadInt32();
				}
				info.Decode(reader);
			}
			GameObject go = new GameObject("BornPos");
			go.SetActive(false);
			Component born = Add(go, "DRALEBEX.BornPos");
			foreach (string list in new[] { "teamA0", "teamB0", "teamA1", "teamB1", "teamA2", "teamB2" })
			{
				List<Transform> points = new List<Transform>();
				FieldInfo data = typeof(DRALEBEX.BornPosInfo).GetField(list);
				foreach (DRALEBEX.BornPosInfo.TransformData t in (List<DRALEBEX.BornPosInfo.TransformData>)data.GetValue(info))
				{
					Transform point = new GameObject(list + "_" + points.Count).transform;
					point.SetParent(go.transform, false);
					point.position = new Vector3((float)t.Pos.x, 0f, (float)t.Pos.z);
					point.rotation = Quaternion.Euler(0f, t.Angle, 0f);
					points.Add(point);
				}
				born.GetType().GetField(list).SetValue(born, points);
			}
			go.SetActive(true);
		}

		// The game's scripts, as the engine compiles them.
		static readonly Assembly sGame = Assembly.Load("Assembly-CSharp");

		// The scene's camera, tagged as the engine's Camera.main finds it.
		static GameObject MainCamera()
		{
			GameObject go = new GameObject("Main Camera");
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
			return go;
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
