// The Game scene's enemies, pickups and power-ups: their prefabs and spawners. Each spawner is named
// type + "Spawner" and reads the level's spawner of that type; one that the level lacks stays idle.
// On-tile entities come through TileSpawner.entitySpawners; the tractor and the UFO spawn themselves
// and come in from off the board. Effects carry a GUITexture so that `show` lists them while they last.
using System;
using UnityEngine;

static partial class Scenes
{
	/// <summary>A prefab effect: an image that removes itself after the given seconds (0: kept until its owner drops it).</summary>
	static GameObject ImageEffect(string name, float seconds)
	{
		return Prefab(() =>
		{
			GameObject g = Obj(name);
			Add<GUITexture>(g).texture = Tex(name);
			if (seconds > 0) Add<DelayThenDestroy>(g).delayTime = seconds;
			return g;
		});
	}

	/// <summary>The chicken's power-ups and pickup rule (call inside the chicken's Prefab): a worm makes
	/// her super (music, a glow while it lasts); the boost button bursts her speed; she kills the pickups
	/// she walks over.</summary>
	static void ChickenPowers(GameObject chicken, GameObject superGlow)
	{
		EntityCollider c = chicken.GetComponent<EntityCollider>();
		c.killsEntities = new EntityBase.EntityType[] { EntityBase.EntityType.Coin, EntityBase.EntityType.Clock,
			EntityBase.EntityType.Worm, EntityBase.EntityType.Egg, EntityBase.EntityType.Chick };
		c.superCollisionAudio = Clip("super smash", 0.5f);
		EntitySuper super = Add<EntitySuper>(chicken);
		super.superMusic = Clip("super music", 8f);
		super.audioClipsToSpawn = new AudioClip[] { Clip("power up", 0.5f) };
		super.prefabsToSpawn = new GameObject[] { superGlow };
		EntityBoosterBurst boost = Add<EntityBoosterBurst>(chicken);
		boost.boostAudio = Clip("boost", 0.5f);
		ParticleEmitter trail = Add<ParticleEmitter>(Obj("BoostTrail", chicken.transform));
		trail.emit = false;
		boost.emitters = new ParticleEmitter[] { trail };
	}

	static EntityBase.EntityType[] Types(params EntityBase.EntityType[] types) { return types; }

	/// <summary>Every entity type but the one given: what a pickup or the coop ignores, so that only the
	/// chicken collects their rewards.</summary>
	public static EntityBase.EntityType[] AllBut(EntityBase.EntityType type)
	{
		return Array.FindAll((EntityBase.EntityType[])Enum.GetValues(typeof(EntityBase.EntityType)), t => t != type);
	}

	/// <summary>An entity that flies in over the board (call inside Prefab): no collider, so it touches nothing on its way.</summary>
	static GameObject Flyer(string name, EntityBase.EntityType type)
	{
		GameObject g = Obj(name);
		EntityBase e = Add<EntityBase>(g);
		e.entityType = type;
		e.baseType = EntityBase.BaseType.Enemy;
		return g;
	}

	/// <summary>Adds the enemy and pickup spawners to the tile spawner (after the chicken), the
	/// self-spawning tractor and UFO, and the boost button.</summary>
	static void Enemies(TileSpawner tiles, EntitySpawnManager chickens)
	{
		EntitySpawnManager chicks = Spawner<EntitySpawnManager>("Chick", ChickPrefab(), false);
		EntitySpawnManager eggs = Spawner<EntitySpawnManager>("Egg", EggPrefab(), false);
		eggs.subSpawnManager = chicks;
		EntitySpawnManager boxes = Spawner<EntitySpawnManager>("Boxes", BoxesPrefab(), false);
		EntitySpawnManager coins = Spawner<EntitySpawnManager>("Coin", CoinPrefab(), false);
		tiles.entitySpawners = new EntitySpawnManager[] { chickens,
			Spawner<EntitySpawnManager>("Fox", FoxPrefab(), false), Spawner<EntitySpawnManager>("Bee", BeePrefab(), false),
			boxes, Spawner<EntitySpawnManager>("Worm", PickupPrefab("Worm", EntityBase.EntityType.Worm, "gulp"), false),
			eggs, Spawner<EntitySpawnManager>("Clock", ClockPrefab(), false), coins };

		// The tractor drops boxes; while its boxes lie on the board no other tractor comes.
		EntitySpawnManager tractors = Spawner<EntitySpawnManager>("Tractor", TractorPrefab(), true);
		tractors.subSpawnManager = boxes;
		tractors.limitWithSubSpawner = true;
		// The UFO lifts a coin and sets it down elsewhere.
		Spawner<EntitySpawnManager>("UFO", UfoPrefab(), true).subSpawnManager = coins;

		Add<BoostMonitor>(Button("BoostButton", null, 0.08f, 0.08f, 0.12f, 0.1f, "Chicken", "StartBoost", string.Empty));
	}

