/*
 * Runs single game behaviours outside any scene by adding them to fresh objects and advancing
 * frames: cinematic bars, a pickup's spin, the frame-rate HUD, ArrayList conversion and
 * DonotDestroy across a scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BehaviourTests : GameTest
{
	[Fact]
	public void CinematicBarsWideInThenOut()
	{
		Cinematic bars = new GameObject("CINEMATIC").AddComponent<Cinematic>();
		Run("wait 0.1");
		float early = bars.transform.localScale.y;
		Assert.InRange(early, 0.95f, 1f);
		Run("wait 3");
		Assert.Equal(0f, bars.transform.localScale.y);
		bars.DoWideOut();
		Run("wait 1.5");
		Assert.InRange(bars.transform.localScale.y, 0.45f, 0.55f);
		Run("wait 2");
		Assert.Equal(1f, bars.transform.localScale.y);
	}

	[Fact]
	public void SpinTurnsItsObjectEachFrame()
	{
		Spin spin = new GameObject("pickup_0001_mesh").AddComponent<Spin>();
		Run("wait 0.5");
		// Expected yaw after half a second, wrapped into 0 to 360; DeltaAngle compares across the
		// wrap, so 359 and 1 differ by 2.
		float expected = Mathf.Repeat(CONST.PICKUP_ITEM_SPEED * 0.5f, 360);
		Assert.InRange(Mathf.DeltaAngle(spin.transform.eulerAngles.y, expected), -1f, 1f);
	}

	[Fact]
	public void HudFpsWritesTheFrameRate()
	{
		GameObject hud = new GameObject("HUDFPS", typeof(GUIText));
		hud.AddComponent<HUDFPS>();
		Run("wait 0.6");
		// Frames are 1/60 s long, so the HUD reads exactly 60 frames per second.
		Assert.Equal(" FPS 60.00", hud.guiText.text);
		Assert.Equal(Color.yellow, hud.guiText.material.color);
	}

	[Fact]
	public void ArrayListToListCastsEachElement()
	{
		List<string> list = new ArrayList { "a", "b" }.ToList<string>();
		Assert.Equal(new[] { "a", "b" }, list);
		Assert.Throws<System.InvalidCastException>(() => new ArrayList { "a", 1 }.ToList<string>());
	}

	[Fact]
	public void DonotDestroyKeepsItsObjectAcrossSceneLoads()
	{
		Program.Start();
		new GameObject("kept").AddComponent<DonotDestroy>();
		new GameObject("dropped");
		// A synchronous boot-scene load drops every object not marked to stay.
		Engine.LoadSceneNow(Scenes.Boot);
		Assert.NotNull(GameObject.Find("kept"));
		Assert.Null(GameObject.Find("dropped"));
	}
}
