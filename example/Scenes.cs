/*
 * Builds scenes in code. Objects are created with their components, and the public fields that
 * scripts read are wired up. Fill uses reflection to give each still-empty GameObject, Transform
 * or Component field a child named after the field. Placed recurses into new scripts and puts
 * panels off screen, so whole field trees appear from one call. A builder sets some fields by hand
 * before Fill and leaves Fill to make the rest. It hides objects only after they exist.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene builders: they create the objects that the scripts' fields and look-ups need, as a
/// loaded scene would.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Panels get these as their positions: index 0 at the origin, index 1 at 1000 units up.
	/// </summary>
	static readonly Vector3 ON_SCREEN = Vector3.zero, OFF_SCREEN = new Vector3(0, 1000, 0);

	/// <summary>
	/// The child sits at its parent's origin.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	/// <summary>
	/// Gives every public field of the script that is still empty a new child object of the
	/// field's type, named after the field, except the fields named in skip.
	/// </summary>
	static T Fill<T>(T script, params string[] skip) where T : MonoBehaviour
	{
		// Value-type fields are never null, so the first check always skips them. Arrays and other
		// types not handled below are also left alone.
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (field.GetValue(script) != null || Array.IndexOf(skip, field.Name) >= 0)
				continue;
			if (type == typeof(GameObject))
				field.SetValue(script, Child(script.gameObject, field.Name));
			else if (type == typeof(Transform))
				field.SetValue(script, Child(script.gameObject, field.Name).transform);
			else if (typeof(Component).IsAssignableFrom(type))
				field.SetValue(script, Placed(Child(script.gameObject, field.Name).AddComponent(type)));
		}
		return script;
	}

	/// <summary>
	/// A new component is filled in turn; a moving panel gets its positions and starts off screen.
	/// </summary>
	static Component Placed(Component c)
	{
		// A new panel starts at index 1, off screen, until something moves it to index 0.
		AnimateTweenUsingPositionArray panel = c as AnimateTweenUsingPositionArray;
		if (panel != null)
		{
			panel.positions = new[] { ON_SCREEN, OFF_SCREEN };
			panel.transform.localPosition = OFF_SCREEN;
		}
		MonoBehaviour script = c as MonoBehaviour;
		// Non-script components come back unchanged.
		return script != null ? Fill(script) : c;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return (T)Placed(Child(parent, name).AddComponent(typeof(T)));
	}

	/// <summary>
	/// The number of strings sets the number of meshes. Five "" for "RiotLevel" make RiotLevel1 to
	/// RiotLevel5, with empty text.
	/// </summary>
	static TextMesh[] Texts(GameObject parent, string name, params string[] texts)
	{
		TextMesh[] meshes = new TextMesh[texts.Length];
		for (int i = 0; i < texts.Length; i++)
		{
			meshes[i] = Add<TextMesh>(parent, name + (i + 1));
			meshes[i].text = texts[i];
		}
		return meshes;
	}

	/// <summary>
	/// SoundManager and MoPubManager are kept across scene loads: made only when none is kept.
	/// </summary>
	static void Kept()
	{
		// The Unity object converts to false when none is found, so these objects are built only
		// on the first load.
		if (!GameObject.FindObjectOfType<SoundManager>())
		{
			SoundManager sounds = Fill(new GameObject("SoundManager", typeof(SoundManager)).GetComponent<SoundManager>());
			// The tag is set after Fill, so it lands on whatever BgMusic holds once filled.
			sounds.BgMusic.tag = "BackGroundMusic";
		}
		if (!GameObject.FindObjectOfType<MoPubManager>())
			new GameObject("MoPubManager", typeof(MoPubManager));
	}

	public static void Menu()
	{
		Kept();
		// Unlike the kept objects, a new one is made on every Menu load.
		new GameObject("TapdaqManager", typeof(TapdaqManager));
		MainMenu menu = new GameObject("MainMenu", typeof(MainMenu)).GetComponent<MainMenu>();
		GameObject root = menu.gameObject;

		menu.LevelsMain = Add<AnimateTweenUsingPositionArray>(root, "LevelsMain");
		// The modes dialog hangs under LevelsMain and is filled, then hidden.
		menu.ModeObj = Child(menu.LevelsMain.gameObject, "ModeObj", typeof(AnimateModesDialog));
		Fill(menu.ModeObj.GetComponent<AnimateModesDialog>());
		menu.ModeObj.SetActive(false);

		// The level buttons object is a root, not under MainMenu. Its two screens each get five
		// buttons.
		menu.levels = new GameObject("LevelButtonsInitializer", typeof(LevelButtonsInitializer)).GetComponent<LevelButtonsInitializer>();
		menu.LevelScreen = Add<AnimateTweenUsingPositionArray>(root, "LevelScreen");
		menu.levels.escapeLevels = Texts(menu.LevelScreen.gameObject, "EscapeLevel", "", "", "", "", "");
		menu.RiotLevelScreen = Add<AnimateTweenUsingPositionArray>(root, "RiotLevelScreen");
		menu.levels.riotLevels = Texts(menu.RiotLevelScreen.gameObject, "RiotLevel", "", "", "", "", "");

		menu.StoreScreen = Child(root, "StoreScreen");
		menu.StoreScreen.transform.eulerAngles = new Vector3(0, 0, -180);
		Child(menu.StoreScreen, "ScrollArea", typeof(tk2dUIScrollableArea));
		menu.StorePrefab = Child(menu.StoreScreen, "StorePrefab", typeof(NewStoreScript));
		menu.StorePrefab.GetComponent<NewStoreScript>().itemStatus = Texts(menu.StorePrefab, "Item", "", "", "", "");

		menu.IAPScreen = Add<AnimateTweenUsingPositionArray>(root, "IAPScreen");
		IAPScreenManager iap = menu.IAPScreen.gameObject.AddComponent<IAPScreenManager>();
		Fill(iap);
		// Only the coin offers are showing at first. IAPScreenManager.onBACK reads
		// cashOffers.activeSelf to decide which step it is on.
		iap.cashOffers.SetActive(false);

		menu.Energy = Add<AnimateTweenUsingPositionArray>(root, "Energy");
		menu.energyTime = Add<TextMesh>(menu.Energy.gameObject, "energyTime");
		menu.energyFillText = Add<TextMesh>(menu.Energy.gameObject, "energyFillText");
		menu.energyFillButton = Child(menu.Energy.gameObject, "energyFillButton");
		// Fill comes last, so the fields set above are kept and only the rest get new children.
		Fill(menu);

		GameObject claim = new GameObject("ClaimCurrency", typeof(ClaimCurrency));
		// The claim texts are built from ClaimCurrency's amounts, e.g. "+" + CashAmount + " CASH".
		Texts(claim, "ClaimText", "+" + ClaimCurrency.CashAmount + " CASH", "+" + ClaimCurrency.GoldAmount + " GOLD");
	}

	public static void CastleEnvironment()
	{
		Kept();
		GameObject player = new GameObject("Player", typeof(HealthController), typeof(CharacterController), typeof(Animator),
			typeof(Controller3DExample), typeof(AttackAnimationEventReciever), typeof(AudioSource), typeof(BonusPickup));
		// The enemies' AIController finds the player by this tag.
		player.tag = Constants.TANK3D_TAG_PLAYER;
		player.GetComponent<Controller3DExample>().playerAnim = player.GetComponent<Animator>();
		player.GetComponent<AttackAnimationEventReciever>().weapon = Child(player, "weapon", typeof(Rigidbody));
		Fill(player.GetComponent<BonusPickup>());
		Child(player, "Body", typeof(SkinnedMeshRenderer));
		Fill(Child(player, "EnergyMode", typeof(EnergyMode)).GetComponent<EnergyMode>());

		princessSpawnManager spawn = new GameObject("princessSpawnManager", typeof(princessSpawnManager)).GetComponent<princessSpawnManager>();
		// Three enemies stand at x = 20, 40 and 60 (i = 0 gives 20 * 1). They stay inactive until
		// princessSpawnManager.EnableEnemies. Enemy 1 lists enemy 2 as its friend, and the others
		// list none.
		spawn.enemies = new GameObject[3];
		for (int i = 0; i < spawn.enemies.Length; i++)
		{
			GameObject enemy = new GameObject("Enemy" + (i + 1), typeof(AIController), typeof(HealthController),
				typeof(EnemyAlertOnDeathAI), typeof(NavMeshAgent), typeof(Animator));
			enemy.tag = Constants.TANK3D_TAG_ENEMY;
			enemy.transform.position = new Vector3(20 * (i + 1), 0, 0);
			EnemyAlertOnDeathAI alert = enemy.GetComponent<EnemyAlertOnDeathAI>();
			alert.id = i + 1;
			alert.shouldReportDeath = true;
			alert.friendIDs = i == 0 ? new[] { 2 } : new int[0];
			enemy.SetActive(false);
			spawn.enemies[i] = enemy;
		}
		// The enemies array is not a type Fill handles, so only other empty fields such as
		// guidingArrow get children.
		Fill(spawn);

		HudScript hud = new GameObject("HudScript", typeof(TapdaqCaller), typeof(ShowTapdaq), typeof(HudScript)).GetComponent<HudScript>();
		hud.player = player;
		hud.spawnManager = spawn;
		hud.tutorial_msg = Child(hud.gameObject, "tutorial_msg", typeof(TextMesh));
		hud.PropPositions = Child(hud.gameObject, "PropPositions", typeof(Collider));
		Fill(hud);
		Fill(hud.GetComponent<ShowTapdaq>());
		// Every object in this list except tutorial_msg comes from Fill(hud) above. That call must
		// run first, or SetActive is called on null.
		foreach (GameObject hidden in new[] { hud.tutorial_msg, hud.levelFailComplete, hud.pausePanel, hud.cameraEffect, hud.cameraEffect2 })
			hidden.SetActive(false);

		// All three pickups stand at (0, 0, 5). Only the cash pickup is tagged.
		Pickup("CashBonus", Bonus.BonusType.CASH, 50).tag = "CashBonus";
		Pickup("HealthBonus", Bonus.BonusType.HEALTH, 20);
		Pickup("TimeBonus", Bonus.BonusType.TIME, 10);
		foreach (string drink in new[] { "EnergyDrink", "EnergyDrink2" })
			Child(new GameObject(drink, typeof(Collider), typeof(PowerupScript)), "Can", typeof(MeshRenderer));

		// The ScalingObject field is left empty on purpose. Fill returns the script, so
		// targetPosition can be set on the same line.
		Fill(new GameObject("AnimateMask", typeof(AnimateMask)).GetComponent<AnimateMask>(), "ScalingObject").targetPosition = new Vector3(5, 0, 0);
		Fill(new GameObject("AnimateMaskPulse", typeof(AnimateMask)).GetComponent<AnimateMask>());
		BGFlareAnimaton flare = new GameObject("BGFlareAnimaton", typeof(BGFlareAnimaton)).GetComponent<BGFlareAnimaton>();
		flare.P2 = 5f;
		GameObject panel = new GameObject("PanelAnimation", typeof(PanelAnimation));
		// PanelAnimation gets four children, Star1 to Star4.
		for (int i = 1; i <= 4; i++)
			Child(panel, "Star" + i, typeof(DummyScript));
		SpillingBloodScript blood = new GameObject("SpillingBloodScript", typeof(SpillingBloodScript)).GetComponent<SpillingBloodScript>();
		blood.bloodSpill = Child(blood.gameObject, "bloodSpill", typeof(tk2dSprite));
		// The renderer gets two new materials.
		new GameObject("TurnMatBlack", typeof(MeshRenderer), typeof(TurnMatBlack)).GetComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };

		GameObject targets = new GameObject("Targets");
		// Targets stand at x = -30 and z = 10, 20, 30. Waypoints use x = 30 with the same z
		// values.
		for (int i = 1; i <= 3; i++)
			Child(targets, "Target" + i).transform.position = new Vector3(-30, 0, 10 * i);
		new GameObject("MoveTowardsTarget", typeof(NavMeshAgent), typeof(MoveTowardsTarget)).GetComponent<MoveTowardsTarget>().targets = targets;
		GameObject path = new GameObject("Path");
		for (int i = 1; i <= 3; i++)
			Child(path, "WayPoint" + i, typeof(WayPoint)).transform.position = new Vector3(30, 0, 10 * i);
		ShipMovement ship = new GameObject("ShipMovement", typeof(Animator), typeof(NavMeshAgent), typeof(ShipMovement)).GetComponent<ShipMovement>();
		ship.Path = path.transform;
		// Breaks on the path are turned on, with BreakMin 1 and BreakMax 2.
		ship.PathBreak = true;
		ship.BreakMin = 1f;
		ship.BreakMax = 2f;
		Fill(ship);
		new GameObject("DummyAnimationEvents", typeof(DummyAnimationEvents));
		new GameObject("comboScript", typeof(comboScript));
	}

	/// <summary>
	/// Each pickup has a Collider and a Bonus of the given type and value.
	/// </summary>
	static GameObject Pickup(string name, Bonus.BonusType type, int value)
	{
		GameObject go = new GameObject(name, typeof(Collider), typeof(Bonus));
		go.transform.position = new Vector3(0, 0, 5);
		go.GetComponent<Bonus>().bonusType = type;
		go.GetComponent<Bonus>().value = value;
		return go;
	}
}
