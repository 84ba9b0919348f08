using System;
using System.IO;
using UnityEngine;

// Builds the scene objects and prefabs that the game's scripts look up in the tests, as the engine's scenes would.
static class Scenes
{
	// A clean engine and an empty save folder.
	public static string Fresh()
	{
		Host.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}

	// A prefab (an asset, outside the scene) with the given components.
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Host.Prefab(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A prefab's child: parented first, so that its components stay an asset's.
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = Host.Prefab(name);
		child.transform.parent = parent.transform;
		foreach (Type t in components) child.AddComponent(t);
		return child;
	}

	// An object with an AudioControl whose channels have the given names, e.g. the menus'
	// persistent "AudioBrain(Clone)" with "ES".
	public static AudioControl Audio(string objectName, params string[] channels)
	{
		GameObject go = new GameObject(objectName);
		AudioControl ac = go.AddComponent<AudioControl>();
		ac.audiosNames = channels;
		ac.audios = new AudioSource[channels.Length];
		for (int i = 0; i < channels.Length; i++) ac.audios[i] = go.AddComponent<AudioSource>();
		return ac;
	}

	// The level select scene ("SelectLevel"): a camera at z -10, the card row with GlideEvents
	// (cards 4 units apart, so card i is at screen x 480 + 4i), LevelInitializeData with the
	// Level_Kuang card prefab, and TargetInit with the briefing prefabs: the frame "LevelTarget"
	// with TargetEvents and the button Target_Btn_KaiShi at the screen centre, and the goal labels
	// TargetType0..3 (texts "s", "s/kills", "s").
	public static void SelectLevel()
	{
		Audio("AudioBrain(Clone)", "ES");
		AudioControl gui = Audio("GuiCamera");
		gui.transform.position = new Vector3(0, 0, -10);
		Camera camera = gui.gameObject.AddComponent<Camera>();

		GameObject row = new GameObject("GlideDiTu");
		GlideEvents ge = row.AddComponent<GlideEvents>();
		ge.rayCamera = camera;
		ge.thisScripeAtSceneStr = "SelectLevel";
		ge.distance = 4;
		ge.maxSpace = 100;

		GameObject kuang = Host.Prefab("Level_Kuang");
		kuang.AddComponent<Renderer>();
		kuang.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
		kuang.AddComponent<LevelDiTu>();
		kuang.AddComponent<GlideScale>();
		LevelInitializeData levelInit = new GameObject("LevelInit").AddComponent<LevelInitializeData>();
		levelInit.glideDiTu = row;
		levelInit.levelKuang = kuang;
		levelInit.kuangDistance = 4;

		TargetInitializeData targetInit = new GameObject("TargetInit").AddComponent<TargetInitializeData>();
		GameObject frame = Host.Prefab("LevelTarget");
		TargetEvents events = frame.AddComponent<TargetEvents>();
		events.rayCamera = camera;
		events.ac = gui;
		GameObject start = Host.Prefab("Target_Btn_KaiShi");
		start.AddComponent<BoxCollider>();
		start.transform.parent = frame.transform;
		targetInit.targetFrame = frame;
		targetInit.targetType0 = Goal("TargetType0", "Target_Type10", "s");
		targetInit.targetType1 = Goal("TargetType1", "Target_Type11", "s/kills");
		targetInit.targetType2 = Goal("TargetType2", "Target_Type12", "s");
		targetInit.targetType3 = Goal("TargetType3", null, null);
	}

	static GameObject Goal(string name, string label, string text)
	{
		GameObject goal = Prefab(name);
		if (label != null) Child(goal, label, typeof(SpriteText)).GetComponent<SpriteText>().text = text;
		return goal;
	}
}
