using System.Collections.Generic;
using UnityEngine;

// Power-up pads give power-ups by race position; each power-up does its effect; boost pads,
// coins and magnetic pickups.
public class PowerupTests
{
	readonly RaceController rc;
	readonly GameSettings settings = new GameSettings();
	readonly List<AbilityConfig> abilities;

	// The track with the project's layers, the services holding the power-ups, a race under way.
	public PowerupTests()
	{
		Host.Reset();
		SceneBuilder.SetUpLayers(SceneBuilder.BuildTrack());
		GameObject services = new GameObject("Services");
		SceneBuilder.AddStringTables(services);
		services.AddComponent<ServiceManager>().settings = settings;
		services.AddComponent<AudioManager>();
		abilities = SceneBuilder.AddPowerups(settings);
		rc = new GameObject("Race Controller").AddComponent<RaceController>();
		rc.currentEvent = new TimeTrialEvent();
		rc.state = RaceControllerState.Racing;
	}

	// A racer with its power-up parts over the top of the tube at distance, flying on at speed.
	Racer Spawn(bool player, float distance, float speed)
	{
		GameObject prefab = SceneBuilder.BuildRacerPrefab(player);
		SceneBuilder.AddPowerupParts(prefab);
		GameObject go = (GameObject)Object.Instantiate(prefab);
		VectorTransform pose = Track.Instance.GetTransformAtDistance(distance, 0f, true);
		go.transform.position = pose.position + pose.up * 2f;
		go.transform.rotation = Quaternion.LookRotation(pose.forward, pose.up);
		go.SetActive(true);
		Racer racer = go.GetComponent<Racer>();
		racer.rigidbody.velocity = pose.forward * speed;
		rc.racers.Add(racer);
		return racer;
	}

