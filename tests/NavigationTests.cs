/*
 * TestScreen counts ViewWillAppear calls. Screen makes one on an inactive GameObject, wired to the
 * shared UINavigationController and optionally marked as a dialog. The tests push screens and go
 * back, checking visibility, current, history and how often a screen appeared.
 */
using UnityEngine;
using Xunit;

public class TestScreen : UIViewController
{
	public int appeared;

	public override void ViewWillAppear()
	{
		appeared++;
	}
}

[Collection("engine")]
public class NavigationTests : EngineTest
{
	readonly UINavigationController nav;

	public NavigationTests()
	{
		nav = Go("nav").AddComponent<UINavigationController>();
	}

	TestScreen Screen(bool dialog = false)
	{
		GameObject go = Go("screen");
		var s = go.AddComponent<TestScreen>();
		s.navigationController = nav;
		s.isDialog = dialog;
		// Screens start inactive, so only the navigation controller shows them.
		go.SetActive(false);
		return s;
	}

	[Fact]
	public void PushHidesThePreviousScreenAndShowsTheNew()
	{
		TestScreen a = Screen(), b = Screen();
		nav.Push(a);
		Assert.True(a.IsVisible);
		nav.Push(b);
		Assert.False(a.IsVisible);
		Assert.True(b.IsVisible);
		Assert.Same(b, nav.current);
		Assert.Equal(1, b.appeared);
	}

	[Fact]
	public void DialogLeavesTheScreenUnderItAndBackDoesNotReshowIt()
	{
		TestScreen a = Screen(), d = Screen(true);
		nav.Push(a);
		nav.Push(d);
		Assert.True(a.IsVisible);
		Assert.True(d.IsVisible);
		nav.Back();
		Assert.False(d.IsVisible);
		Assert.True(a.IsVisible);
		Assert.Same(a, nav.current);
		// The dialog never hid a, so going back does not call ViewWillAppear on it again.
		Assert.Equal(1, a.appeared);
	}

	[Fact]
	public void BackToATargetPopsDownToIt()
	{
		TestScreen a = Screen(), b = Screen(), c = Screen();
		nav.Push(a);
		nav.Push(b);
		nav.Push(c);
		nav.Back(a);
		Assert.Same(a, nav.current);
		Assert.Single(nav.history);
		Assert.True(a.IsVisible);
		Assert.False(b.IsVisible);
		Assert.False(c.IsVisible);
		// The second appearance is Back(a) showing a again after b and c had hidden it.
		Assert.Equal(2, a.appeared);
	}

	[Fact]
	public void EscapeGoesBackOnceEvenThoughTheShownScreenSeesTheKey()
	{
		TestScreen top = Screen(), under = Screen();
		nav.Push(under);
		Engine.RunFrame(0.02f);
		nav.Push(top);
		Engine.RunFrame(0.02f);
		// Between frames, the Escape key is released once.
		Input.ReleaseKey(KeyCode.Escape);
		Engine.RunFrame(0.02f);
		Assert.False(top.IsVisible);
		Assert.True(under.IsVisible);
		Assert.Same(under, nav.current);
		// A further frame leaves under current, so the single Escape went back only once.
		Engine.RunFrame(0.02f);
		Assert.Same(under, nav.current);
	}
}
