// The GamePlay scene: GameManager and its board, the play UI, the popups, hero and cat, and the prefabs
// the game clones. Everything sits under a UI root scaled as NGUI's (2 / 1280 world units a pixel), so
// Translate and world positions move as far as on a device. Objects left out get blank placeholders.
using System;
using UnityEngine;

public static partial class Setup {

	public static void GamePlay() {
		Sounds();
		// Clearing the cache makes the first BubbleObj call below build a new set of bubble effect
		// prefabs for this load instead of reusing the set from an earlier one.
		bubbleFx = null;
		Make<ADManager>("ADManager");
		GameObject root = Make("UI Root");
		// At 2/1280, a 1280-pixel layout spans 2 world units; the cannon's local y of -490 becomes
		// about -0.766 in world space.
		root.transform.localScale = Vector3.one * (2f / 1280f);
		GameObject cam = Make("Camera", root);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraShake>().enabled = false;
		Make("MoveCamera", cam);
		// The side frames at ±384 line up with the edges of the 768-wide ceiling set just below
		// (768 / 2 = 384).
		Make("sideFrame1", root).transform.localPosition = new Vector3(-384, 0, 0);
		Make("sideFrame2", root).transform.localPosition = new Vector3(384, 0, 0);

		GameManager gm = Make<GameManager>("GameManager", root);
		// The grid shares GameManager's object and is also handed to the cannon, so both work on
		// the same BubbleGrid.
		BubbleGrid grid = gm.gameObject.AddComponent<BubbleGrid>();
		// Tex(4) gives four blank 64x64 textures named tex0 to tex3.
		gm.bgTextures = Tex(4);
		gm.rect = Make<UISprite>("ceiling", root);
		gm.rect.width = 768;
		gm.endLine = Make("endLine", root);
		gm.bubblePanel = Make("bubblePanel", root);
		gm.effectPanle = Make("effectPanel", root);
		gm.tailEffectPanle = Make("tailEffectPanel", root);

		// Prefabs: the bubble (with its own effect prefabs) and what GameManager clones.
		gm.bubblePrefab = BubbleObj(Engine.NewPrefab("bubble")).gameObject;
		gm.bugPrefab = Prefab("bugPrefab", typeof(UISprite), typeof(TweenScale), typeof(ladyBugAni));
		gm.timeLeftPrefab = Prefab("timeLeft", typeof(UISprite), typeof(Animation), typeof(TimeLectEffect));
		gm.thunderEffect = Prefab("thunderEffect", typeof(UISprite), typeof(Eff_Thunder));
		gm.fireBallEffect = PopEffect("fireBall", 0);
		gm.timeBoomEffect = Prefab("timeBoom", typeof(timeBombEffect));
		// Because boom is a child of the timeBoom prefab, every clone of that prefab carries its
		// own BoomEffect and UITexture.
		BoomEffect boom = Make<BoomEffect>("boom", gm.timeBoomEffect);   // it destroys its own object when its frames end
		boom.img = Tex(5);
		boom.boomImg = boom.gameObject.AddComponent<UITexture>();
		gm.tailEffect = Prefab("tail", typeof(TweenPosition), typeof(TailEffet));
		// The tail's TweenPosition is switched off on the prefab, so nothing moves until a clone's
		// tween is started.
		gm.tailEffect.GetComponent<TweenPosition>().enabled = false;
		Make("star", gm.tailEffect).AddComponent<Animator>();
		Make("PointEffect", gm.tailEffect, false);
		gm.itemTailEffect = Prefab("itemTail");
		gm.catBombReadyEffect = Prefab("catBombReady", typeof(CatBombReadyEffect));
		CatBombReadyEffect ready = gm.catBombReadyEffect.GetComponent<CatBombReadyEffect>();
		ready.img = Tex(5);
		ready.boomImg = Make<UITexture>("img", gm.catBombReadyEffect);
		string[] pops = { "moon", "cloud", "sun", "light", "water", "snow", "tornado", "wind", "rainbow", "special", "thorn" };
		gm.popEffect = new GameObject[pops.Length];
		// Only the last name, "thorn", gets colour children: with 11 names, i = 10 passes 8 and
		// adds colour1 to colour8, while every other name passes 0.
		for( int i = 0; i < pops.Length; i++ ) gm.popEffect[i] = PopEffect(pops[i], i == pops.Length - 1 ? 8 : 0);

		// The shooter and the next bubble, the guide line, the holes, hero and cat.
		GameObject shooters = Make("shooterPanel", root);
		// The shooter and next bubbles go through the same BubbleObj as the prefab, so all three
		// share the one cached set of effect prefabs.
		gm.shooter = BubbleObj(Make("shooter", shooters));
		gm.next = BubbleObj(Make("next", shooters));
		gm.cannon = Make<CannonScript>("cannon", root);
		gm.cannon.transform.localPosition = new Vector3(0, -490, 0);   // where its dots are tested against the bubbles
		gm.cannon.gameObject.SetActive(false);
		gm.cannon._grid = grid;
		gm.cannon.points = new UISprite[20];
		// The loop bound matches the 20-slot array, giving children point0 to point19.
		for( int i = 0; i < 20; i++ ) gm.cannon.points[i] = Make<UISprite>("point" + i, gm.cannon.gameObject);
		GameObject holes = Make("holePoint", root);
		holes.AddComponent<GameStartHoleEffet>().enabled = false;
		GameObject[] holeFx = new GameObject[5];
		// Five hole effect prefabs are built once, and the next loop gives the same array to every
		// hole.
		for( int i = 0; i < 5; i++ ) holeFx[i] = Prefab("holeEffect" + i);
		for( int i = 0; i < 5; i++ ) {
			EffectHole hole = Make<EffectHole>(i.ToString(), holes);
			hole.tag = "Hole";
			// x = -280 + 140 * i puts the five holes at -280, -140, 0, 140 and 280, centred on the
			// board, all at y = -560.
			hole.transform.localPosition = new Vector3(-280 + 140 * i, -560, 0);
			hole.holeEffect = holeFx;
			Make("Effect", hole.gameObject, false);
		}
		gm.hero = Make("hero", root);
		// The Animator added here is the same instance handed to char_Animation, so the script
		// drives the hero's own Animator.
		gm.hero.AddComponent<char_Animation>().ani = gm.hero.AddComponent<Animator>();
		gm.cat = Make("cat", root);
		gm.cat.AddComponent<Cat_Animation>().ani = gm.cat.AddComponent<Animator>();
		// The next bubble rests at 0.92 of the cat's hand (GameManager.Update), so the hand sits where that is its start.
		gm.pettyHand = Make("pettyHand", root);
		// The divisions give about (277.17, -431.52); multiplied by 0.92 they return exactly (255,
		// -397).
		gm.pettyHand.transform.localPosition = new Vector3(255 / 0.92f, -397 / 0.92f, 0);
		gm.timeBonus = Make<UISprite>("timeBonus", root);
		gm.timeBonus.gameObject.AddComponent<Animation>();
		// TimeBonus is given the same sprite that the timeBonus field holds, so both refer to one
		// widget.
		gm.timeBonus.gameObject.AddComponent<TimeBonus>().img = gm.timeBonus;
		gm.timeBonusTxt = Make<UILabel>("timeBonusTxt", root);

		// The panels are built last because they take references to gm and to holes, which already
		// exist by then.
		gm.gameUI = GameUI(root, gm);
		gm.showModePanle = ShowMode(root, gm, holes);
		gm.winPanel = WinPanel(root, gm);
		gm.losePanel = LosePanel(root, gm);
	}

