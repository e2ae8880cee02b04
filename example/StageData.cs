// The host's part: made-up sample stage data for every stage the menu offers.
// Each chapter's 50 stages take sixteen stage kinds in turn, one per mode first, then the variants;
// dojo live 1-9 follows the order of the menu's labels; bonus 1-2 the two bonus modes.
using UnityEngine;

/// <summary>
/// Build must run before any stage helper below, because the helpers read the shared material,
/// target sets and spawn maps that Build stores in these static fields.
/// </summary>
public static class StageData
{
	static Material background;
	/// <summary>
	/// Each Scenes.Target call makes a new prefab, so the "Target" in plain and the one in goodBad
	/// are two separate prefabs with the same name.
	/// </summary>
	static Transform[] plain, goodBad, falling, colours, mixup, numbered;
	static Transform grid, movingHz, movingVt, fallMap, matchMap, mixHz, mixVt, mixHzVt;

	/// <summary>The settings prefabs CHAPTER1-3, DOJOLIVE and BONUS, tagged ModeSettings.</summary>
	public static Transform[] Build()
	{
		background = new Material("stage_background");
		plain = new[] { Scenes.Target("Target") };
		goodBad = new[] { Scenes.Target("Target"), Scenes.Target("BadTarget") };
		falling = new[] { Scenes.Target("FallTarget", true) };
		colours = new[] { Scenes.Target("RedTarget"), Scenes.Target("BlueTarget"), Scenes.Target("GreenTarget") };
		mixup = new[] { Scenes.Target("MixTargetFollow"), Scenes.Target("MixTarget") };
		// Nine prefabs named Target1 to Target9, which the Combo stages use.
		numbered = new Transform[9];
		for (int i = 0; i < numbered.Length; i++)
			numbered[i] = Scenes.Target("Target" + (i + 1));

		// A 3 by 3 grid: x of -8, 0 and 8 against y of 5, 0 and -5, all at the depth SpawnMap
		// gives.
		grid = Scenes.SpawnMap("GridMap", "SpawnMap", P(-8, 5), P(0, 5), P(8, 5), P(-8, 0), P(0, 0), P(8, 0), P(-8, -5), P(0, -5), P(8, -5));
		// The moving maps pair point i with point i + count/2, which a target travels to and back.
		movingHz = Scenes.SpawnMap("MovingHzMap", "SpawnMapMovingHz", P(10, 6), P(10, 2), P(10, -2), P(10, -6), P(-10, 6), P(-10, 2), P(-10, -2), P(-10, -6));
		// Twelve points: point i pairs with point i + 6, so (-12.5, 7) travels to (-12.5, -7) and
		// back. In movingHz, (10, 6) pairs with (-10, 6) the same way.
		movingVt = Scenes.SpawnMap("MovingVtMap", "SpawnMapMovingVt", P(-12.5f, 7), P(-7.5f, 7), P(-2.5f, 7), P(2.5f, 7), P(7.5f, 7), P(12.5f, 7),
			P(-12.5f, -7), P(-7.5f, -7), P(-2.5f, -7), P(2.5f, -7), P(7.5f, -7), P(12.5f, -7));
		fallMap = Scenes.SpawnMap("FallMap", "SpawnMapFall", P(-9, 10), P(-3, 10), P(3, 10), P(9, 10));
		// Two rows of three points.
		matchMap = Scenes.SpawnMap("MatchMap", "SpawnMapMatch", P(-8, 4), P(0, 4), P(8, 4), P(-8, -4), P(0, -4), P(8, -4));
		// The three mix maps share the tag SpawnMapMix. They differ only in layout: three points
		// in a row, three in a column, and four corners.
		mixHz = Scenes.SpawnMap("MixHzMap", "SpawnMapMix", P(-8, 0), P(0, 0), P(8, 0));
		mixVt = Scenes.SpawnMap("MixVtMap", "SpawnMapMix", P(0, 7), P(0, 0), P(0, -7));
		mixHzVt = Scenes.SpawnMap("MixHzVtMap", "SpawnMapMix", P(-6, 5), P(6, 5), P(-6, -5), P(6, -5));

		// The sixteen stage kinds: one per mode first, then the variants. Each chapter's 50 stages take them in turn.
		System.Action<GameObject, int, int>[] kinds =
		{
			(settings, chapter, stage) => Speed(settings, chapter, stage, ObjectiveType_Speed.SPEED, grid),
			(settings, chapter, stage) => Chain(settings, chapter, stage, ObjectiveType_Chain.CHAIN, grid, 3),
			(settings, chapter, stage) => Reflex(settings, chapter, stage, ObjectiveType_Reflex.REFLEX, grid, plain),
			Fall,
			Match,
			(settings, chapter, stage) => Mixup(settings, chapter, stage, ObjectiveType_Mixup.MIXUP_HZ, mixHz),
			Combo,
			(settings, chapter, stage) => Speed(settings, chapter, stage, ObjectiveType_Speed.SPEED_MOVHZ, movingHz),
			(settings, chapter, stage) => Speed(settings, chapter, stage, ObjectiveType_Speed.SPEED_MOVVT, movingVt),
			(settings, chapter, stage) => Chain(settings, chapter, stage, ObjectiveType_Chain.CHAIN_MOVHZ, movingHz, 4),
			(settings, chapter, stage) => Chain(settings, chapter, stage, ObjectiveType_Chain.CHAIN_MOVVT, movingVt, 6),
			(settings, chapter, stage) => Reflex(settings, chapter, stage, ObjectiveType_Reflex.REFLEX_MOVING_HOR, movingHz, plain),
			(settings, chapter, stage) => Reflex(settings, chapter, stage, ObjectiveType_Reflex.REFLEX_MOVING_VERT, movingVt, plain),
			(settings, chapter, stage) => Reflex(settings, chapter, stage, ObjectiveType_Reflex.REFLEX_GB, grid, goodBad),
			(settings, chapter, stage) => Mixup(settings, chapter, stage, ObjectiveType_Mixup.MIXUP_VT, mixVt),
			(settings, chapter, stage) => Mixup(settings, chapter, stage, ObjectiveType_Mixup.MIXUP_HZVT, mixHzVt),
		};
		Transform[] chapters = new Transform[3];
		for (int chapter = 1; chapter <= chapters.Length; chapter++)
		{
			// One settings prefab carries all 50 data components of its chapter; only their
			// Chapter and Stage fields tell them apart.
			GameObject settings = Scenes.Prefab("CHAPTER" + chapter + "_SETTINGS", "ModeSettings");
			for (int stage = 1; stage <= 50; stage++)
				kinds[(stage - 1) % kinds.Length](settings, chapter, stage);
			chapters[chapter - 1] = settings.transform;
		}

		// Chapter 0 marks the dojo live stages. Besides the chapter modes, it adds IndTarget and
		// Float stages, which no chapter has.
		GameObject dojoLive = Scenes.Prefab("DOJOLIVE_SETTINGS", "ModeSettings");
		Speed(dojoLive, 0, 1, ObjectiveType_Speed.SPEED, grid);
		Fall(dojoLive, 0, 2);
		Chain(dojoLive, 0, 3, ObjectiveType_Chain.CHAIN, grid, 3);
		Match(dojoLive, 0, 4);
		Reflex(dojoLive, 0, 5, ObjectiveType_Reflex.REFLEX, grid, plain);
		Mixup(dojoLive, 0, 6, ObjectiveType_Mixup.MIXUP_HZ, mixHz);
		IndTarget(dojoLive, 0, 7);
		Float(dojoLive, 0, 8);
		Combo(dojoLive, 0, 9);

		// The bonus stages use chapter -1.
		GameObject bonus = Scenes.Prefab("BONUS_SETTINGS", "ModeSettings");
		IndTarget(bonus, -1, 1);
		Float(bonus, -1, 2);

		// Scenes.BuildGameMode reads this array by index as CHAPTER1-3, DOJOLIVE and BONUS, so the
		// order must stay.
		return new[] { chapters[0], chapters[1], chapters[2], dojoLive.transform, bonus.transform };
	}

