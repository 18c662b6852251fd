using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The power-ups as the settings asset holds them (configs with placeholder prefabs, no art), the
/// project's physics layers for pickups, and power-up pads, boost pads and coins on the track.
/// </summary>
public static partial class SceneBuilder
{
	// Layers of the project's collision matrix: the racer's coin collider and the coins meet only
	// each other, and projectiles pass through checkpoints.
	public const int CoinLayer = 12;
	public const int ProjectileLayer = 13;
	public const int CheckPointLayer = 18;

	public static void SetUpLayers(Track track)
	{
		for (int i = 0; i < 32; i++)
		{
			Physics.IgnoreLayerCollision(CoinLayer, i, i != CoinLayer);
		}
		Physics.IgnoreLayerCollision(ProjectileLayer, CheckPointLayer, true);
		foreach (CheckPoint checkPoint in track.checkPoints)
		{
			checkPoint.gameObject.layer = CheckPointLayer;
		}
	}

	/// <summary>
	/// What the power-ups use on a racer prefab: the effect hardpoint on the model, a sound source
	/// and the coin collider on the coin layer.
	/// </summary>
	public static void AddPowerupParts(GameObject racerPrefab)
	{
		Racer racer = racerPrefab.GetComponent<Racer>();
		GameObject hardpoint = new GameObject("FX Hardpoint");
		hardpoint.transform.parent = racer.modelController.transform;
		hardpoint.AddComponent<FXHardpoint>().id = FXHardpoint.ID.AbilityTurbo;
		racer.audioController.boostSource = racerPrefab.AddComponent<AudioSource>();
		racer.coinCollider.gameObject.layer = CoinLayer;
	}

	/// <summary>
	/// The five power-ups (turbo, stun, shock, magnet, energy, in that order), and the settings'
	/// lists by race position: the leader gets turbo, magnet or energy, second place any of the
	/// five, and every place behind turbo, stun or shock.
	/// </summary>
	public static List<AbilityConfig> AddPowerups(GameSettings settings)
	{
		AbilityTurbo turbo = new AbilityTurbo { spriteName = "ability_turbo" };
		AbilityStun stun = new AbilityStun { spriteName = "ability_stun" };
		stun.prefab = Prefab("Stun Projectile", ProjectileLayer);
		stun.prefab.AddComponent<Rigidbody>();
		ProjectileStun projectile = stun.prefab.AddComponent<ProjectileStun>();
		projectile.projectileObject = Part(stun.prefab, "Projectile");
		projectile.explosion = Part(stun.prefab, "Explosion").AddComponent<ParticleSystem>();
		AbilityShock shock = new AbilityShock { spriteName = "ability_shock" };
		shock.shockMinePrefab = Prefab("Shock Mine", 0);
		shock.shockMinePrefab.GetComponent<SphereCollider>().radius = shock.radius;
		ShockMine mine = shock.shockMinePrefab.AddComponent<ShockMine>();
		mine.mineObject = Part(shock.shockMinePrefab, "Mine");
		mine.explosion = Part(shock.shockMinePrefab, "Explosion").AddComponent<ParticleSystem>();
		AbilityMagnet magnet = new AbilityMagnet { spriteName = "ability_magnet", prefab = EffectPrefab("Magnet FX") };
		AbilityEnergy energy = new AbilityEnergy { spriteName = "ability_energy", prefab = EffectPrefab("Energy FX") };

		settings.positionAbilities.Add(Abilities(turbo, magnet, energy));
		settings.positionAbilities.Add(Abilities(turbo, stun, shock, magnet, energy));
		settings.positionAbilities.Add(Abilities(turbo, stun, shock));
		return new List<AbilityConfig> { turbo, stun, shock, magnet, energy };
	}

	static GameSettings.PositionAbilities Abilities(params AbilityConfig[] configs)
	{
		GameSettings.PositionAbilities entry = new GameSettings.PositionAbilities();
		entry.abilities.AddRange(configs);
		return entry;
	}