	static Panel_GameUI GameUI(GameObject root, GameManager gm) {
		Panel_GameUI ui = Make<Panel_GameUI>("Panel_GameUI", root);
		GameObject o = ui.gameObject;
		ui.manager = gm;
		// the groups set to a narrow screen's width (Panel_GameUI.Start): score, mission, items, pause
		GameObject top = Make("top", o), mission = Make("mission", o), items = Make("items", o);
		// The three groups and the pause button make the four objects that are repositioned
		// together.
		ui.repos = new[] { top, mission, items, Anim("btn_pause", o) };
		ui.scoerLabel = Make<UILabel>("score", top);
		ui.skullLabel = Make<UILabel>("skull", top);
		// Star makes each star with a hidden "on" sprite child, so a star starts visibly unlit.
		ui.star_1 = Star("star_1", top); ui.star_2 = Star("star_2", top); ui.star_3 = Star("star_3", top);
		ui.targetImg = Make<UISprite>("targetImg", mission);
		ui.targetImg.gameObject.AddComponent<Animation>();
		ui.totlaCount = Make<UILabel>("bugCount", mission);
		ui.bubbleCount = Make<UILabel>("stageNo", mission);
		ui.stageTxt = Make<UILabel>("stageTxt", mission);
		ui.modeCountTxt = Make<UILabel>("count", Make("modeCount", mission));
		ui.item_1 = Make<UILabel>("item_1", items); ui.item_2 = Make<UILabel>("item_2", items);
		ui.item_3 = Make<UILabel>("item_3", items); ui.item_4 = Make<UILabel>("item_4", items);
		ui.bombImg = Make<UISprite>("bombImg", items);
		Make<UISprite>("bomb", ui.bombImg.gameObject);
		ui.shooter = Make("gunner", o);
		foreach( string part in new[] { "LeftEye", "RightEye", "Mouth" } ) Make<UISprite>(part, ui.shooter);
		GameObject buy = Make("buyItemPanel", o);
		ui.buyItemScriptPanel = buy;
		ui.buyItemName = Make<UILabel>("name", buy);
		ui.buyItemScript = Localized("script", buy);
		ui.myGoldTxt = Make<UILabel>("gold", Make<UISprite>("goldBox", buy).gameObject);
		ui.itemPriceTxt = Make<UILabel>("price", Make<UISprite>("priceBox", buy).gameObject);
		// completePanel is assigned inside the argument first, so the localized label is created
		// under that panel.
		ui.completePanelTxt = Localized("completeTxt", ui.completePanel = Make("Panel_complete", o, false));
		ui.loadingPanel = Make("Panel_loading", o, false);

		GameObject notEnough = Make("Panel_notEnough", o, false);
		Panel_notEnough ne = notEnough.AddComponent<Panel_notEnough>();
		// The not-enough panel's manager is the Panel_GameUI object, not GameManager.
		ne.manager = o;
		ne.panel = Anim("panel", notEnough);
		ne.titleTxt = Localized("title", notEnough);
		ne.scriptTxt = Localized("text", notEnough);
		ne.btnTxt = Localized("btnTxt", notEnough);
		ne.img = new[] { Make<UISprite>("skull", notEnough), Make<UISprite>("heart", notEnough), Make<UISprite>("gold", notEnough) };
		ui.notEnoughPanel = notEnough;

		GameObject shop = Make("Panel_shop", o, false);
		Panel_shop sh = shop.AddComponent<Panel_shop>();
		sh.manager = o;
		sh.panel = Anim("panel", shop);
		sh.goldPanel = Make("goldPanel", sh.panel);
		// The six children are named buyGold_1 to buyGold_6.
		for( int i = 1; i <= 6; i++ ) Make("buyGold_" + i, sh.goldPanel);
		ui.shopPanel = shop;

		GameObject pause = Make("Panel_pause", o, false);
		Panel_pause p = pause.AddComponent<Panel_pause>();
		p.manager = gm;
		p.pauseObj = Make("pauseObj", pause);
		// The pause panel holds the four main buttons, and each of its replay, exit and option
		// sub-panels holds its own buttons.
		foreach( string b in new[] { "btn_resume", "btn_replay", "btn_exit", "btn_option" } ) Anim(b, p.pauseObj);
		p.replayObj = Make("replayObj", pause, false);
		Anim("btn_replayOk", p.replayObj); Anim("btn_replayCancel", p.replayObj);
		p.exitObj = Make("exitObj", pause, false);
		Anim("btn_exitOk", p.exitObj); Anim("btn_exitCancel", p.exitObj);
		p.optionObj = Make("optionObj", pause, false);
		p.sndImg = Anim("btn_snd", p.optionObj).AddComponent<UISprite>();
		p.bgmImg = Anim("btn_bgm", p.optionObj).AddComponent<UISprite>();
		Anim("btn_optionClose", p.optionObj);
		ui.pausePanel = pause;
		return ui;
	}