	static GameObject FoxPrefab()
	{
		GameObject landing = Prefab(() =>
		{
			GameObject g = Obj("FoxLanding");
			Add<ParticleEmitter>(g);
			Add<DelayThenDestroy>(g).delayTime = 0.5f;
			return g;
		});
		GameObject stars = ImageEffect("DizzyStars", 0);
		GameObject poof = ImageEffect("Poof", 1f);
		return Prefab(() =>
		{
			GameObject g = Entity("Fox", EntityBase.EntityType.Fox, EntityBase.BaseType.Enemy, 2f);
			g.GetComponent<EntityCollider>().killsEntities = Types(EntityBase.EntityType.Chicken);
			MovementFox m = Add<MovementFox>(g);
			m.waitDelay = new Vector2(1f, 3f);
			m.landingParticlePrefab = landing;
			m.avoidEntities = Types(EntityBase.EntityType.Fox, EntityBase.EntityType.Bee, EntityBase.EntityType.Boxes);
			Add<EntityDizzy>(g).dizzyPrefab = stars;
			Add<EntityOnSpawn>(g).audioClipsToSpawn = new AudioClip[] { Clip("fox bark", 0.5f) };
			EntityOnKill kill = Add<EntityOnKill>(g);
			kill.audioClipsToSpawn = new AudioClip[] { Clip("fox yelp", 0.5f) };
			kill.prefabsToSpawn = new GameObject[] { poof };
			return g;
		});
	}

	static GameObject BeePrefab()
	{
		GameObject stars = ImageEffect("DizzyStars", 0);
		GameObject poof = ImageEffect("Poof", 1f);
		return Prefab(() =>
		{
			GameObject g = Entity("Bee", EntityBase.EntityType.Bee, EntityBase.BaseType.Enemy, 1.5f);
			g.GetComponent<EntityCollider>().killsEntities = Types(EntityBase.EntityType.Chicken);
			MovementBee m = Add<MovementBee>(g);
			m.waitDelay = new Vector2(2f, 4f);
			m.beginMoveAudio = Clip("buzz", 0.5f);
			m.avoidEntities = Types(EntityBase.EntityType.Fox, EntityBase.EntityType.Bee, EntityBase.EntityType.Boxes);
			Animation wings = Add<Animation>(Obj("Wings", g.transform, new Vector3(0, 1, 0)));
			wings.clip = new AnimationClip("flap");
			wings.playAutomatically = false;
			Add<EntityDizzy>(g).dizzyPrefab = stars;
			EntityOnKill kill = Add<EntityOnKill>(g);
			kill.audioClipsToSpawn = new AudioClip[] { Clip("bee splat", 0.5f) };
			kill.prefabsToSpawn = new GameObject[] { poof };
			return g;
		});
	}

