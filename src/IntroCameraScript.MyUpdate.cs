using System.Collections;

using UnityEngine;

public partial class IntroCameraScript
{
	// Same order as the tiles in Intro2CameraScript: blockselectprefab1 opens the first scene.
	static readonly string[] tileScenes = { "piggybank", "train", "blocks", "blocks2", "dominoes", "piano" };

	/// <summary>
	/// One pass of the menu's input: while the paid action shows, buyButton opens the store page and
	/// any other tap closes it; otherwise a tile fades to its scene, and in the free version only the
	/// first tile opens while the others show the paid action.
	/// </summary>
	IEnumerator MyUpdate()
	{
		touchSystem.CaptureTouchInputLoop(camera);
		touchSystem.AddMouseTouch(camera);

		foreach (TouchSystem.TouchData tdata in touchSystem.touchdata.Values)
		{
			if (tdata.currentphase == TouchPhase.Began)
			{
				var touchitname = (tdata.currentGameobject != null) ? tdata.currentGameobject.name.ToLower() : string.Empty;
				int tile = -1;
				for (int i = 0; i < tileScenes.Length; i++)
				{
					if (touchitname == "blockselectprefab" + (i + 1)) tile = i;
				}

				if (showingpaidaction)
				{
					if (touchitname == "buybutton")
					{
						Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? ApplicationModel.iosfullappurl : ApplicationModel.androidfullappurl);
					}
					else
					{
						ClosePaidAction();
					}
				}
				else if (tile == 0 || (tile > 0 && !FreeVersion))
				{
					yield return StartCoroutine(utilScript.FadeToLevel(tileScenes[tile]));
				}
				else if (tile > 0)
				{
					ShowPaidAction();
				}
			}
		}

		yield return null;
	}
}
