/*
 * Drives the level through the Play harness with touches, hovers and waits, then checks loaded
 * scenes, preferences, menu state, wave meshes, water hit queries, camera clamping, decoration
 * motion and the microbes bar against hand-worked values. Pixel maps a world point onto the
 * 1280×720 screen so touches land on objects, and GetY restates the wave height formula so each
 * vertex can be checked. Near, Same and SameTurn do the comparisons. Most tests load Level(Eng)
 * first, and waits let components update before state is read.
 */
using System;
using UnityEngine;
using Xunit;

public class TouchWaterHelperTests : Play
{
	// The screen pixel of a world point, for the main camera (unturned, fieldOfView 60).
	static Vector2 Pixel(string name)
	{
		Vector3 w = Find(name).transform.position, c = Camera.main.transform.position;
		// t is the tangent of half the 60° field of view, so dividing an offset by depth and t
		// gives -1..1 across the view (x also divided by the 16:9 aspect). That is then shifted
		// and scaled to pixels, so a point straight ahead lands on (640, 360).
		float t = (float)Math.Tan(Math.PI / 6), d = w.z - c.z;
		return new Vector2(((w.x - c.x) / d / t / (16f / 9) + 1) * 640, ((w.y - c.y) / d / t + 1) * 360);
	}

	/// <summary>
	/// The default 1e-4 suits values computed from the same floats; callers widen it where rounding
	/// adds up.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 1e-4f)
	{
		Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + ", got " + actual);
	}

	static void Same(Vector3 expected, Vector3 actual)
	{
		// Uses Vector3's own == operator rather than an explicit tolerance.
		Assert.True(expected == actual, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void TouchOnEngChoosesEnglish()
	{
		// (640, 360) is the screen centre under Pixel's mapping.
		Game.Touch(640, 360);
		Assert.Equal("MainMenu_mobile_eng", Application.loadedLevelName);
		Assert.Equal("eng", PlayerPrefs.GetString("language"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TouchOnPauseOpensMenuAndTouchEndSendsMouseExit()
	{
		Level(Eng);
		var sc = Script<sceneController>("sceneController");
		Vector2 p = Pixel("GuiMenu");
		Game.Touch(p.x, p.y);
		Assert.True(sc.menuIsOpen);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Visible("Ui_continue_button"));

		// A touch over empty space sends nothing: the hover markers stay, the sound stays on.
		Game.Hover("Ui_on_off_sounds");
		Vector3 hovered = Find("Ui_selectionSignL").transform.position;
		// (-30, 0, 0) is the marker's rest position, so a different value shows that the hover
		// moved it.
		Assert.NotEqual(new Vector3(-30, 0, 0), hovered);
		// (20, 20) is a corner pixel taken to hit no object.
		Game.Touch(20, 20);
		Same(hovered, Find("Ui_selectionSignL").transform.position);
		Assert.True(sc.soundOn);

		// Its start toggles the sound (OnMouseDown), its end puts the markers back (OnMouseExit).
		p = Pixel("Ui_on_off_sounds");
		Game.Touch(p.x, p.y);
		Assert.False(sc.soundOn);
		Same(new Vector3(-30, 0, 0), Find("Ui_selectionSignL").transform.position);
		Assert.Empty(Engine.errors);
	}

	static float GetY(Wave w, float x, float z, float t)
	{
		// The first layer's z term is dropped when yScale is 0; the second layer always uses both
		// x and z.
		return (Mathf.Sin(x / w.xScale + t * w.feq) + (w.yScale != 0 ? Mathf.Cos(z / w.yScale + t * w.feq) : 0)) * w.height
			+ (Mathf.Cos(x / w.xScale1 + t * w.feq1) + Mathf.Sin(z / w.yScale1 + t * w.feq1)) * w.height1;
	}

	[Fact]
	public void WaterVerticesFollowTheWavesOfTheirWorldPosition()
	{
		Level(Eng);
		var w = Script<Wave>("cameraSnakeWaterPlane");
		MeshFilter f = Find("cameraSnakeWaterPlane").GetComponent<MeshFilter>();
		// Vertex 7 is only a sample; a change over 0.2 s shows the mesh is animated.
		float before = f.mesh.vertices[7].y;
		Game.Wait(0.2f);
		Assert.NotEqual(before, f.mesh.vertices[7].y);

		// yScale 0 drops its term (else the heights would be NaN).
		w.height = 1; w.xScale = 2; w.yScale = 0; w.feq = 3; w.height1 = 0.05f;
		Game.Wait(0.5f);
		Vector3[] v = f.mesh.vertices;
		for (int i = 0; i < v.Length; i++)
			Near(GetY(w, v[i].x + 0.2f, v[i].z, Time.time), v[i].y);
		w.yScale = 4;
		Game.Wait(0.5f);
		v = f.mesh.vertices;
		for (int i = 0; i < v.Length; i++)
			Near(GetY(w, v[i].x + 0.2f, v[i].z, Time.time), v[i].y);
	}

	[Fact]
	public void GetHitGivesTheTriangleHeightAndNormalOrZeroOnAMiss()
	{
		Level(Eng);
		var w = Script<Wave>("cameraSnakeWaterPlane");
		w.height = 1; w.xScale = 2; w.yScale = 3;
		Game.Wait(0.5f);
		Mesh m = Find("cameraSnakeWaterPlane").GetComponent<MeshFilter>().mesh;
		// Triangle 7 uses indices 21 to 23; adding o, the plane's world offset, gives world
		// corners.
		Vector3 o = new Vector3(0.2f, -18, 0), a = m.vertices[m.triangles[21]] + o, b = m.vertices[m.triangles[22]] + o, c = m.vertices[m.triangles[23]] + o;
		Vector3 n = Vector3.Cross(b - a, c - a).normalized, q = (a + b + c) / 3;
		// A tilted face means a straight-up normal cannot pass by accident.
		Assert.True(n.y > 0 && Math.Abs(n.x) > 0.01f);
		// Queries from above (y 0) and from below (y -60) the surface, which is near -18, both hit
		// the centroid.
		foreach (float y in new[] { 0f, -60f })
		{
			WaterHit h = w.GetHit(new Vector3(q.x, y, q.z), 7);
			Near(q.y, h.yPos, 1e-3f);
			Near(n.x, h.normal.x); Near(n.y, h.normal.y); Near(n.z, h.normal.z);
		}
		// More than maxWaveHeight under the surface: a miss.
		WaterHit miss = w.GetHit(new Vector3(q.x, -130, q.z), 7);
		Assert.Equal(0f, miss.yPos);
		Same(Vector3.zero, miss.normal);
	}

	[Fact]
	public void CamerasAreKeptInTheirBoxesAndTheTargetFollows()
	{
		Level(Eng);
		Transform cam = Find("Main Camera").transform, water = Find("water_camera").transform;
		Assert.True(cam.GetComponent<Rigidbody>().freezeRotation);
		cam.position = new Vector3(5, -3, -12);
		water.position = new Vector3(3, -30, 2);
		water.rotation = Quaternion.Euler(10, 20, 30);
		Game.Wait(0.05f);
		// The main camera is kept within x -0.4..1.2 and y 0.2..0.6 with z free, so (5, -3)
		// becomes (1.2, 0.2). The water camera is kept within x 0..0.4 and y -18.5..-17.5, with z
		// pinned and rotation reset.
		Same(new Vector3(1.2f, 0.2f, -12), cam.position);
		Same(new Vector3(0.4f, -18.5f, -7.172844f), water.position);
		SameTurn(Quaternion.identity, water);
		// cameraTarget copies the camera's x and y at z -5.
		Same(new Vector3(1.2f, 0.2f, -5), Find("cameraTarget").transform.position);

		// The opposite corners check the other bounds: (-5, 5) clamps to (-0.4, 0.6), and water
		// (-3, 0) clamps to (0, -17.5).
		cam.position = new Vector3(-5, 5, -10);
		water.position = new Vector3(-3, 0, -7);
		Game.Wait(0.05f);
		Same(new Vector3(-0.4f, 0.6f, -10), cam.position);
		Same(new Vector3(0, -17.5f, -7.172844f), water.position);
		Same(new Vector3(-0.4f, 0.6f, -5), Find("cameraTarget").transform.position);
	}

	static void SameTurn(Quaternion expected, Transform t)
	{
		// Forward and up together fix a rotation, so comparing them avoids the sign ambiguity of
		// quaternions.
		Same(expected * Vector3.forward, t.forward);
		Same(expected * Vector3.up, t.up);
	}

	[Fact]
	public void DecorationsScrollAndTurnAsWritten()
	{
		// A fixed seed makes the level's random setup repeatable.
		UnityEngine.Random.seed = 3;
		Level(Eng);
		Game.Wait(1.1f);
		// Offsets grow linearly: bg_flow by (-0.02, 0.04) per second, bg_flow2 by 0.1 in y.
		Same(new Vector3(-Time.time * 0.02f, Time.time * 0.04f, 0), (Vector3)Find("bg_flow").renderer.material.GetTextureOffset("_MainTex"));
		Same(new Vector3(0, Time.time * 0.1f, 0), (Vector3)Find("bg_flow2").renderer.material.GetTextureOffset("_MainTex"));

		// A robot's alpha plane faces the main camera, with forward as its up hint, turned 90° about z.
		Transform plane = Find("alpha_plane").transform;
		Near(0.75f, plane.localPosition.x);
		SameTurn(Quaternion.LookRotation(Camera.main.transform.position - plane.position, Vector3.forward) * Quaternion.Euler(0, 0, 90), plane);

		// target_ui is turned away from its set rotation, so the check below shows it is reset
		// each update.
		Find("target_ui").transform.rotation = Quaternion.Euler(0, 40, 0);
		Transform idle = Find("microrobot_idle").transform;
		idle.position = new Vector3(-9, 5, 3);
		Game.Wait(0.05f);
		SameTurn(Quaternion.Euler(270, 0, 0), Find("target_ui").transform);
		SameTurn(Quaternion.Euler(180, 0, 0), Find("sp_fly_plane").transform);
		// The idle robot's z is pinned to 0.7, and it looks along (9, -5, 0), from (-9, 5) toward
		// the xy origin.
		Same(new Vector3(-9, 5, 0.7f), idle.position);
		SameTurn(Quaternion.LookRotation(new Vector3(9, -5, 0), Vector3.up), idle);
	}

	[Fact]
	public void MicrobesLineDrawsFourTexturesWithItsWidthKeptWithin0To100()
	{
		Level(Eng);
		var u = Script<UI_microbes_line>("UI_microbes_line");
		Assert.Contains("Texture microbes_line x=150 y=-0.2 w=400 h=17", Engine.drawn);
		Assert.Contains("Texture microbes_line_bottom x=150 y=7.2 w=420 h=39", Engine.drawn);
		Assert.Contains("Texture health_line x=700 y=-0.2 w=120 h=17", Engine.drawn);
		Assert.Contains("Texture health_line_bottom x=700 y=7.2 w=168 h=39", Engine.drawn);
		// Width is 400 × (100 − n) / 100 with n clamped to 0..100: 30 gives 280, 200 gives 0, -500
		// gives 400.
		u.microbesLeft(30);
		Game.Wait(0.05f);
		Assert.Contains("Texture microbes_line x=150 y=-0.2 w=280 h=17", Engine.drawn);
		u.microbesLeft(200);
		Game.Wait(0.05f);
		Assert.Contains("Texture microbes_line x=150 y=-0.2 w=0 h=17", Engine.drawn);
		u.microbesLeft(-500);
		Game.Wait(0.05f);
		Assert.Contains("Texture microbes_line x=150 y=-0.2 w=400 h=17", Engine.drawn);

		// Without all four textures nothing is drawn.
		u.imagePattern_h_bottom = null;
		Game.Wait(0.05f);
		Assert.DoesNotContain(Engine.drawn, d => d.StartsWith("Texture"));
	}
}