	// An inactive prefab with a trigger sphere.
	static GameObject Prefab(string name, int layer)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.layer = layer;
		Object.DontDestroyOnLoad(go);
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = 2f;
		sphere.isTrigger = true;
		return go;
	}

	static GameObject Part(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// An effect shown on the racer's hardpoint: particles and a tinted shell that fades over time.
	static GameObject EffectPrefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Object.DontDestroyOnLoad(go);
		FXController fx = go.AddComponent<FXController>();
		fx.particleSystems = new List<ParticleSystem> { go.AddComponent<ParticleSystem>() };
		fx.particleBursts = new List<ParticleSystem>();
		go.AddComponent<TintTransition>().target = go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// The race scene's pickups on the racers' line: two power-up pads, a boost pad with the
	/// turbo (first in the leader's list) and a row of coins; the racer prefabs get their parts.
	/// </summary>
	public static void AddPickups(RaceController rc, Track track)
	{
		SetUpLayers(track);
		AddPowerupParts(rc.playerPrefab);
		AddPowerupParts(rc.aiPrefab);
		BuildPowerupPad(track, 150f, 0f);
		BuildPowerupPad(track, 650f, 0f);
		BuildBoostPad(track, 400f, 0f, ServiceManager.Settings.positionAbilities[0].abilities[0]);
		for (int i = 0; i < 10; i++)
		{
			BuildCoin(track, 240f + 4f * i, 0f, false);
		}
	}

	/// <summary>
	/// A power-up pad across the track at distance and rotation, serving the player and the AI.
	/// </summary>
	public static PowerupPad BuildPowerupPad(Track track, float distance, float rotation)
	{
		GameObject go = Pad("Powerup Pad", track, distance, rotation);
		PowerupPad pad = go.AddComponent<PowerupPad>();
		pad.cube = Part(go, "Cube");
		pad.particles = Part(go, "Particles").AddComponent<ParticleSystem>();
		pad.color = new Color(0.2f, 0.6f, 1f, 0.5f);
		pad.hitColor = new Color(1f, 1f, 1f, 0.1f);
		pad.colorCurve = AnimationCurve.Linear(0, 1, 1, 0);
		SetCollectionMask(pad, 3);
		go.SetActive(true);
		return pad;
	}

	/// <summary>
	/// A boost pad across the track at distance and rotation that applies ability, serving the
	/// player and the AI.
	/// </summary>
	public static BoostPad BuildBoostPad(Track track, float distance, float rotation, AbilityConfig ability)
	{
		GameObject go = Pad("Boost Pad", track, distance, rotation);
		BoostPad pad = go.AddComponent<BoostPad>();
		pad.abilityConfig = ability;
		pad.color = new Color(1f, 0.5f, 0f, 0.5f);
		pad.hitColor = Color.white;
		pad.colorCurve = AnimationCurve.Linear(0, 1, 1, 0);
		SetCollectionMask(pad, 3);
		go.SetActive(true);
		return pad;
	}

	/// <summary>
	/// A coin at hover height over the track, on the coin layer, for the player only. Its sphere is
	/// left solid: the coin makes it a trigger when it wakes.
	/// </summary>
	public static Coin BuildCoin(Track track, float distance, float rotation, bool magnetic)
	{
		VectorTransform pose = track.GetTransformAtDistance(distance, rotation, true);
		GameObject go = new GameObject("Coin");
		go.layer = CoinLayer;
		go.transform.position = pose.position + pose.up * 2f;
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = 1f;
		Coin coin = go.AddComponent<Coin>();
		coin.isMagnetic = magnetic;
		coin.magnetSpeed = 0.5f;
		return coin;
	}

	// An inactive pad: a trigger box over the surface and the gate light the pad tints.
	static GameObject Pad(string name, Track track, float distance, float rotation)
	{
		VectorTransform pose = track.GetTransformAtDistance(distance, rotation, true);
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = pose.position + pose.up * 2f;
		go.transform.rotation = Quaternion.LookRotation(pose.forward, pose.up);
		go.AddComponent<BoxCollider>().size = new Vector3(16f, 8f, 2f);
		MeshDeformCurve light = Part(go, "Gate Light").AddComponent<MeshDeformCurve>();
		MeshDeformCurve.MeshDeformConfig gate = new MeshDeformCurve.MeshDeformConfig();
		gate.instance = Part(light.gameObject, "Gate");
		gate.instance.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		light.deformSources.Add(gate);
		go.AddComponent<TrackPad>().lightDeform = light;
		return go;
	}

	// The collection mask is a serialized private field; the scene sets it as Unity would load it.
	static void SetCollectionMask(Collectable pickup, int mask)
	{
		FieldInfo field = typeof(Collectable).GetField("collectionMask", BindingFlags.Instance | BindingFlags.NonPublic);
		field.SetValue(pickup, System.Enum.ToObject(field.FieldType, mask));
	}
}
