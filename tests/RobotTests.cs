using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// Robot waves, robots attacking the cell, targeting and colour shots, drone reload and the centre
/// blast, played in the level.
/// </summary>
public class RobotTests : Play
{
	static cellButtonController Cells { get { return Script<cellButtonController>("buttons"); } }

	static void Until(Func<bool> done, float seconds)
	{
		for (int n = 0; n < seconds * 60 && !done(); n++) Engine.Frame(Game.Step);
	}

	static GameObject[] Robots()
	{
		return GameObject.FindGameObjectsWithTag("microrobots").Where(g => g.transform.parent == null).ToArray();
	}

	static int Type(GameObject g) { return g.GetComponent<microrobot>().microrobotType; }

	/// <summary>One spawner's batch, sent on the next frame; the seed makes the roll that picks its type.</summary>
	static GameObject[] Batch(int seed, bool vertical = true)
	{
		Script<microrobot_loader_h>("microrobot_loader_h").timer = vertical ? 1000 : Time.time;
		Script<microrobot_loader_v>("microrobot_loader_v").timer = vertical ? Time.time : 1000;
		Random.seed = seed;
		Game.Wait(Game.Step);
		return Robots();
	}

	// Seeds whose first roll gives the vertical spawner type 1 (seed 1), 2 (88), 3 (2) or 4 (4).
	/// <summary>A fresh level with the first robot of a vertical batch at (0, y) above the cell, the rest far off.</summary>
	GameObject Robot(int seed, float y, int level = 1)
	{
		Restart();
		Level(Eng, level);
		GameObject[] batch = Batch(seed);
		foreach (GameObject g in batch) g.transform.position = new Vector3(0, 40, 0.7f);
		batch[0].transform.position = new Vector3(0, y, 0.7f);
		Game.Wait(Game.Step);
		return batch[0];
	}

	static string ButtonOf(bool right)
	{
		foreach (GameObject b in GameObject.FindGameObjectsWithTag("cellButton"))
			if ((b.GetComponent<cellButtonsData>().buttonColor == Cells.sp_fly_color) == right) return b.name;
		return null;
	}

	/// <summary>Targets the robot, then clicks the button of the drones' colour.</summary>
	static void Shoot(GameObject r)
	{
		Game.Click(r.name);
		Game.Click(ButtonOf(true));
	}

	/// <summary>The centre button's texture offsets, frame by frame, each change once.</summary>
	static float[] Offsets(Material m, float seconds)
	{
		var list = new List<float>();
		for (int n = 0; n < seconds * 60; n++)
		{
			float x = (float)Math.Round(m.GetTextureOffset("_MainTex").x, 3);
			if (list.Count == 0 || list[list.Count - 1] != x) list.Add(x);
			Engine.Frame(Game.Step);
		}
		return list.ToArray();
	}

	[Fact]
	public void RobotsComeInWavesFromBothSpawners()
	{
		Level(Eng);
		Random.seed = 59;
		Game.Wait(0.85f);
		Assert.Empty(Robots());
		Until(() => Robots().Length > 0, 0.2f);
		Assert.InRange(Time.time, 1, 1.02f);
		// Two robots a spawner at first, each batch of one type; the vertical one spreads them along x,
		// the horizontal one along y.
		GameObject[] v = Robots().Where(g => g.transform.position.y == 9).ToArray();
		GameObject[] h = Robots().Where(g => g.transform.position.x == 13).ToArray();
		Assert.Equal(2, v.Length);
		Assert.Equal(2, h.Length);
		Assert.All(v, g => Assert.InRange(g.transform.position.x, -10, 10));
		Assert.All(h, g => Assert.InRange(g.transform.position.y, -10, 10));
		Assert.Single(v.Select(Type).Distinct());
		Assert.Single(h.Select(Type).Distinct());
		Assert.Equal(4, Sc.microbesCount);
		Assert.Equal(4, Sc.sum_microbesCount);
		var lv = Script<microrobot_loader_v>("microrobot_loader_v");
		var lh = Script<microrobot_loader_h>("microrobot_loader_h");
		Assert.InRange(lv.timeStep, 4, 6);
		Assert.InRange(lh.timeStep, 4, 6);
		// The next batch comes timeStep later, one robot a spawner as the level 1 row read at 3 s says.
		float due = Time.time + lv.timeStep;
		Until(() => Robots().Length > 4, 7);
		Assert.InRange(Time.time, due, due + 0.05f);
		Assert.Single(Robots(), g => g.transform.position.y == 9);
		Assert.Single(Robots(), g => g.transform.position.x == 13);
		Assert.Equal(6, Sc.microbesCount);
		Assert.Equal(6, Sc.sum_microbesCount);
		Assert.InRange(lv.timeStep, 7, 13);
		Assert.InRange(lh.timeStep, 7, 13);
	}

