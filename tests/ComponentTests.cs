/*
 * Exercises small standalone behaviours by attaching them to new objects in scene 2 or the first
 * dungeon and then stepping time or sending messages. It covers load-time hiding, the frame
 * counter, fence texture scrolling, rotators gated on visibility, a lockable button, the portal
 * lookup and the Gui layout flag.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
	[Fact]
	public void TimedComponents()
	{
		Launch.Scene(2);
		GameObject hidden = Scenes.Obj("Splash");
		Scenes.Obj("Child", hidden);
		hidden.AddComponent<HideAfterLoad>();
		GameObject counter = Scenes.Obj("FPS");
		GUIText text = counter.AddComponent<GUIText>();
		FPS fps = counter.AddComponent<FPS>();
		FPS noText = Scenes.Obj("NoText").AddComponent<FPS>();
		GameObject fence = Scenes.Obj("Fence");
		fence.AddComponent<Renderer>();
		fence.AddComponent<FenceTextureOffset>();
		// 100 steps of 0.02 s make 2 s at 50 frames per second, so the FPS text reads 50 and the
		// fence offset equals 0.25 per second of Time.time. The splash and its child are
		// deactivated and moved to y = -1000. An FPS without a GUIText disables itself.
		Host.Step(100, 0.02f);
		Assert.False(hidden.activeSelf);
		Assert.False(hidden.transform.Find("Child").gameObject.activeSelf);
		Assert.Equal(-1000f, hidden.transform.position.y);
		Assert.Equal(50f, float.Parse(text.text), 1);
		Assert.False(noText.enabled);
		Assert.Equal(Time.time * 0.25f, fence.renderer.material.mainTextureOffset.x, 4);
	}

	[Fact]
	public void RotatorsTurnOnlyWhileVisible()
	{
		Launch.Dungeon(firstGame: true);
		GameObject orb = Scenes.Obj("Orb");
		orb.AddComponent<ObjectRotator>();
		GameObject glow = Scenes.Obj("Glow");
		glow.transform.position = new Vector3(10, 0, 0);
		glow.AddComponent<FuelCellGlowLookAt>();
		Program.Wait(1);
		// After one second the orb has turned 45 degrees and the glow at x = 10 has yawed to -90.
		Assert.Equal(45, orb.transform.eulerAngles.y, 1);
		Assert.Equal(-90, glow.transform.eulerAngles.y, 1);
		// While invisible, neither object updates: the orb keeps 45 and the glow stays at the zero
		// angle set by hand, until OnBecameVisible resumes both.
		orb.SendMessage("OnBecameInvisible");
		glow.SendMessage("OnBecameInvisible");
		glow.transform.eulerAngles = Vector3.zero;
		Program.Wait(1);
		Assert.Equal(45, orb.transform.eulerAngles.y, 1);
		Assert.Equal(0, glow.transform.eulerAngles.y);
		orb.SendMessage("OnBecameVisible");
		glow.SendMessage("OnBecameVisible");
		Program.Frames(1);
		Assert.Equal(45 + 45 * Program.Frame, orb.transform.eulerAngles.y, 1);
		Assert.Equal(-90, glow.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ButtonCallFuncIsEnabledOnlyOnceUnlocked()
	{
		Launch.Scene(2);
		GameObject go = Scenes.Obj("Button");
		GUITexture gui = go.AddComponent<GUITexture>();
		ButtonCallFunc button = go.AddComponent<ButtonCallFunc>();
		Program.Frames(1);
		button.Enable(true);
		// Enable is ignored until Unlock. After that, the enabled red channel is 127/255 and the
		// disabled one 30/255.
		Assert.False(button.isEnabled);
		button.Unlock();
		Assert.Equal(127f / 255, gui.color.r, 4);
		button.Enable(false);
		Assert.Equal(30f / 255, gui.color.r, 4);
		Texture2D texture = new Texture2D();
		button.SetTexture(texture);
		Assert.Same(texture, gui.texture);
	}

	[Fact]
	public void LevelInfoMarksThePortalAndGuiTurnsOffItsLayout()
	{
		Launch.Dungeon(firstGame: true);
		Assert.Equal("_portal", Globals.portal.name);
		Gui gui = Scenes.Obj("Controls").AddComponent<Gui>();
		Assert.False(gui.useGUILayout);
	}
}
