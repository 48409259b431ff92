// The host's part: builds what the scene would hold and steps the ticks with the typed keys.
using System;
using System.Linq;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Every part gets a Renderer and goes into Engine.live, the list FixedStep ticks, so a part's
	/// components run only while it is listed there.
	/// </summary>
	static GameObject Part(Transform parent) {
		GameObject g = new GameObject();
		g.AddComponent<Renderer>();
		g.transform.parent = parent;
		Engine.live.Add(g);
		return g;
	}

	static PlaneScript Plane(int layer, float x, Color col, GameObject bullet) {
		GameObject g = Part(null);
		g.transform.position = new Vector3(x, 0, 0);
		// Yaw is nine times the negated x: the plane at -10 gets 90 degrees and the one at 10 gets
		// -90, turning forward (0,0,1) toward +x and -x respectively.
		g.transform.rotation = Quaternion.Euler(0, -9 * x, 0);
		g.AddComponent<AudioSource>();
		PlaneScript p = g.AddComponent<PlaneScript>();
		p.propeller = Part(g.transform).AddComponent<RotScript>();
		Part(g.transform).AddComponent<Collider>();
		p.healthbar = Part(null);
		p.opponentsScoreMesh = Part(null).AddComponent<TextMesh>();
		p.bulletPrefab = bullet;
		p.col = col;
		p.layer = layer;
		p.shoot = new AudioClip { name = "shoot" };
		p.hit = new AudioClip { name = "hit" };
		p.explode = new AudioClip { name = "explode" };
		return p;
	}

	public static PlaneScript[] Build() {
		Engine.live.Clear();
		GameObject bullet = Part(null);
		bullet.AddComponent<BulletScript>();
		// The bullet is taken out of Engine.live so the template itself never ticks; only the
		// copies Instantiate makes from it join the list.
		Engine.live.Remove(bullet);
		return new PlaneScript[] { Plane(8, -10, new Color(1, 0, 0), bullet), Plane(9, 10, new Color(0, 0, 1), bullet) };
	}

	static void Main() {
		PlaneScript[] planes = Build();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ');
			int ticks;
			if (!int.TryParse(words[0], out ticks)) {
				Console.WriteLine("usage: N key key...");
				continue;
			}
			// These keys stay held for every tick of this line, while an empty or non-numeric
			// first word prints usage without stepping.
			Engine.keys = words.Skip(1).ToArray();
			while (ticks-- > 0) {
				Engine.FixedStep();
			}
			foreach (PlaneScript p in planes) {
				Vector3 at = p.transform.position;
				Console.WriteLine("layer {0} at {1:0.00} {2:0.00} bar {3} {4} score {5}", p.gameObject.layer, at.x, at.y, p.healthbar.transform.localScale.x, p.renderer.enabled ? "shown" : "hidden", p.opponentsScoreMesh.text);
			}
		}
	}
}
