using UnityEngine;
using Xunit;

// Engine.live: ten plane parts, then bullets.
public class PlaneTests {
	PlaneScript[] p = Host.Build();

	static void Step(int ticks, params string[] keys) {
		Engine.keys = keys;
		while (ticks-- > 0) {
			Engine.FixedStep();
		}
	}

	float Bar() { return p[1].healthbar.transform.localScale.x; }

	[Fact]
	public void Flight() {
		Step(167);
		Assert.Equal(-14.95, p[0].transform.position.x, 2);
		Step(1, "right", "up");
		Assert.Equal(11.25, p[0].propeller.rotVec.z);
		Assert.NotEqual(p[0].transform.rotation, p[0].propeller.transform.rotation);
		Assert.True(p[0].transform.position.y > 0);
	}

	[Fact]
	public void FiringCadence() {
		p[0].transform.position = new Vector3(14, 0, 0);
		Step(1);
		Step(11, "left");
		// Ten plane parts plus the three bullets fired during those eleven ticks.
		Assert.Equal(13, Engine.live.Count);
		Assert.Equal(new Color(1, 0, 0), Engine.live[12].renderer.material.color);
		Assert.Equal(8, Engine.live[12].layer);
	}

	[Fact]
	public void BulletExpiry() {
		p[1].transform.position = new Vector3(0, 6, 0);
		Step(1);
		Step(1, "left");
		Step(50);
		// After fifty idle ticks the bullet is still listed; the next tick removes it.
		Assert.Equal(11, Engine.live.Count);
		Step(1);
		Assert.Equal(10, Engine.live.Count);
	}

	[Fact]
	public void HitOnlyAfterInvincibility() {
		Step(1);
		p[1].transform.position = new Vector3(-6, 0, 0);
		p[1].transform.rotation = p[0].transform.rotation;
		Step(1, "left");
		Step(20);
		Assert.Equal(10, Engine.live.Count);
		Step(78);
		Step(1, "left");
		Step(20);
		Assert.Equal(9.5, Bar());
	}

	[Fact]
	public void Respawn() {
		Step(100);
		for (int i = 0; i < 19; i++) {
			p[1].TakeHit();
		}
		Step(1);
		// Nineteen hits cost 0.5 each, taking the bar from 10 to 0.5; the twentieth respawns the
		// plane at x 10 with a full bar.
		Assert.Equal(0.5, Bar());
		p[1].TakeHit();
		Assert.Equal(10, p[1].transform.position.x);
		Step(1);
		Assert.Equal(10, Bar());
		Assert.Equal("1", p[1].opponentsScoreMesh.text);
	}

	[Fact]
	public void Flash() {
		Step(5);
		Assert.False(p[0].propeller.renderer.enabled);
		Step(5);
		Assert.True(p[0].renderer.enabled);
	}

	[Fact]
	public void StartColoursAndLayers() {
		Step(1);
		Assert.Equal(new Color(0, 0, 1), p[1].propeller.renderer.material.color);
		Assert.Equal(9, p[1].propeller.gameObject.layer);
	}
}