	static GameObject ShowMode(GameObject root, GameManager gm, GameObject holes) {
		Panel_showMode m = Make<Panel_showMode>("Panel_showMode", root);
		GameObject o = m.gameObject;
		m.manager = gm;
		m.holePoint = holes;
		m.modePanel = Make("modePanel", o, false);
		(m.tpMode = m.modePanel.AddComponent<TweenPosition>()).enabled = false;
		m.levelNO = Make<UILabel>("levelNO", m.modePanel);
		m.moveObj = Make("moveObj", m.modePanel);
		m.missionName1 = Make<UILabel>("missionName1", m.moveObj);
		m.moveCount = Make<UILabel>("moveCount", m.moveObj);
		m.bugObj = Make("bugObj", m.modePanel);
		m.missionName2 = Make<UILabel>("missionName2", m.bugObj);
		m.bugCount = Make<UILabel>("bugCount", m.bugObj);
		m.bgBtn = Make("bgBtn", o);
		m.bgBtn.AddComponent<UISprite>();
		UIButtonMessage close = m.bgBtn.AddComponent<UIButtonMessage>();
		close.target = o;
		// Clicking the background sends "closeMode" to the Panel_showMode object itself.
		close.functionName = "closeMode";
		m.tutorial_modePanel = Make("tutorial_mode", o, false);
		// The tutorial images are six blank textures from Tex.
		m.tutoImg = Tex(6);
		m.tutorial_itemPanel = Make("tutorial_item", o, false);
		m.itemBox = Anim("itemBox", m.tutorial_itemPanel);
		m.itemName = Make<UILabel>("itemName", m.itemBox);
		m.itemScript = Localized("itemScript", m.itemBox);
		m.repos = new GameObject[4];
		// The four hand objects are named itemHand_1 to itemHand_4.
		for( int i = 0; i < 4; i++ ) m.repos[i] = Make("itemHand_" + (i + 1), m.tutorial_itemPanel);
		return o;
	}