	static Vector2 P(float x, float y)
	{
		return new Vector2(x, y);
	}

	/// <summary>
	/// Names come out as "Speed 1-17". The targets are always the single plain prefab, whatever map
	/// the kind passes in.
	/// </summary>
	static void Speed(GameObject settings, int chapter, int stage, ObjectiveType_Speed objective, Transform map)
	{
		SpeedModeLevelData data = settings.AddComponent<SpeedModeLevelData>();
		data.Name = "Speed " + chapter + "-" + stage;
		data.Chapter = chapter;
		data.Stage = stage;
		data.background = background;
		data.stageObjective = objective;
		// The demand is six hits; the medal times rise from gold to bronze.
		data.targetDemand = 6;
		data.goldTime = 10;
		data.silverTime = 20;
		data.bronzeTime = 40;
		data.spawnCount = 3;
		data.targets = plain;
		data.spawnMap = map;
	}

	/// <summary>
	/// spawnCount comes from the kind: 3 on the grid, 4 on movingHz (half its 8 points, one per
	/// travel pair) and 6 on movingVt (half its 12).
	/// </summary>
	static void Chain(GameObject settings, int chapter, int stage, ObjectiveType_Chain objective, Transform map, int spawnCount)
	{
		ChainModeLevelData data = settings.AddComponent<ChainModeLevelData>();
		data.Name = "Chain " + chapter + "-" + stage;
		data.Chapter = chapter;
		data.Stage = stage;
		data.background = background;
		data.stageObjective = objective;
		data.timeLimit = new Vector2(0, 20);
		// The medal counts fall from gold to bronze.
		data.goldTarget = 8;
		data.silverTarget = 5;
		data.bronzeTarget = 2;
		data.spawnCount = spawnCount;
		data.targets = plain;
		data.spawnMap = map;
	}