	[Fact]
	public void EveryRollSpawnsItsTypeAndNothingSpawnsWhileLoadingIsOff()
	{
		// Seeds whose first roll is 700, 800 or 850, the bounds between the type bands. Only the
		// vertical spawner makes type 4.
		foreach (var (seed, vertical, type) in new[] { (913, true, 3), (1185, true, 4), (1185, false, 3), (117, false, 2) })
		{
			Restart();
			Level(Eng);
			GameObject[] batch = Batch(seed, vertical);
			Assert.Equal(2, batch.Length);
			Assert.Equal(2, Sc.microbesCount);
			Assert.All(batch, g => Assert.Equal(type, Type(g)));
		}
		Restart();
		Level(Eng);
		Sc.loadingMicrorobots = false;
		Batch(1);
		Game.Wait(0.2f);
		Assert.Empty(Robots());
		Sc.loadingMicrorobots = true;
		Game.Wait(Game.Step);
		Assert.Equal(2, Robots().Length);
	}

	[Fact]
	public void ARobotFliesAtTheCellAndAttacksIt()
	{
		GameObject r = Robot(1, 3);
		microrobot m = r.GetComponent<microrobot>();
		Assert.Equal(1, m.microrobotType);
		float y = r.transform.position.y;
		Game.Wait(1);
		Assert.Equal(y - 1f / m.speed, r.transform.position.y, 3);
		Assert.Equal(0, r.transform.position.x, 3);
		Assert.Equal(0.7f, r.transform.position.z);
		Assert.True(Vector3.Distance(Vector3.down, r.transform.forward) < 1e-3f);
		// Aims just short of the hull's hidden slide, whose edge is at y = 1.2.
		Assert.True(Vector3.Distance(new Vector3(0, 1.3f, 0.7f), m.microrobots_target) < 1e-3f);
		float[] lo = { 1.8f, 1.5f, 1.2f, 0.8f, 0.5f }, hi = { 2.2f, 1.6f, 1.4f, 1.1f, 0.7f };
		Assert.InRange(m.model.GetComponent<Animator>().speed, lo[m.speed - 3], hi[m.speed - 3]);
		Assert.Equal(0, Sc.dangerCount);
		Assert.False(Visible("UI_danger_screen"));

		r.transform.position = new Vector3(0, 2, 0.7f);
		Game.Wait(Game.Step);
		Assert.Equal(1, Sc.dangerCount);
		Assert.True(m.isAttack);
		float health = Sc.h_index;
		Game.Wait(0.9f);
		Assert.True(Sc.h_index < health);
		Assert.True(Visible("UI_danger_screen"));
		Assert.False(m.smouk_poison1.renderer.enabled);
		Game.Wait(0.15f);
		Assert.True(m.smouk_poison1.renderer.enabled);
		Assert.True(m.smouk_poison1.GetComponent<Animator>().enabled);
		Assert.Equal(1, Sc.dangerCount);
	}

