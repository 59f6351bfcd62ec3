// Scenes intro, intro2 and about, and the blocks scenes that the menus name but no script drives.
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Six tiles, BlockSelectPrefab1 to 6, in two rows of three. i % 3 picks x -3, 0 or 3, and i /
	/// 3 picks y 1.5 or -1.5. IntroCameraScript matches the lowercased names to its tileScenes in
	/// this order.
	/// </summary>
	static void Tiles()
	{
		for (int i = 0; i < 6; i++)
			Box("BlockSelectPrefab" + (i + 1), new Vector3(-3f + 3f * (i % 3), 1.5f - 3f * (i / 3), 0f), new Vector3(2f, 2f, 0.5f));
	}

	public static void Intro()
	{
		var menu = Camera<IntroCameraScript>(new Vector3(0, 0, -10), Vector3.zero);
		// Only Start has transitions, so FlyInEvent or NoFlyInEvent moves it once;
		// PlayMakerFSM.SendEvent ignores any later event.
		Fsm(menu.gameObject, "FSM", new FsmTemplate().State("Start").On("FlyInEvent", "FlyIn").On("NoFlyInEvent", "NoFlyIn")
			.State("FlyIn").State("NoFlyIn"));
		menu.VersionManGameObject = Obj("VersionManager", Vector3.zero);
		Fsm(menu.VersionManGameObject, "FSM", new FsmTemplate().State("Start").On("StartCompleteEvent", "StartComplete").State("StartComplete"));
		Tiles();
		menu.paidPlane = Template(Box("paidPlane", new Vector3(0, 0, -1), new Vector3(12, 8, 0.1f)));
		menu.buyButton = Template(Box("buyButton", new Vector3(0, -1, -2), new Vector3(2, 1, 0.1f)));
		menu.AboutTexture = new Texture2D();
	}

	public static void Intro2()
	{
		Camera<Intro2CameraScript>(new Vector3(0, 0, -10), Vector3.zero);
		Tiles();
		Obj("PiggyBank", new Vector3(-4, 4, 2));
		Obj("Piggy", new Vector3(-3, 4, 2));
		Obj("Train", new Vector3(0, 4, 2));
		Obj("Body Base", new Vector3(1, 4, 2));
		Obj("Block", new Vector3(4, 4, 2));
	}

	public static void About()
	{
		Camera<AboutCameraScript>(new Vector3(0, 0, -10), Vector3.zero);
	}

	/// <summary>
	/// These empty builders let Build find blocks and blocks2, so those tiles load an empty scene
	/// instead of logging that there is no scene.
	/// </summary>
	public static void Blocks() { }

	public static void Blocks2() { }
}