	/// <summary>
	/// The targets are passed in: plain for most reflex kinds, and goodBad (Target and BadTarget)
	/// for REFLEX_GB.
	/// </summary>
	static void Reflex(GameObject settings, int chapter, int stage, ObjectiveType_Reflex objective, Transform map, Transform[] targets)
	{
		ReflexModeLevelData data = settings.AddComponent<ReflexModeLevelData>();
		data.Name = "Reflex " + chapter + "-" + stage;
		data.Chapter = chapter;
		data.Stage = stage;
		data.background = background;
		data.stageObjective = objective;
		data.targetDemand = 3;
		data.goldTime = 5;
		data.silverTime = 10;
		data.bronzeTime = 20;
		// The spawn delay range is 1 to 1.2.
		data.spawnDelayMin = 1;
		data.spawnDelayMax = 1.2f;
		data.targets = targets;
		data.spawnMap = map;
	}

	/// <summary>
	/// The falling prefab's Rigidbody has useGravity off (see Scenes.Target), so the gravity of -2
	/// set here is the only gravity value these stages carry.
	/// </summary>
	static void Fall(GameObject settings, int chapter, int stage)
	{
		FallModeLevelData data = settings.AddComponent<FallModeLevelData>();
		data.Name = "Fall " + chapter + "-" + stage;
		data.Chapter = chapter;
		data.Stage = stage;
		data.background = background;
		data.stageObjective = ObjectiveType_Fall.FALL;
		data.timeLimit = new Vector2(0, 15);
		data.goldTarget = 6;
		data.silverTarget = 4;
		data.bronzeTarget = 2;
		data.spawnCount = 1;
		data.spawnDelayMin = 1;
		data.spawnDelayMax = 2;
		data.gravity = -2;
		data.targets = falling;
		data.spawnMap = fallMap;
	}

	static void Match(GameObject settings, int chapter, int stage)
	{
		MatchModeLevelData data = settings.AddComponent<MatchModeLevelData>();
		data.Name = "Match " + chapter + "-" + stage;
		data.Chapter = chapter;
		data.Stage = stage;
		data.background = background;
		data.stageObjective = ObjectiveType_Match.MATCHING;
		data.targetDemand_match = 4;
		data.goldTime = 10;
		data.silverTime = 20;
		data.bronzeTime = 40;
		data.spawnCount = 4;
		// numColors of 3 matches the three prefabs in colours: red, blue and green.
		data.numColors = 3;
		data.targets = colours;
		data.spawnMap = matchMap;
	}

	/// <summary>
	/// spawnCount is read from the map's child count: 3 for mixHz and mixVt, and 4 for mixHzVt.
	/// This way it always equals the number of spawn points.
	/// </summary>
	static void Mixup(GameObject settings, int chapter, int stage, ObjectiveType_Mixup objective, Transform map)
	{
		MixupModeLevelData data = settings.AddComponent<MixupModeLevelData>();
		data.Name = "Mix-up " + chapter + "-" + stage;
		data.Chapter = chapter;
		data.Stage = stage;
		data.background = background;
		data.stageObjective = objective;
		data.startNumMixSwaps = 2;
		data.swapCountIncrement = 1;
		data.swapSpeed = 6;
		data.spawnCount = map.GetChildCount();
		data.missesAllowed = 1;
		data.goldCorrect = 3;
		data.silverCorrect = 2;
		data.bronzeCorrect = 1;
		// MixTargetFollow is listed first in mixup. ShurikenManager counts a hit on the first live
		// target as correct.
		data.targets = mixup;
		data.spawnMap = map;
	}

	/// <summary>
	/// Nine numbered targets on the nine-point grid, three spawned at a time, with the objective
	/// SEQ_UP.
	/// </summary>
	static void Combo(GameObject settings, int chapter, int stage)
	{
		ComboModeLevelData data = settings.AddComponent<ComboModeLevelData>();
		data.Name = "Combo " + chapter + "-" + stage;
		data.Chapter = chapter;
		data.Stage = stage;
		data.background = background;
		data.stageObjective = ObjectiveType_Combo.SEQ_UP;
		data.targetDemand = 6;
		data.goldTime = 10;
		data.silverTime = 20;
		data.bronzeTime = 40;
		data.spawnCount = 3;
		data.targets = numbered;
		data.spawnMap = grid;
	}

	/// <summary>
	/// Only Chapter and Stage are set, so the name is unset and stageObjective keeps its default
	/// enum value.
	/// </summary>
	static void IndTarget(GameObject settings, int chapter, int stage)
	{
		IndTargetModeLevelData data = settings.AddComponent<IndTargetModeLevelData>();
		data.Chapter = chapter;
		data.Stage = stage;
	}

	/// <summary>
	/// Float sets only the name and the two keys.
	/// </summary>
	static void Float(GameObject settings, int chapter, int stage)
	{
		FloatTargetModeLevelData data = settings.AddComponent<FloatTargetModeLevelData>();
		data.Name = "Float " + chapter + "-" + stage;
		data.Chapter = chapter;
		data.Stage = stage;
	}
}