	[Fact]
	public void TypeTwoLandsBeforeItDrainsAndTypeThreeSparks()
	{
		GameObject r = Robot(88, 2);
		Assert.Equal(2, Type(r));
		float health = Sc.h_index;
		Game.Wait(1.4f);
		Assert.Equal(1, Sc.dangerCount);
		Assert.Contains("landing", r.GetComponent<microrobot>().model.GetComponent<Animator>().triggers);
		Assert.Equal(health, Sc.h_index);
		Assert.False(Visible("UI_danger_screen"));
		Game.Wait(0.2f);
		Assert.True(Sc.h_index < health);
		Assert.True(Visible("UI_danger_screen"));

		r = Robot(2, 2);
		Assert.Equal(3, Type(r));
		health = Sc.h_index;
		Game.Wait(0.9f);
		Assert.True(Sc.h_index < health);
		Assert.True(Visible("UI_danger_screen"));
		Assert.Null(Find("sprite_sparks_type3_attack1(Clone)"));
		Game.Wait(0.15f);
		Assert.Same(r.transform, Find("sprite_sparks_type3_attack1(Clone)").transform.parent);
		Assert.Same(r.transform, Find("sprite_sparks_type3_attack2(Clone)").transform.parent);
	}

	[Fact]
	public void TypeFourReleasesModulesThatAttackAndIsRemoved()
	{
		GameObject r = Robot(4, 5);
		microrobot m = r.GetComponent<microrobot>();
		Assert.Equal(4, m.microrobotType);
		GameObject[] modules = { m.modul1, m.modul2, m.modul3 };
		Assert.Equal(2, Sc.microbesCount);
		r.transform.position = new Vector3(0, 3.9f, 0.7f);
		Game.Wait(Game.Step);
		Assert.False(m.isMove);
		Assert.Equal(5, Sc.microbesCount);
		Assert.All(modules, g => Assert.Null(g.transform.parent));
		Assert.All(modules, g => Assert.True(g.GetComponent<microrobot>().enabled));
		float y = r.transform.position.y;
		Game.Wait(1.9f);
		// It creeps at a quarter of its rate.
		Assert.Equal(y - 1.9f / (4 * m.speed), r.transform.position.y, 3);
		Assert.Null(Find("sprite_type4_destroy_cloud(Clone)"));
		Game.Wait(0.2f);
		Assert.NotNull(Find("sprite_type4_destroy_cloud(Clone)"));
		Assert.Equal(5, Sc.microbesCount);
		Game.Wait(0.15f);
		Assert.True(r == null);
		Assert.Equal(4, Sc.microbesCount);

		// A module is a type 5: on the hull it lands, drains once its countdown has run out, and
		// spawns one poison cloud.
		microrobot t5 = modules[0].GetComponent<microrobot>();
		Assert.Equal(5, t5.microrobotType);
		t5.transform.position = new Vector3(0, 2.2f, 0.7f);
		t5.attackCountdown = 0.5f;
		float health = Sc.h_index;
		Game.Wait(0.4f);
		Assert.Equal(1, Sc.dangerCount);
		Assert.Contains("landing", t5.model.GetComponent<Animator>().triggers);
		Assert.Equal(health, Sc.h_index);
		Game.Wait(0.5f);
		Assert.True(Sc.h_index < health);
		Assert.Single(Engine.Objects(), g => g.name == "smouk_poison1(Clone)" && g.transform.parent == t5.transform);
	}

	[Fact]
	public void ARobotOnADiagonalAttacksOnceAndItsDangerEndsWithIt()
	{
		// Turned 45 degrees, its long box reaches the hull with the box itself, not with its world bounds.
		GameObject r = Robot(1, 40);
		microrobot m = r.GetComponent<microrobot>();
		r.transform.position = new Vector3(3.2f, 3.2f, 0.7f);
		Until(() => m.isAttack, 15);
		Assert.InRange(m.distToTarget, 2.5f, 2.7f);
		Game.Wait(1);
		Assert.Equal(1, Sc.dangerCount);
		Shoot(r);
		Until(() => r == null, 1);
		Game.Wait(0.6f);
		Assert.Equal(0, Sc.dangerCount);
		Assert.False(Visible("UI_danger_screen"));
	}