	static GameObject WinPanel(GameObject root, GameManager gm) {
		Panel_win w = Make<Panel_win>("Panel_win", root);
		GameObject o = w.gameObject;
		w.manager = gm;
		w.winImg = Anim("winImg", o);
		w.clearImg = Anim("clearImg", o);
		w.winPanel = Anim("winPanel", o);
		w.stageTxt = Make<UILabel>("stage", w.winPanel);
		w.scoreTxt = Make<UILabel>("score", w.winPanel);
		w.scoreTxt02 = Make<UILabel>("score02", w.winPanel);
		w.star_1 = Anim("star_1", w.winPanel).AddComponent<UISprite>();
		w.star_2 = Anim("star_2", w.winPanel).AddComponent<UISprite>();
		w.star_3 = Anim("star_3", w.winPanel).AddComponent<UISprite>();
		w.newScore = Make("newScore", w.winPanel);
		w.keySpr = Make("key", w.winPanel);
		Make("OpenEffect", w.keySpr, false);
		Particle fx = Make("winparticle", o, false).AddComponent<Particle>();
		// This "bubble" prefab is separate from gm.bubblePrefab: it holds only a sprite and
		// particleScript, for the win particles.
		fx.prefab = Prefab("bubble", typeof(UISprite), typeof(particleScript));
		w.winparticle = fx.gameObject;
		// The win panel is switched off only after all its children exist; the lose panel does the
		// same.
		o.SetActive(false);
		return o;
	}

	static GameObject LosePanel(GameObject root, GameManager gm) {
		Panel_lose l = Make<Panel_lose>("Panel_lose", root);
		GameObject o = l.gameObject;
		l.manager = gm;
		l.loseImg = Anim("loseImg", o);
		l.losePanel = Anim("losePanel", o);
		l.stageTxt = Make<UILabel>("stage", l.losePanel);
		l.continuePanel = Make("continuePanel", o);
		l.continueTitle = Localized("title", l.continuePanel);
		l.continueScript = Localized("text", l.continuePanel);
		l.continueTimerTxt = Make<UILabel>("timer", l.continuePanel);
		Anim("btn_continue", l.continuePanel);
		o.SetActive(false);
		return o;
	}

