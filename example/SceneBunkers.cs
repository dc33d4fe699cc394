using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The three fellow bunker sites of the bunker list; the own bunker is put before them (four
	/// bunkers in all). They stand around it right of the barrier, clear of the lists and of the fire
	/// button below; the first where the day-2 tutorial's finger points. Each has its arrow, audio,
	/// gun barrel with muzzle flash and bullet, placed as the own bunker's are.
	/// </summary>
	static void BuildFellowBunkers(ManagerLevelup mLevelup)
	{
		Vector2[] sites = { new Vector2(6.17f, -1.44f), new Vector2(7.6f, -2.3f), new Vector2(5.2f, -2.45f) };
		for (int i = 0; i < sites.Length; i++)
		{
			float x = sites[i].x, y = sites[i].y;
			var bunkerGO = Obj("BunkerAI" + (i + 1), null, x, y);
			bunkerGO.AddComponent<SpriteRenderer>();
			var bunkerAI = bunkerGO.AddComponent<BunkerAI>();
			bunkerAI.audioClick = Audio("AudioClick", bunkerGO.transform);
			bunkerAI.audioBuild = Audio("AudioBuild", bunkerGO.transform);
			BunkerArrow(bunkerGO.transform, x, y + 0.8f);
			BunkerGun(bunkerAI);

			mLevelup.bunkerList.Add(bunkerAI);
		}
	}
}
