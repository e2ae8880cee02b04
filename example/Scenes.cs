// The host's part: builds the scenes "Splash", "MainMenu" and "GameMode" and their prefabs in code,
// as the editor's scenes and prefabs would hold them. Art is blank placeholder textures, fonts and
// materials; sounds are silent named clips. The stage data is made-up sample data.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	static readonly Vector3 cameraPosition = new Vector3(0, 0, -10);
	const float targetDepth = 10;

	static Transform settingsHolder, openFeintUtility, shuriken, targetBurst;
	static Transform[] settingsPrefabs;
	static Transform speedMode, chainMode, reflexMode, fallMode, matchMode, mixupMode, comboMode;

	/// <summary>Makes the prefabs and registers the scene builders; the engine is reset first.</summary>
	public static void Register()
	{
		settingsHolder = Prefab("SETTINGS_HOLDER").AddComponent<HoldSettingsFromStage>().transform;
		GameObject openFeint = Prefab("OpenFeintUtility", "OpenFeintUtility");
		openFeint.AddComponent<OpenFeintManager>();
		openFeintUtility = openFeint.transform;
		shuriken = Visible(Prefab("Shuriken")).transform;
		targetBurst = Prefab("TargetBurst").transform;

		speedMode = Mode<SpeedModeManager>("SPEED_MODE");
		chainMode = Mode<ChainModeManager>("CHAIN_MODE");
		reflexMode = Mode<ReflexModeManager>("REFLEX_MODE");
		fallMode = Mode<FallModeManager>("FALL_MODE");
		matchMode = Mode<MatchModeManager>("MATCH_MODE");
		mixupMode = Mode<MixupModeManager>("MIXUP_MODE");
		comboMode = Mode<ComboModeManager>("COMBO_MODE");
		settingsPrefabs = StageData.Build();

		Host.AddScene("Splash", BuildSplash);
		Host.AddScene("MainMenu", BuildMainMenu);
		Host.AddScene("GameMode", BuildGameMode);
	}

	static void BuildSplash()
	{
		GameObject splash = new GameObject("SplashScreen");
		GUITexture logo = splash.AddComponent<GUITexture>();
		logo.texture = Texture("splash_logo");
		logo.pixelInset = new Rect(0, 0, 800, 480);
		SplashScreenScript script = splash.AddComponent<SplashScreenScript>();
		Fill(script);
		script.splashImgs = Textures("splash", 6);
		script.loadingRect = new Rect(300, 200, 200, 80);
		script.splashTextureColor = new Color(1, 1, 1, 0);
	}

	static void BuildMainMenu()
	{
		GameObject camera = Camera();
		NinjaDojoMenu menu = camera.AddComponent<NinjaDojoMenu>();
		Fill(menu);
		menu.OpenfeintUtilityPrefab = openFeintUtility;
		menu.ch1levelPreviews = Textures("ch1_preview", 50);
		menu.ch2levelPreviews = Textures("ch2_preview", 50);
		menu.ch3levelPreviews = Textures("ch3_preview", 50);
		menu.dojoLivePreviews = Textures("dojolive_preview", 9);
		Tutorial(camera);

		LevelAttributes settings = Tagged("GameSettings", "GameSettings").AddComponent<LevelAttributes>();
		settings.CHAPTER = 1;
		settings.STAGE = 1;
		Tagged("MemoryUtility", "MemoryUtility").AddComponent<MemoryManager>();
		Tagged("MenuAudioSource", "MenuAudioSource").AddComponent<AudioSource>();
		AudioSource music = Tagged("MenuMusic", "MenuMusic").AddComponent<AudioSource>();
		music.clip = new AudioClip("menu_music", 600);
		music.loop = true;
		music.Play();

		foreach (Transform prefab in settingsPrefabs)
			Object.Instantiate(prefab).name = prefab.name;
	}

	static void BuildGameMode()
	{
		GameObject camera = Camera();
		Tutorial(camera);
		camera.AddComponent<FPSCounter>();

		GameObject background = Visible(new GameObject("GameplayBackground"));
		background.transform.position = new Vector3(0, 0, 30);

		GameCreator creator = new GameObject("GameCreator").AddComponent<GameCreator>();
		creator.SPEED_MODE_PREFAB = speedMode;
		creator.CHAIN_MODE_PREFAB = chainMode;
		creator.REFLEX_MODE_PREFAB = reflexMode;
		creator.FALL_MODE_PREFAB = fallMode;
		creator.MATCH_MODE_PREFAB = matchMode;
		creator.MIXUP_MODE_PREFAB = mixupMode;
		creator.COMBO_MODE_PREFAB = comboMode;
		creator.CHAPTER1_SETTINGS = settingsPrefabs[0];
		creator.CHAPTER2_SETTINGS = settingsPrefabs[1];
		creator.CHAPTER3_SETTINGS = settingsPrefabs[2];
		creator.DOJOLIVE_SETTINGS = settingsPrefabs[3];
		creator.BONUS_SETTINGS = settingsPrefabs[4];
	}

	static GameObject Camera()
	{
		GameObject camera = Tagged("MainCamera", "MainCamera");
		camera.transform.position = cameraPosition;
		camera.AddComponent<Camera>();
		return camera;
	}

	static void Tutorial(GameObject camera)
	{
		TutorialMenu tutorial = camera.AddComponent<TutorialMenu>();
		Fill(tutorial);
		tutorial.tutorialBG = Textures("tutorial", 10);
		tutorial.tutorialBGRect = new Rect(200, 20, 400, 280);
	}

	/// <summary>A mode prefab: tag GameMode, its manager with every inspector field set, an AudioSource.</summary>
	static Transform Mode<T>(string name) where T : Component
	{
		GameObject mode = Prefab(name, "GameMode");
		Fill(mode.AddComponent<T>());
		mode.AddComponent<AudioSource>();
		return mode.transform;
	}

	/// <summary>
	/// Sets each empty public asset field as the inspector would hold it: a blank texture, font or
	/// material, a silent clip at volume 1, a skin, the shared prefabs.
	/// </summary>
	static void Fill(Component component)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = null;
			if (field.FieldType == typeof(Texture2D)) value = Texture(field.Name);
			else if (field.FieldType == typeof(GUISkin)) value = new GUISkin();
			else if (field.FieldType == typeof(Font)) value = new Font(field.Name);
			else if (field.FieldType == typeof(Material)) value = new Material(field.Name);
			else if (field.FieldType == typeof(AudioClip)) value = new AudioClip(field.Name, 0.5f);
			else if (field.FieldType == typeof(HoldSettingsFromStage)) value = settingsHolder.GetComponent<HoldSettingsFromStage>();
			else if (field.Name == "shuriken") value = shuriken;
			else if (field.Name == "targetEffect") value = targetBurst;
			else if (field.Name.EndsWith("_Volume")) value = 1f;
			if (value != null)
				field.SetValue(component, value);
		}
	}

	public static GameObject Prefab(string name, string tag = "Untagged")
	{
		GameObject prefab = Host.CreatePrefab(name);
		prefab.tag = tag;
		return prefab;
	}

	static GameObject Tagged(string name, string tag)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.tag = tag;
		return gameObject;
	}

	/// <summary>Gives the object a Renderer, so the main camera shows it.</summary>
	public static GameObject Visible(GameObject gameObject)
	{
		gameObject.AddComponent<Renderer>().material = new Material(gameObject.name);
		return gameObject;
	}

	/// <summary>A target prefab: seen by the camera and hit by a throw; fall targets have a Rigidbody.</summary>
	public static Transform Target(string name, bool falls = false)
	{
		GameObject target = Visible(Prefab(name));
		target.AddComponent<SphereCollider>().radius = 1.2f;
		if (falls)
			target.AddComponent<Rigidbody>().useGravity = false;
		return target.transform;
	}

	/// <summary>A spawn-map prefab with the tag TargetManager switches on and children SpawnPoint0..n.</summary>
	public static Transform SpawnMap(string name, string tag, params Vector2[] points)
	{
		GameObject map = Prefab(name, tag);
		for (int i = 0; i < points.Length; i++)
		{
			GameObject point = Prefab("SpawnPoint" + i);
			point.transform.parent = map.transform;
			point.transform.position = new Vector3(points[i].x, points[i].y, targetDepth);
			point.AddComponent<GizmoScript>().gizmoIcon = "SpawnPoint.png";
		}
		return map.transform;
	}

	public static Texture2D Texture(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	static Texture2D[] Textures(string name, int count)
	{
		Texture2D[] textures = new Texture2D[count];
		for (int i = 0; i < count; i++)
			textures[i] = Texture(name + (i + 1));
		return textures;
	}
}