	// A bubble: its own sprite, its fill, bomb label and slime frames, and the effects it adds to itself.
	static Bubble BubbleObj(GameObject go) {
		UISprite img = go.AddComponent<UISprite>();
		// Every bubble sprite is 75 by 75 pixels.
		img.width = img.height = 75;
		go.AddComponent<Animation>();
		// The collider starts switched off.
		go.AddComponent<CircleCollider2D>().enabled = false;
		Bubble b = go.AddComponent<Bubble>();
		b.img = img;
		b.fill = Make<UISprite>("fill", go);
		b.fill.enabled = false;
		b.bombTxt = Make<UILabel>("bombTxt", go);
		b.bombTxt.enabled = false;
		b.slimeMotionImg = Make<UISprite>("slimeMotion", go);
		b.slimeMotionImg.enabled = false;
		// `!bubbleFx[0]` uses Unity's object test, so a destroyed first prefab also causes a
		// rebuild, not just a null cache.
		if( bubbleFx == null || !bubbleFx[0] ) {
			GameObject ice = Prefab("iceEffect", typeof(UISprite));
			// The ice prefab gets its Effect_BallIce on a "Texture" child, with three blank
			// frames; the thunder prefab below gets five.
			Make<UITexture>("Texture", ice).gameObject.AddComponent<Effect_BallIce>().tex = new System.Collections.Generic.List<Texture2D>(Tex2D(3));
			GameObject thunder = Prefab("thunderEff", typeof(UITexture), typeof(Eff_ThunderBall));
			thunder.GetComponent<Eff_ThunderBall>().tex = new System.Collections.Generic.List<Texture2D>(Tex2D(5));
			bubbleFx = new[] { ice, Prefab("iceBreak", typeof(UISprite), typeof(Effect_Ice)), thunder,
				Prefab("slimeAni", typeof(UISprite), typeof(SlimeAni)), Prefab("creeper", typeof(UISprite)) };
		}
		// The indices follow the order of the array built above: ice, iceBreak, thunder, slimeAni,
		// creeper.
		b.iceEffect = bubbleFx[0]; b.iceBreak = bubbleFx[1]; b.thunderEff = bubbleFx[2]; b.slimeAni = bubbleFx[3]; b.creeper = bubbleFx[4];
		return b;
	}
	static GameObject[] bubbleFx;

	// A pop effect (clearEffect): a flipbook and the score label; the last one holds a child per colour first.
	static GameObject PopEffect(string name, int colours) {
		GameObject p = Prefab(name, typeof(UITexture));
		// With colours at 0 the loop does not run; with 8 it adds colour1 to colour8 before the
		// score label.
		for( int i = 1; i <= colours; i++ ) Make("colour" + i, p, false);
		// The score label is made after the colour children, so it comes after them among the
		// prefab's children.
		p.AddComponent<clearEffect>().txt = Make<UILabel>("score", p);
		return p;
	}

	static GameObject Prefab(string name, params Type[] components) {
		GameObject p = Engine.NewPrefab(name);
		// With no types given, the prefab stays bare, as with itemTail and the hole effects.
		foreach( Type t in components ) p.AddComponent(t);
		return p;
	}

	static UISprite Star(string name, GameObject parent) {
		UISprite s = Make<UISprite>(name, parent);
		Make<UISprite>("on", s.gameObject).enabled = false;
		return s;
	}

	/// <summary>
	/// The Texture2D[] is returned as Texture[] through array covariance, so storing any
	/// non-Texture2D Texture into it would throw ArrayTypeMismatchException.
	/// </summary>
	static Texture[] Tex(int n) { return Tex2D(n); }
	static Texture2D[] Tex2D(int n) {
		Texture2D[] t = new Texture2D[n];
		// Each texture is 64 by 64 and named tex0 up to tex(n-1); n = 0 yields an empty array.
		for( int i = 0; i < n; i++ ) t[i] = new Texture2D(64, 64) { name = "tex" + i };
		return t;
	}
}
