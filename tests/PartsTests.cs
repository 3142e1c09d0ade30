/*
 * Exercises ObjectFader and MegaManController.Animate on the loaded stage. Fading is followed
 * through layer numbers, the temporary fade cameras, Renderer.isVisible, and the texture-and-alpha
 * lines that GUI.DrawTexture leaves in Engine.GuiList. Animate is followed through the player's
 * main texture name on each frame.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PartsTests
{
	static ObjectFader Fader()
	{
		// Adds the fader to the stage's camera and runs one more frame before handing it back.
		Stage();
		Frames(1);
		ObjectFader fader = Find("Main Camera").AddComponent<ObjectFader>();
		Frames(1);
		return fader;
	}

	[Fact]
	public void J28_fade_out_then_in_moves_the_object_through_the_fade_layers_behind_a_fading_texture()
	{
		ObjectFader fader = Fader();
		// 7 << 8 masks layers 8, 9 and 10, and the main camera draws none of them.
		Assert.Equal(0, Find("Main Camera").GetComponent<Camera>().cullingMask & (7 << 8));
		GameObject wall = Find("Wall");
		Assert.True(wall.renderer.isVisible);

		// FadeOut moves the wall to its own layer and makes a FadeOut camera that draws only layer
		// 8 into a RenderTexture; one frame later, the GUI draws that texture at alpha 0.98.
		fader.FadeOut(wall, 1);
		Assert.Equal(LayerMask.NameToLayer("FadeOut"), wall.layer);
		Camera fade = Find("FadeOut").GetComponent<Camera>();
		Assert.Equal((1 << 8, true), (fade.cullingMask, fade.targetTexture is RenderTexture));
		Frames(1);
		Assert.True(wall.renderer.isVisible);
		Assert.Contains("RenderTexture 0.98", Engine.GuiList);
		Frames(70);
		// After 70 frames the wall sits on the Faded layer, the fade camera is gone and no camera
		// draws the wall.
		Assert.Equal(LayerMask.NameToLayer("Faded"), wall.layer);
		Assert.Null(Find("FadeOut"));
		Assert.False(wall.renderer.isVisible);

		// FadeIn runs the other way and ends with the wall back on layer 0.
		fader.FadeIn(wall, 1);
		Assert.Equal(LayerMask.NameToLayer("FadeIn"), wall.layer);
		Frames(70);
		Assert.Equal(0, wall.layer);
		Assert.Null(Find("FadeIn"));
		Assert.True(wall.renderer.isVisible);
	}

	[Fact]
	public void Fading_takes_the_children_along_and_the_alpha_falls_a_step_a_frame_to_zero()
	{
		ObjectFader fader = Fader();
		Hold(1, KeyCode.Slash);
		Frames(1);
		GameObject shot = Find("Bullet(Clone)");
		fader.FadeOut(shot, 0.5f);
		// The shot and its child both move to layer 8, then to 10 when the fade ends.
		Assert.Equal((8, 8), (shot.layer, shot.transform.GetChild(0).gameObject.layer));
		var alphas = new List<float>();
		for (int i = 0; i < 35; i++)
		{
			Frames(1);
			// One texture line is drawn per frame, and its second word is the alpha.
			alphas.Add(float.Parse(Engine.GuiList.Single().Split(' ')[1], CultureInfo.InvariantCulture));
		}
		Assert.Equal((10, 10), (shot.layer, shot.transform.GetChild(0).gameObject.layer));
		// The alpha starts at 0.97 and drops about 0.033 each frame until it reaches 0.
		Assert.Equal(0.97f, alphas[0]);
		for (int i = 1; i < alphas.Count && alphas[i] > 0; i++) Assert.Equal(alphas[i - 1] - 0.033f, alphas[i], 0.011);
		Assert.Equal(0f, alphas.Last());
	}

	[Fact]
	public void J29_Animate_shows_each_texture_for_its_rate_and_loops_back_to_the_first()
	{
		Stage();
		Frames(1);
		var textures = new[] { "Health01", "Health02", "Health03" }.Select(n => Resources.Load(n, typeof(Texture2D)) as Texture2D).ToList();
		// At 0.1 s per texture, the starting texture plus 23 frames give 24 samples: six of each
		// texture, with Health01 coming back at the end.
		Mega.StartCoroutine(Mega.Animate(textures, 0.1f, 0));
		var shown = new List<string> { Find("MegaMan").renderer.material.mainTexture.name };
		for (int i = 0; i < 23; i++)
		{
			Frames(1);
			shown.Add(Find("MegaMan").renderer.material.mainTexture.name);
		}
		var expected = new[] { "Health01", "Health02", "Health03", "Health01" }.SelectMany(n => Enumerable.Repeat(n, 6));
		Assert.Equal(expected, shown);
	}
}
