// The engine stand-in as the game's own classes rely on it.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineTests {

	[Fact]
	public void TitleStartsSignsInAndItsCoroutineLoadsMain() {
		World.Load("Title");
		Engine.Run(1);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(1f, Vars.AppSize);            // Awake ran LoadVars.Init
		Assert.Equal("local-player", Vars.userId); // Start signed in, Update saw it
	}

	[Fact]
	public void ClearEffectRunsItsInvokesAndTweenChainThenDestroysItself() {
		World.Load("Title");
		GameObject prefab = Engine.NewPrefab("sun");
		UITexture tex = prefab.AddComponent<UITexture>();
		clearEffect eff = prefab.AddComponent<clearEffect>();
		eff.tex = new List<Texture2D> { new Texture2D(1, 1), new Texture2D(1, 1) };
		eff.txt = Setup.Make<UILabel>("score", null);
		eff.txt.transform.parent = prefab.transform;
		GameObject clone = (GameObject)Object.Instantiate(prefab);
		Assert.Equal("sun(Clone)", clone.name);
		Assert.NotSame(eff.txt, clone.GetComponent<clearEffect>().txt);  // references inside the prefab point at the clone's parts
		Engine.Step();
		clone.SendMessage("setScoreTxt", 120);
		UILabel label = clone.GetComponent<clearEffect>().txt;
		Assert.Equal("120", label.text);
		Engine.Run(0.2f);
		Assert.Same(eff.tex[1], clone.GetComponent<UITexture>().mainTexture);   // Invoke after 0.15 s
		Engine.Run(1.2f);
		Assert.True(clone != null);
		Assert.InRange(label.transform.localScale.x, 1.3f, 1.7f);  // the third tween, started by the callbacks of the first two
		Engine.Run(0.2f);
		Assert.True(clone == null);                              // removeEff: deferred Destroy
	}
}
