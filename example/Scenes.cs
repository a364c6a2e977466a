// The host's part: the objects of each scene that the scripts look up, as plain blanks (no art).
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Any name starting with Map, such as Map3, builds the same map. An unknown name prints a
	/// notice and leaves the scene empty, since Load has already cleared it.
	/// </summary>
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "Op": new GameObject("Op").AddComponent<Op>(); break;
			case "Main": Menu(); break;
			case "ChM": ChM(); break;
			case "Collection": Collection(); break;
			case "Loader": new GameObject("Loader").AddComponent<LevelLoader>(); break;
			case "Ho": Ho(); break;
			case "Body": Body(); break;
			default:
				if (scene.StartsWith("Map")) Map();
				else Engine.Out.WriteLine("no scene " + scene);
				break;
		}
	}

	/// <summary>
	/// Without a parent, the local position is also the world position; the tag defaults to
	/// Untagged.
	/// </summary>
	static GameObject O(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Returns the object it was given, so calls chain as Box(O(...)) does throughout.
	/// </summary>
	static GameObject Box(GameObject g, float sx = 1, float sy = 1, float sz = 1, bool trigger = false)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// A button is a 0.2-unit cube collider at its spot, so a click aimed at it has something to
	/// hit.
	/// </summary>
	static GameObject Button(string name, string tag, float x, float y, GameObject parent = null, float z = 0)
	{
		return Box(O(name, tag, x, y, z, parent), 0.2f, 0.2f, 0.2f);
	}

	static void MenuCamera() { O("MainCamera", "MainCamera", 0, 0, -10).AddComponent<Camera>(); }

	static void Menu()
	{
		MenuCamera();
		GameObject menu = O("Menu");
		menu.AddComponent<MenuController>();
		menu.AddComponent<AdMob>();
		GameObject bm = O("BM");
		Box(O("LEF", "LEF", -3, 0, 0, bm));
		Box(O("RIG", "RIG", 3, 0, 0, bm));
		Box(O("FIRE", "FIRE", 0, -2, 0, O("BQ")));
		O("Loading");
	}

	static void ChM()
	{
		MenuCamera();
		GameObject c = O("Carousel", "Untagged", 0, 0, 20);
		c.AddComponent<CMC>();
		O("Loading");
		for (int n = 1; n <= 5; n++)
		{
			O("Ax" + n, "Untagged", 0, 0, 0, c);
			O("M" + n + "A", "Untagged", 0, 0, 0, c);
			O("M" + n + "B", "Untagged", 0, 0, 0, c);
			O("M" + n + "C", "Untagged", 0, 0, 0, c);
			// The third set has Sphere001 and Tube001 where the other sets have Space1, Space2,
			// Space4 and Space5.
			if (n == 3) { O("Sphere001", "Untagged", 0, 0, 0, c); O("Tube001", "Untagged", 0, 0, 0, c); }
			else O("Space" + n, "Untagged", 0, 0, 0, c);
			O("Coin" + n, "Untagged", 0, 0, 0, c);
			// MAP01 to MAP05 stand in a row at y = -3 with x = 2n - 6, giving -4, -2, 0, 2 and 4.
			Box(O("MAP0" + n, "MAP0" + n, n * 2 - 6, -3, 0));
		}
		Box(O("Lef", "LEF", -8, 0, 0));
		Box(O("Rig", "RIG", 8, 0, 0));
	}

	static void Collection()
	{
		MenuCamera();
		O("GM").AddComponent<GM>();
		GameObject st = O("CoSt");
		st.AddComponent<CoSt>();
		O("CoCo");
		// Twenty-five slots give 26 children: Space1, Space2, Sphere001, Tube001, then Space4 to
		// Space25.
		for (int n = 1; n <= 25; n++)
			if (n == 3) { O("Sphere001", "Untagged", 0, 0, 0, st); O("Tube001", "Untagged", 0, 0, 0, st); }
			else O("Space" + n, "Untagged", 0, 0, 0, st);
		Box(O("BUB", "BUB", -4, -3, 0));
		Box(O("BUC", "BUC", 0, -3, 0));
		Box(O("BUS", "BUS", 4, -3, 0));
	}

	static void Body()
	{
		// The slab is one unit thick and centred at y = -0.5, so its top face is at y = 0; it sits
		// on layer 8.
		Box(O("Ground", "Untagged", 0, -0.5f, 0), 200, 1, 200).layer = 8;
		GameObject b = O("Body", "Player", 0, 1, 0);
		b.AddComponent<Animator>();
		b.AddComponent<CharacterController>();
		b.AddComponent<PlayerAnimationController>();
	}

	static GameObject Prefab(string name, string tag = "Untagged")
	{
		// The template and its children are taken out of the scene's object list before any
		// components are added. Those components therefore get no Start or Update of their own and
		// are only copied when the template is instantiated.
		return Engine.Prefab(O(name, tag));
	}

	static AudioClip Clip(string name) { return new AudioClip(name); }

	// The player, its cameras and on-screen controls, the Rotary and its checklist, and a ground.
	static GameObject Rig()
	{
		Box(O("Ground", "Untagged", 0, -0.5f, 0), 2000, 1, 2000).layer = 8;
		GameObject p = Box(O("Player", "Player", 0, 1, -50), 1, 2, 1);
		p.AddComponent<Rigidbody>();
		O("Head", "Head", 0, 0.8f, 0, p);
		O("WingL", "WingL", -0.5f, 0, 0, p);
		O("WingR", "WingR", 0.5f, 0, 0, p);
		O("Gun", "Gun", 0.3f, 0, 0.5f, p);
		// The view that the scope zooms, and the camera the controls are clicked through.
		O("MainCamera", "MainCamera", 0, 0.6f, 0, p).AddComponent<Camera>().enabled = false;
		// Camera.main skips a disabled camera, so of the two cameras tagged MainCamera this one is
		// main, and the host's clicks by object name project through it.
		O("HudCamera", "MainCamera", 0, 0.6f, 0, p).AddComponent<Camera>();
		GameObject f = O("FollowCamera", "Camera", 0, 1, -65);
		f.AddComponent<Camera>();
		// Tagged Camera, not MainCamera, so Camera.main never picks this follower.
		f.AddComponent<SmoothFollow>().target = p.transform;

		// The HUD rides with the player, two units in front of both cameras and at their height,
		// so its buttons, within 1.5 units of its centre, stay in the HUD camera's 60-degree view.
		GameObject hud = O("HUD", "Untagged", 0, 0.6f, 2, p);
		Button("RotaryDown", "RMD", -1.5f, 0.8f, hud);
		Button("RotaryUp", "RM", -1.1f, 0.8f, hud);
		Button("BS", "BS", 1.5f, -0.6f, hud);
		Button("BR", "BR", 1.5f, -0.2f, hud);
		Button("BJ", "BJ", 1.5f, 0.2f, hud);
		Button("BSC", "BSC", 1.5f, 0.6f, hud);
		O("BL", "BL", 1.1f, -0.6f, 0, hud);
		O("SC", "SC", 0, 0, 0, hud);
		O("Shot", "Untagged", 0, 0, 0, hud);
		GameObject q = O("QuitDialog", "Untagged", 0, 0, 0, hud);
		Button("NO", "NO", -0.5f, -0.5f, q);
		Button("YES", "YES", 0.5f, -0.5f, q);
		O("Play", "Untagged", 0, 0, 0, hud);
		O("LOAD", "Untagged", 0, 0, 0, hud);
		// NEXT is tagged NEX and RELOAD is tagged RES, so a lookup by tag must use the tag, not
		// the name.
		Button("NEXT", "NEX", -0.8f, -0.9f, hud);
		Button("RELOAD", "RES", -0.4f, -0.9f, hud);
		Button("MEN", "MEN", 0.4f, -0.9f, hud);
		for (int n = 1; n <= 3; n++) O("Clear" + n, "Untagged", 0, 0.5f, 0, hud);

		// The Rotary stands far below the ground top, at y = -998.3, turned 90 degrees about x.
		GameObject r = O("Rotary", "Untagged", 0, -998.3f, 4.5f);
		r.transform.eulerAngles = new Vector3(90, 0, 0);
		r.AddComponent<RM>();
		// n runs from 0 to 12, and n.ToString("00") gives 00 to 12, so there are thirteen each of
		// TG, TGCh and TGNu, the last with a TextMesh.
		for (int n = 0; n <= 12; n++)
		{
			string k = n.ToString("00");
			O("TG" + k, "Untagged", 0, 0, 0, r);
			O("TGCh" + k, "Untagged", 0, 0, 0, r);
			O("TGNu" + k, "Untagged", 0, 0, 0, r).AddComponent<TextMesh>();
		}
		O("TGCoin", "Untagged", 0, 0, 0, r);
		O("TGSpace", "Untagged", 0, 0, 0, r);
		O("CP", "Untagged", 0, 0, 0, r);
		Box(O("CLEAR", "CLEAR", -200, 1, -300), 4, 4, 4, true);
		return p;
	}

	/// <summary>
	/// Every creature is a 1x2x1 box with an Animator; agent false leaves out the NavMeshAgent, and
	/// the script T is added last.
	/// </summary>
	static GameObject Creature<T>(string name, string tag, float x, float y, float z, bool agent = true) where T : Component
	{
		GameObject g = Box(O(name, tag, x, y, z), 1, 2, 1);
		g.AddComponent<Animator>();
		if (agent) g.AddComponent<NavMeshAgent>();
		g.AddComponent<T>();
		return g;
	}

	static void Ho()
	{
		GameObject p = Rig();
		GameObject hud = GameObject.Find("HUD");
		foreach (string t in new[] { "MCRO", "MHOR", "MVER", "MZOO", "LI1", "LI2" }) O(t, t, 0, 0, 0, hud);
		GameObject chick = O("Chick", "Chick", 0, 0, 0, hud);
		for (int n = 1; n <= 9; n++) O("" + n, "Untagged", 0, 0, 0, chick).SetActive(false);
		for (int n = 1; n <= 5; n++) O("Link" + n, "Untagged", 0, 0, 0, hud);
		GameObject bullet = Prefab("Bullet");
		bullet.AddComponent<Bullet>();
		HoP h = p.AddComponent<HoP>();
		h.bullet = bullet.transform;
		h.sh = Clip("shot");
		h.chR = Clip("reload");
		Creature<Target>("Target1", "TG00", 0, 1, 0);
		Creature<Target>("Target2", "TG00", 20, 1, 0);
	}

	static void Map()
	{
		GameObject p = Rig();
		O("SpaceMark", "Untagged", -1, 0.9f, 0, GameObject.Find("HUD"));
		O("CoinMark", "Untagged", -0.8f, 0.9f, 0, GameObject.Find("HUD"));

		GameObject space = Prefab("SpaceGlow"), coin = Prefab("CoinGlow");
		space.AddComponent<Particle>();
		coin.AddComponent<Particle>();
		GameObject bullet = Prefab("Bullet");
		bullet.AddComponent<Bullet>();
		GameObject bul = Box(Prefab("Bul", "BUL"), 0.3f, 0.3f, 0.3f);
		bul.AddComponent<Bul>();
		GameObject coconut = Box(Prefab("Coconut", "COCONUT"), 0.5f, 0.5f, 0.5f, true);
		coconut.AddComponent<Coconut>().sd = Clip("coconut");
		GameObject fire = Box(Prefab("FireZone", "FIRE"), 3, 3, 3, true);
		fire.AddComponent<Rigidbody>().isKinematic = true;
		GameObject smoke = Prefab("SmokeCloud");
		GameObject quad = Prefab("Quad");
		quad.AddComponent<Quad>();

		Player pl = p.AddComponent<Player>();
		pl.bullet = bullet.transform;
		pl.sh = Clip("shot");
		pl.chR = Clip("reload");
		pl.cs = Clip("cs");

		// Apart from the three plain TG00 targets, each kind has its own tag, TG01 to TG10, and
		// they stand 30 units apart along x at z = 300, from x = 300 to 570.
		Creature<Target>("Target1", "TG00", 0, 1, 0);
		Creature<Target>("Target2", "TG00", -300, 1, 300);
		Creature<Target>("Target3", "TG00", -300, 1, 330);
		Creature<Target90>("Target90", "TG01", 300, 1, 300);
		Creature<Target180>("Target180", "TG02", 330, 1, 300);
		Creature<Frog>("Frog", "TG03", 360, 1, 300);
		Creature<HU>("HU", "TG04", 390, 1, 300);
		Creature<HK>("HK", "TG05", 420, 1, 300);
		HC hc = Creature<HC>("HC", "TG06", 450, 1, 300).GetComponent<HC>();
		hc.bul = bul.transform;
		hc.sh = Clip("gun");
		HG hg = Creature<HG>("HG", "TG07", 480, 1, 300).GetComponent<HG>();
		hg.bul = bul.transform;
		hg.sh = Clip("gun");
		// Monkey and Eagle get no NavMeshAgent, and the Eagle starts at y = 20.
		GameObject monkey = Creature<Monkey>("Monkey", "TG08", 510, 1, 300, false);
		monkey.GetComponent<Monkey>().coconut = coconut.transform;
		O("SpPoint", "Untagged", 0, 1, 1, monkey);
		Creature<Eagle>("Eagle", "TG09", 540, 20, 300, false);
		Creature<Chaser>("Chaser", "TG10", 570, 1, 300);

		GameObject tree = Box(O("Tree", "TG13", -300, 1, -300), 1, 2, 1, true);
		tree.AddComponent<TG13>();
		tree.AddComponent<Fire1>().fire = fire.transform;
		Box(O("Bush", "TG14", -330, 1, -300), 1, 2, 1).AddComponent<Fire>().fire = fire.transform;

		Type[] plus = { typeof(PlusHeal), typeof(PlusHeal2), typeof(PlusHeal3), typeof(PlusBullet), typeof(PlusBullet2), typeof(PlusBullet3) };
		for (int n = 0; n < 6; n++)
		{
			// For n = 0 to 2 this makes Heal1 to Heal3 tagged HEAL, and for n = 3 to 5 Ammo1 to
			// Ammo3 tagged BULLET. For example, n = 4 gives n % 3 + 1 = 2, hence Ammo2, glow
			// AmmoGlow2, type PlusBullet2, and spawner SpB2 at x = 100 + 80 = 180.
			GameObject g = Box(Prefab((n < 3 ? "Heal" : "Ammo") + (n % 3 + 1), n < 3 ? "HEAL" : "BULLET"), 1, 1, 1, true);
			GameObject glow = Prefab((n < 3 ? "HealGlow" : "AmmoGlow") + (n % 3 + 1));
			glow.AddComponent<Particle>();
			// The glow is set through reflection on a public field named particle, so each of the
			// six types needs that field; otherwise GetField gives null and this call throws.
			plus[n].GetField("particle").SetValue(g.AddComponent(plus[n]), glow.transform);
			// Each spawner holds its pickup template in plus; the spawners stand 20 units apart,
			// from x = 100 to 200, at z = -300.
			O((n < 3 ? "SpH" : "SpB") + (n % 3 + 1), "Untagged", 100 + 20 * n, 0.5f, -300).AddComponent<SpP>().plus = g.transform;
		}
		Box(O("Star1", "SPACE", -100, 1, -300), 1, 1, 1, true).AddComponent<Star1>().particle = space.transform;
		Box(O("Star2", "COIN", -120, 1, -300), 1, 1, 1, true).AddComponent<Star2>().particle = coin.transform;
		GameObject zone = Box(O("Fire", "FIRE", 250, 1, -300), 6, 4, 6, true);
		zone.AddComponent<Rigidbody>().isKinematic = true;

		GameObject qm = O("QuadM", "Untagged", 50, 1, -70);
		qm.AddComponent<Animator>();
		qm.AddComponent<QuadM>().quad = quad.transform;
		// QuadM is unturned, so this world rotation is also the child's local one.
		O("SpPoint", "Untagged", 0, 0, 0, qm).transform.eulerAngles = new Vector3(90, 0, 90);
		GameObject sm = O("Smoke", "Untagged", -50, 0, -300);
		// The child under Smoke is named spPoint in lower case, unlike the SpPoint children
		// elsewhere.
		O("spPoint", "Untagged", 0, 2, 0, sm);
		sm.AddComponent<Smoke>().smoke = smoke.transform;
		O("Ch", "Untagged", -400, 1, 0).AddComponent<Ch>();
		O("House", "Untagged", -400, 0, 50).AddComponent<House>();
		O("House1", "Untagged", -400, 0, 80).AddComponent<House1>();
	}
}
