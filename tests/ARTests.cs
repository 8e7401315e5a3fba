// The AR scene, the Vuforia glue, the Android callbacks and the web view.
using UnityEngine;
using Vuforia;
using Xunit;

public class ARTests {

	// From Main, as the AR button goes (it drops the ad SDK's pending request on the way).
	static void AR() {
		World.Load("Main");
		World.Send("Panel_MainUI", "openAR");
		Engine.Run(0.1f);
		// Emptying the log here means each test's Contains checks only match lines written after
		// the AR scene opened.
		Engine.Lines.Clear();
	}

	[Fact]
	public void FoundTargetShowsTheModelAndSpeaksLostHidesIt() {
		AR();
		Renderer model = Program.Find("model").GetComponent<Renderer>();
		Assert.False(model.enabled);
		Setup.SetTarget(true);
		Assert.True(model.enabled);
		Assert.Contains("tts: 안녕하세요", Engine.Lines);
		Setup.SetTarget(false);
		Assert.False(model.enabled);
	}

	[Fact]
	public void PinchScalesUpToItsLimitAndTapPlaysAnAnimation() {
		AR();
		Setup.SetTarget(true);
		Transform model = Program.Find("model").transform;
		// The held pointer is the first finger and ExtraTouches the second. Moving the second by 5
		// px per step for 60 steps widens the spread from about 62 px (16 by 60) to about 355 px
		// (16 by 355), driving the scale up to its limit.
		Engine.SetPointer(384, 640, true);
		Engine.ExtraTouches.Add(new Vector2(400, 700));
		Engine.Step();
		for( int i = 0; i < 60; i++ ) {
			Engine.ExtraTouches[0] = new Vector2(400, 700 + i * 5);
			Engine.Step();
		}
		Assert.InRange(model.localScale.x, 4f, 4.5f);
		Engine.ExtraTouches.Clear();
		Engine.SetPointer(384, 640, false);
		Engine.Step();
		Program.Run("tap 384 640");
		Assert.NotNull(model.GetComponent<Animator>().stateName);
	}

	[Fact]
	public void FactoryIsInstalledAndCreatesTheGamesBehaviours() {
		AR();
		GameObject go = Setup.Make("target");
		// Instance is a plain settable property, so these calls depend on the AR scene having
		// installed the game's factory, which must return the game's own subclasses.
		Assert.IsType<ImageTargetBehaviour>(BehaviourComponentFactory.Instance.AddImageTargetBehaviour(go));
		Assert.IsType<VuMarkBehaviour>(BehaviourComponentFactory.Instance.AddVuMarkBehaviour(go));
		Assert.IsType<VuforiaConfiguration>(BehaviourComponentFactory.Instance.CreateVuforiaConfiguration());
		Assert.Null(Program.Find("ImageTarget").GetComponent<MeshRenderer>());   // turned off at Awake
	}

	[Fact]
	public void CallbackProxyForwardsWhatJavaSends() {
		InternetCallback cb = new InternetCallback();
		int strength = 0, diff = 0;
		cb.OnWifiSignalStrengthChange = (s, d) => { strength = s; diff = d; };
		// Invoke takes the Java-side method name and its boxed arguments, and they must reach the
		// delegate in order: 4 as the strength, -1 as the difference.
		cb.Invoke("onWifiSignalStrengthChange", new object[] { 4, -1 });
		Assert.Equal(4, strength);
		Assert.Equal(-1, diff);
	}

	[Fact]
	public void WebViewOpensItsPageCentred() {
		World.Load("Title");
		Setup.Make<WebViewScript>("ad");
		Assert.Contains(Engine.Lines, l => l.StartsWith("webview: load http://game.example/gamead/index.aspx?device=AOS"));
		// The left and right margins are both 192, which centres the page across, while the top
		// and bottom margins differ.
		Assert.Contains("webview: margins 192 376 192 474", Engine.Lines);
	}
}