	// Frames until done, for at most seconds.
	static void StepUntil(System.Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done() && Host.Exceptions.Count == 0; i++) Host.Step(1f / 60f);
	}

	static float Distance(Transform t)
	{
		return Track.Instance.FindNearestTrackPoint(t.position).distance;
	}

	class Seen : MonoBehaviour
	{
		public static List<Transform> all = new List<Transform>();
		void Awake() { all.Add(transform); }
	}

	[Fact]
	public void PadGivesPowerupForPositionUnlessHeldAndRespawns()
	{
		// One power-up per place, so the pick shows the list used; fifth place reads the last list.
		for (int i = 0; i < 3; i++)
			settings.positionAbilities[i].abilities = new List<AbilityConfig> { abilities[i + 2] };
		PowerupPad pad = SceneBuilder.BuildPowerupPad(Track.Instance, 20f, 0f);
		Racer holder = Spawn(true, 5f, 30f);
		Racer empty = Spawn(true, -5f, 30f);
		holder.config.SetPowerupAbility(abilities[0]);
		empty.PositionInRace = 5;

		Host.Run(0.8f);
		Assert.True(Distance(holder.transform) > 22f);
		Assert.Same(abilities[0], holder.config.GetPowerupAbility().config);
		Assert.True(pad.cube.activeSelf);

		Host.Run(0.8f);
		Assert.True(Distance(empty.transform) > 22f);
		Assert.Same(abilities[4], empty.config.GetPowerupAbility().config);
		// A racer not yet placed reads the leader's list.
		Assert.Same(settings.positionAbilities[0].abilities, settings.GetPositionAbilityList(0, null));
		Assert.False(pad.cube.activeSelf);
		Assert.False(pad.collider.enabled);

		Host.Run(3f);
		Assert.True(pad.cube.activeSelf);
		Assert.True(pad.collider.enabled);
		Assert.True(pad.particles.enableEmission);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EachPowerupDoesItsEffect()
	{
		Seen.all.Clear();
		((AbilityShock)abilities[2]).shockMinePrefab.AddComponent<Seen>();
		Racer racer = Spawn(true, 0f, 30f);
		Racer ahead = Spawn(true, 40f, 10f);

		// Turbo: each firing steps the boost up a stage and spends the power-up.
		racer.config.SetPowerupAbility(abilities[0]);
		racer.ActivateAbility();
		Assert.Equal(1, racer.engine.boostStage);
		Assert.False(racer.config.HasPowerup);
		racer.config.SetPowerupAbility(abilities[0]);
		racer.ActivateAbility();
		Assert.Equal(2, racer.engine.boostStage);

		// Stun: the projectile flies along the track past its owner into the racer ahead.
		racer.config.SetPowerupAbility(abilities[1]);
		racer.ActivateAbility();
		Host.Run(1.5f);
		Assert.Equal(0.5f, ahead.engine.stunPower);
		Assert.Equal(0f, racer.engine.stunPower);

		// Shock: mines at 0.5, 1.0 and 1.5s, each where the racer was, so they trail behind it.
		racer.config.SetPowerupAbility(abilities[2]);
		racer.ActivateAbility();
		Host.Run(0.45f);
		Assert.Empty(Seen.all);
		Host.Run(0.1f);
		Assert.Single(Seen.all);
		Host.Run(1f);
		Assert.Equal(3, Seen.all.Count);
		float d0 = Distance(Seen.all[0]), d1 = Distance(Seen.all[1]), d2 = Distance(Seen.all[2]);
		Assert.True(d0 < d1 && d1 < d2 && d2 < Distance(racer.transform));

		// Magnet and energy together: the coin collider widens and the recharge factor drops for
		// their 10s, with the magnet's effect shown on the hardpoint; then both come back.
		racer.config.SetPowerupAbility(abilities[3]);
		Ability magnet = racer.config.GetPowerupAbility();
		racer.ActivateAbility();
		racer.config.SetPowerupAbility(abilities[4]);
		racer.ActivateAbility();
		Host.Run(9.8f);
		Assert.Equal(10f, racer.coinCollider.radius);
		Assert.Equal(0.5f, racer.abilityRechargeFactor);
		Assert.True(magnet.IsVisible);
		Assert.Same(racer.modelController.GetHardpoint<Transform>(FXHardpoint.ID.AbilityTurbo), magnet.instance.transform.parent);
		// The effect's transition tints it and fades it over its time.
		magnet.SetColor(Color.red);
		magnet.SetTime(0.25f);
		Assert.Equal(new Color(1, 0, 0, 0.75f), magnet.instance.GetComponent<Renderer>().material.GetColor("_TintColor"));
		Host.Run(0.3f);
		Assert.Equal(2f, racer.coinCollider.radius);
		Assert.Equal(1f, racer.abilityRechargeFactor);
		Assert.False(magnet.IsVisible);

		// An effect put back in the pool is not shown again from there: showing spawns it anew.
		Transform hardpoint = racer.modelController.GetHardpoint<Transform>(FXHardpoint.ID.AbilityTurbo);
		magnet.Hide(hardpoint, true);
		magnet.Show(hardpoint);
		Assert.True(magnet.IsVisible);
		Assert.Same(hardpoint, magnet.instance.transform.parent);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoostPadCoinAndMagneticCoin()
	{
		ProfileManager.AddSoftCurrency(10);
		abilities[0].fxAudio = new AudioClip();
		BoostPad boost = SceneBuilder.BuildBoostPad(Track.Instance, 15f, 0f, abilities[0]);
		Coin coin = SceneBuilder.BuildCoin(Track.Instance, 20f, 0f, false);
		Coin magnetic = SceneBuilder.BuildCoin(Track.Instance, 30f, 0f, true);
		Racer racer = Spawn(true, 5f, 30f);
		Assert.True(coin.collider.isTrigger);

		// One stage from one pad, at once, though the body and the coin collider both pass it.
		StepUntil(() => racer.engine.boostStage > 0, 2f);
		Assert.InRange(Distance(racer.transform), 10f, 17f);
		Host.Run(0.2f);
		Assert.Equal(1, racer.engine.boostStage);
		Assert.Equal(new[] { abilities[0].fxAudio }, Host.SoundsPlayed);

		StepUntil(() => !coin.gameObject.activeSelf, 2f);
		Assert.Equal(11, ProfileManager.GetSoftCurrency());

		// The magnetic coin is drawn in over its magnetSpeed before it counts.
		StepUntil(() => !magnetic.collider.enabled, 2f);
		Assert.Equal(11, ProfileManager.GetSoftCurrency());
		Host.Run(0.3f);
		Assert.True(magnetic.gameObject.activeSelf);
		Assert.InRange((magnetic.transform.position - racer.transform.position).magnitude, 0f, 1.5f);
		Host.Run(0.3f);
		Assert.False(magnetic.gameObject.activeSelf);
		Assert.Equal(12, ProfileManager.GetSoftCurrency());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MinesSpareTheirDropperAndProjectilesEndAtTheFirstHit()
	{
		Seen.all.Clear();
		((AbilityShock)abilities[2]).shockMinePrefab.AddComponent<Seen>();
		Racer owner = Spawn(true, 0f, 30f);
		// Outside the racing state a coin is left where it is.
		rc.state = RaceControllerState.Finished;
		Coin coin = SceneBuilder.BuildCoin(Track.Instance, 8f, 0f, false);
		Host.Run(0.5f);
		Assert.True(Distance(owner.transform) > 10f);
		Assert.True(coin.gameObject.activeSelf);
		rc.state = RaceControllerState.Racing;

		owner.config.SetPowerupAbility(abilities[2]);
		owner.ActivateAbility();
		Host.Run(2.1f);
		Assert.Equal(3, Seen.all.Count);

		// A stun fired from behind meets the first mine: mine and projectile both go off, and the
		// mines beyond and the racer ahead are untouched.
		Racer follower = Spawn(true, 0f, 30f);
		follower.config.SetPowerupAbility(abilities[1]);
		follower.ActivateAbility();
		Host.Run(0.4f);
		ShockMine[] mines = System.Array.ConvertAll(Seen.all.ToArray(), t => t.GetComponent<ShockMine>());
		Assert.False(mines[0].mineObject.activeSelf);
		Assert.True(mines[1].mineObject.activeSelf);

		// The follower flies into the next mine and is stunned; the dropper never was.
		StepUntil(() => follower.engine.stunPower > 0, 3f);
		Assert.Equal(0.5f, follower.engine.stunPower);
		Assert.False(mines[1].mineObject.activeSelf);
		Assert.Equal(0f, owner.engine.stunPower);
		// The blasts end and the mines go back to the pool.
		Host.Run(6f);
		Assert.False(mines[0].gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