	[Fact]
	public void ModulesReleasedAgainstTheHullStartBeforeTheyAttack()
	{
		GameObject r = Robot(4, 40);
		microrobot m = r.GetComponent<microrobot>();
		microrobot[] modules = { m.modul1.GetComponent<microrobot>(), m.modul2.GetComponent<microrobot>(), m.modul3.GetComponent<microrobot>() };
		r.transform.position = new Vector3(2.9f, 0, 0.7f);
		Game.Wait(Game.Step);
		Assert.Empty(Engine.errors);
		// The two modules beside it are on the hull at once; the one behind it comes later.
		Assert.Equal(new[] { true, true, false }, modules.Select(x => x.isAttack));
		Assert.Equal(2, Sc.dangerCount);
		Until(() => modules[2].isAttack, 6);
		Game.Wait(0.5f);
		Assert.Equal(3, Sc.dangerCount);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AClickedRobotDiesToTheDronesColour()
	{
		GameObject r = Robot(1, 3);
		GameObject drone = Find("sp_fly1");
		float m0 = Sc.m_index;
		string colour = Cells.sp_fly_color;
		Game.Hover(r.name);
		Assert.Equal(Color.green, r.renderer.material.color);
		Assert.Same(r.transform, Sc.target_ui.transform.parent);
		Game.Click(r.name);
		Assert.Same(r.transform, Cells.target[Cells.i]);
		// Leaving another robot of the same name parks the marker.
		GameObject other = Robots()[1];
		Assert.Equal(r.name, other.name);
		Engine.Frame(Game.Step, () => other.SendMessage("OnMouseOver"));
		Assert.Same(other.transform, Sc.target_ui.transform.parent);
		Engine.Frame(Game.Step, () => other.SendMessage("OnMouseExit"));
		Assert.Null(Sc.target_ui.transform.parent);
		Assert.Equal(new Vector3(20, 0, 0), Sc.target_ui.transform.position);
		Game.Click(ButtonOf(true));
		// The drone of the robot's sector is at the robot's aim point, pushed; it attacks 0.5 s later.
		Assert.Same(drone.transform, Cells.pushObj);
		Assert.Equal(1.3f, drone.transform.position.y, 3);
		Game.Wait(0.45f);
		Assert.False(drone.GetComponent<sp_fly>().attack);
		Until(() => drone.GetComponent<sp_fly>().attack, 0.1f);
		Assert.Same(r.transform, Sc.target_ui_lock.transform.parent);
		Until(() => r == null, 0.5f);
		Assert.True(r == null);
		Assert.Equal(1, Sc.microbesCount);
		Assert.Equal(1, Sc.qtyOfAnnihilated);
		Assert.Equal(4, Sc.mCountToDmg);
		Assert.InRange(m0 - Sc.m_index, 6, 6.4f);
		// Two explosions, each with its clip, removed after 1.2 s and 1.5 s.
		Assert.NotNull(Find("sprite_electro_explode1(Clone)"));
		Assert.NotNull(Find("sprite_electro_explode2(Clone)"));
		Game.Wait(1.1f);
		Assert.Contains(Engine.played, p => p.StartsWith("sound explode1"));
		Assert.Contains(Engine.played, p => p.StartsWith("sound explode2"));
		Assert.NotNull(Find("sprite_electro_explode1(Clone)"));
		Game.Wait(0.2f);
		Assert.Null(Find("sprite_electro_explode1(Clone)"));
		Assert.NotNull(Find("sprite_electro_explode2(Clone)"));
		Game.Wait(0.3f);
		Assert.Null(Find("sprite_electro_explode2(Clone)"));
		// Five buttons of five colours, a next colour, a fresh drone in the emptied slot.
		string[] colours = GameObject.FindGameObjectsWithTag("cellButton").Select(b => b.GetComponent<cellButtonsData>().buttonColor).ToArray();
		Assert.Equal(new[] { "blue", "darkblue", "green", "orange", "red" }, colours.OrderBy(c => c));
		Assert.Equal(colour, Cells.previousColor);
		Assert.Contains(Cells.sp_fly_color, colours);
		Assert.True(Cells.sp1 != null && Cells.sp1 != drone.transform);
		Assert.True(Vector3.Distance(new Vector3(0, 1.34f, 0.688f), Cells.sp1.position) < 0.01f);
	}

	[Fact]
	public void ATypeThreeTakesTwoHitsAndAnAttackersDangerEndsOnce()
	{
		GameObject r = Robot(2, 2);
		Assert.Equal(1, Sc.dangerCount);
		Shoot(r);
		Until(() => Find("sprite_plazma_ridlle(Clone)") != null, 1);
		Assert.True(r != null);
		Assert.Same(r.transform, Find("sprite_plazma_ridlle(Clone)").transform.parent);
		Assert.NotNull(Find("sprite_sparks1(Clone)"));
		Assert.Equal(2, Sc.microbesCount);
		Assert.Equal(1, Sc.dangerCount);
		Game.Wait(1.6f);
		Shoot(r);
		Until(() => r == null, 1);
		Assert.True(r == null);
		Assert.Equal(1, Sc.qtyOfAnnihilated);
		Assert.Equal(0, Sc.dangerCount);
		// While the next robot attacks, the danger screen stays on.
		Robots()[0].transform.position = new Vector3(0, 2, 0.7f);
		Game.Wait(0.6f);
		Assert.Equal(1, Sc.dangerCount);
		Until(() => !Visible("UI_danger_screen"), 0.6f);
		Assert.True(Visible("UI_danger_screen"));
	}

	[Fact]
	public void AWrongColourLocksTheButtonsForTwoSeconds()
	{
		Level(Eng);
		GameObject[] sprites = Script<cellCenter>("center").errorClickSprites;
		Engine.played.Clear();
		Game.Click(ButtonOf(false));
		Assert.True(Sc.errorClickCellButton);
		Assert.All(sprites, s => Assert.True(s.renderer.enabled && s.GetComponent<Animator>().enabled));
		Assert.Equal(new[] { "sound wrong_button" }, Engine.played);
		Game.Click(ButtonOf(true));
		Assert.Equal(1, Cells.i);
		Assert.False(Cells.fire);
		Game.Wait(1.7f);
		Assert.DoesNotContain("sound buttons_unlock", Engine.played);
		Game.Wait(0.1f);
		Assert.Contains("sound buttons_unlock", Engine.played);
		Assert.True(Sc.errorClickCellButton);
		Game.Wait(0.2f);
		Assert.False(Sc.errorClickCellButton);
		Assert.All(sprites, s => Assert.False(s.renderer.enabled || s.GetComponent<Animator>().enabled));
		Game.Click(ButtonOf(true));
		Assert.Equal(2, Cells.i);
	}

	[Fact]
	public void WhileTheGameIsPausedRobotsAndButtonsIgnoreClicks()
	{
		GameObject r = Robot(1, 3);
		Color colour = r.renderer.material.color;
		Game.Click("GuiMenu");
		Assert.True(Sc.gamePause);
		Game.Hover(r.name);
		Assert.Equal(colour, r.renderer.material.color);
		Assert.Null(Sc.target_ui.transform.parent);
		Game.Click(r.name);
		Assert.Null(Cells.target[1]);
		Game.Click(ButtonOf(true));
		Game.Click(ButtonOf(false));
		Assert.Equal(1, Cells.i);
		Assert.False(Cells.fire);
		Assert.False(Sc.errorClickCellButton);
	}

	[Fact]
	public void ASlotReloadsItsDroneAfterOneAndAHalfSecondsAway()
	{
		Level(Eng);
		Transform old = Find("sp_fly3").transform;
		Vector3 slot = old.position, away = slot + new Vector3(1, 0, 0);
		// Away 1.4 s, back for a frame, away 1.4 s again: the count starts over.
		old.position = away;
		Game.Wait(1.4f);
		old.position = slot;
		Game.Wait(Game.Step);
		old.position = away;
		Game.Wait(1.4f);
		Assert.Same(old, Cells.sp3);
		Game.Wait(0.2f);
		Transform fresh = Cells.sp3;
		Assert.NotSame(old, fresh);
		Assert.Equal("sp_fly3", fresh.name);
		Assert.True(Vector3.Distance(slot, fresh.position) < 0.001f);
		// A drone that strays 10 units from the cell is gone, and replaced too.
		fresh.position = new Vector3(0, 12, 0.7f);
		Game.Wait(1.4f);
		Assert.True(fresh == null && Cells.sp3 == null);
		Game.Wait(0.2f);
		Assert.True(Vector3.Distance(slot, Cells.sp3.position) < 0.001f);
	}

	[Fact]
	public void TheCentreBlastClearsTheRobotsAroundTheCell()
	{
		GameObject near = Robot(2, 2, 3), far = Robots()[1];
		far.transform.position = new Vector3(0, 8, 0.7f);
		cellCenter c = Script<cellCenter>("center");
		Material mat = c.renderer.material;
		float m0 = Sc.m_index;
		Game.Click("center");
		Assert.DoesNotContain(Engine.played, p => p.StartsWith("animation center_blastSp"));
		// The first recharge is the inspector's 20 s; skip most of it.
		Assert.InRange(c.reActivateCenterButtonTimer, 19.8f, 20);
		c.reActivateCenterButtonTimer = 1.2f;
		float[] on = Offsets(mat, 1.25f);
		Assert.Equal(new[] { 0, 0.2f, 0.4f, 0.6f }, on.Take(4));
		Assert.Equal(0.8f, on.Last());
		Assert.Equal(on.OrderBy(x => x), on);
		Assert.Contains("sound power_on", Engine.played);
		Assert.True(c.centerButtonIsActive);

		Assert.Equal(1, Sc.dangerCount);
		Engine.played.Clear();
		Game.Click("center");
		Game.Click("center");
		Assert.Single(Engine.played, "animation center_blastSp:default");
		Assert.Single(Engine.played, "sound center_blast");
		Assert.InRange(c.reActivateCenterButtonTimer, 7.9f, 8);
		// The type 3 dies at once with two hits left; the far robot is out of reach.
		Assert.True(near == null);
		Assert.True(far != null);
		Assert.Equal(1, Sc.microbesCount);
		Assert.Equal(1, Sc.qtyOfAnnihilated);
		Assert.Equal(4, Sc.mCountToDmg);
		Assert.InRange(m0 - Sc.m_index, 4, 4.3f);
		Assert.Equal(0, Sc.dangerCount);
		// Power off: from 0.8 down to 0.4, then a flicker between 0.2 and 0, twice.
		float[] off = Offsets(mat, 2);
		Assert.Equal(0.8f, off[0]);
		Assert.Equal(new[] { 0.4f, 0.2f, 0, 0.2f, 0 }, off.Skip(off.Length - 5));
		Assert.Equal(off.Take(off.Length - 4).OrderByDescending(x => x), off.Take(off.Length - 4));
		Assert.Contains("sound field_off1", Engine.played);
		Assert.Contains("sound field_off2a", Engine.played);
		Assert.Contains("sound field_off2b", Engine.played);
	}
}