	/// <summary>Three crates that block the road (deflect the chicken); each turn of their tile throws one off.</summary>
	static GameObject BoxesPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = Entity("Boxes", EntityBase.EntityType.Boxes, EntityBase.BaseType.Enemy, 2.5f);
			g.GetComponent<EntityCollider>().deflectsEntities = Types(EntityBase.EntityType.Chicken);
			GameObject[] crates = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				crates[i] = Obj("Box" + (i + 1), g.transform, new Vector3(i == 1 ? 0.6f : -0.6f, i == 2 ? 1.2f : 0, 0));
				Add<GUITexture>(crates[i]).texture = Tex("crate");
			}
			Add<EntityDizzyBoxes>(g).boxObjects = crates;
			Add<EntityOnDestroy>(g).audioClipsToSpawn = new AudioClip[] { Clip("crates gone", 1f) };
			return g;
		});
	}

	static GameObject TractorPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = Flyer("Tractor", EntityBase.EntityType.Tractor);
			EntityMovementHelicopter m = Add<EntityMovementHelicopter>(g);
			// It leaves its boxes only on an empty road tile.
			m.avoidEntities = Types(EntityBase.EntityType.Chicken, EntityBase.EntityType.Fox, EntityBase.EntityType.Bee,
				EntityBase.EntityType.Boxes, EntityBase.EntityType.Coin, EntityBase.EntityType.Clock, EntityBase.EntityType.Worm,
				EntityBase.EntityType.Egg, EntityBase.EntityType.Chick);
			TractorWheelRotator wheels = Add<TractorWheelRotator>(g);
			wheels.wheelSpeed = 12f;
			wheels.rearLeftWheel = Obj("RearLeftWheel", g.transform, new Vector3(-1, 0.5f, -1));
			wheels.rearRightWheel = Obj("RearRightWheel", g.transform, new Vector3(1, 0.5f, -1));
			wheels.frontLeftWheel = Obj("FrontLeftWheel", g.transform, new Vector3(-1, 0.4f, 1));
			wheels.frontRightWheel = Obj("FrontRightWheel", g.transform, new Vector3(1, 0.4f, 1));
			Add<EntityOnSpawn>(g).audioClipsToSpawn = new AudioClip[] { Clip("tractor engine", 2f) };
			return g;
		});
	}

	static GameObject UfoPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = Flyer("UFO", EntityBase.EntityType.None);
			EntityMovementUFO m = Add<EntityMovementUFO>(g);
			m.avoidEntities = Types(EntityBase.EntityType.Chicken, EntityBase.EntityType.Fox, EntityBase.EntityType.Bee,
				EntityBase.EntityType.Boxes);
			m.lightBeam = Obj("LightBeam", g.transform);
			m.lightBeam.transform.localScale = new Vector3(2, 10, 2);
			Add<GUITexture>(m.lightBeam).texture = Tex("light beam");
			Add<EntityOnSpawn>(g).audioClipsToSpawn = new AudioClip[] { Clip("ufo hum", 2f) };
			return g;
		});
	}

	/// <summary>A coin spins in place; killed (walked over) it leaves a sparkle through its entity action.</summary>
	static GameObject CoinPrefab()
	{
		GameObject sparkle = ImageEffect("Sparkle", 0.5f);
		return Prefab(() =>
		{
			GameObject g = PickupObj("Coin", EntityBase.EntityType.Coin, "coin clink");
			Add<EntityMovementRotateInSpot>(g);
			Add<EntityOnSpawn>(g).audioClipsToSpawn = new AudioClip[] { Clip("coin appears", 0.3f) };
			EntityActionSpawnPrefab action = Add<EntityActionSpawnPrefab>(g);
			action.actionType = EntityActionBase.ActionType.OnKill;
			action.prefab = sparkle;
			return g;
		});
	}

	static GameObject ClockPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = PickupObj("Clock", EntityBase.EntityType.Clock, "clock tick");
			Add<rotate>(g).rotSpeed = 90f;
			return g;
		});
	}

	/// <summary>An egg that hatches a chick after the level's SubDelay; its shell is left behind.</summary>
	static GameObject EggPrefab()
	{
		GameObject puff = ImageEffect("HatchPuff", 0.5f);
		GameObject shell = ImageEffect("EggShell", 1f);
		return Prefab(() =>
		{
			GameObject g = PickupObj("Egg", EntityBase.EntityType.Egg, "egg crunch");
			EntityActionTriggerSpawner hatch = Add<EntityActionTriggerSpawner>(g);
			hatch.spawnAudioClip = Clip("egg crack", 0.5f);
			hatch.spawnFxPrefab = puff;
			Add<EntityOnDestroy>(g).prefabsToSpawn = new GameObject[] { shell };
			return g;
		});
	}

	static GameObject ChickPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = PickupObj("Chick", EntityBase.EntityType.Chick, "chick saved");
			Add<EntityOnSpawn>(g).audioClipsToSpawn = new AudioClip[] { Clip("cheep", 0.5f) };
			return g;
		});
	}

	static GameObject PickupPrefab(string name, EntityBase.EntityType type, string killClip)
	{
		return Prefab(() => PickupObj(name, type, killClip));
	}

	/// <summary>A pickup object (call inside Prefab): score, time, objective or super come from its
	/// spawner's Collision config; a clip plays when the chicken takes it.</summary>
	static GameObject PickupObj(string name, EntityBase.EntityType type, string killClip)
	{
		GameObject g = Entity(name, type, EntityBase.BaseType.Collectable, 1f);
		g.GetComponent<EntityCollider>().ignoreEntities = AllBut(EntityBase.EntityType.Chicken);
		Add<EntityOnKill>(g).audioClipsToSpawn = new AudioClip[] { Clip(killClip, 0.5f) };
		return g;
	}
}
