/*
 * Checks a ParticleSystem configured from JSON: how many particles exist at spawn, the
 * maxParticles cap on a further Emit, movement and shrinking over time, expiry, and timed looping
 * emission. Particles are counted as the Particle components under the system.
 */
using System.Linq;
using UI.Effects;
using UnityEngine;
using Xunit;

public class ParticleSystemTests : SceneTest
{
	/// <summary>
	/// Shared dynamics for both tests. Lifetime and scale ranges are fixed at 1 and speed at 60,
	/// and the scale curve falls from 1 to 0, so a live particle ends up smaller than it started.
	/// </summary>
	private const string Dynamics = "\"_particleDynamics\": { \"lifeTimeRange\": { \"x\": 1, \"y\": 1 }, \"speedRange\": { \"x\": 60, \"y\": 60 }, "
		+ "\"speedOverLifeTime\": { \"keys\": [ { \"time\": 0, \"value\": 1 } ] }, \"scaleRange\": { \"x\": 1, \"y\": 1 }, "
		+ "\"scaleOverLifeTime\": { \"keys\": [ { \"time\": 0, \"value\": 1 }, { \"time\": 1, \"value\": 0 } ] }, \"colorOverLifeTime\": {} }, \"_textures\": [ {} ]";

	private static Particle[] Particles(ParticleSystem system) => system.GetComponentsInChildren<Particle>();

	[Fact]
	public void EmitsAtAwakeUpToTheCapMovesAndExpires()
	{
		var system = StandIn.Spawn<ParticleSystem>("Particles", "{ \"_particlesPerEmission\": 5, \"maxParticles\": 8, " + Dynamics + " }");
		Assert.Equal(5, Particles(system).Length);

		// Five more on top of the five from spawn would make ten, but maxParticles holds the count
		// at 8.
		system.Emit();
		Assert.Equal(8, Particles(system).Length);

		Vector3 before = Particles(system)[0].transform.position;
		StandIn.Frames(10);
		Assert.NotEqual(before, Particles(system)[0].transform.position);
		Assert.True(Particles(system)[0].transform.localScale.x < 1f);

		StandIn.Frames(60);
		Assert.Empty(Particles(system));
	}

	[Fact]
	public void LoopingEmitsOncePerDelay()
	{
		// The Replace matches both the lifetime range and the scale range, so both become 9. The
		// longer lifetime keeps both emitted particles alive through the 60 frames.
		var system = StandIn.Spawn<ParticleSystem>("Particles", "{ \"_loop\": true, \"_loopEmissionDelay\": 0.5, \"_particlesPerEmission\": 1, \"maxParticles\": 10, "
			+ Dynamics.Replace("\"x\": 1, \"y\": 1", "\"x\": 9, \"y\": 9") + " }");
		Assert.Empty(Particles(system));

		StandIn.Frames(60);
		Assert.Equal(2, Particles(system).Length);
	}
}
