/*
 * Builds the Main scene: a MenuManager under a UI root, then the map, bottom menu, top bar and
 * each popup panel, registered on the manager. Most panels get the MenuManager's object as their
 * manager; the video and reward panels get the component itself. One gift sprite is made early and
 * handed to every panel that shows a reward. The popups are switched off together only at the end,
 * after their children are built.
 */
using UnityEngine;

public static partial class Setup {

	// The Main scene: MenuManager, its panels, the stage button prefab, the clouds, ADManager and
	// GPGSManager. Popups start hidden; the gift popup's sprite is shared by every panel that pays.
	public static void Main() {
		Sounds();
		// An existing GPGSManager is kept, so loading Main again does not add a second one.
		if( Object.FindObjectOfType<GPGSManager>() == null ) Make<GPGSManager>("GPGSManager");
		GameObject root = Make("UI Root");
		MenuManager m = Make<MenuManager>("MenuManager", root);
		GameObject mg = m.gameObject;

		// the map: stage buttons and clouds scroll together
		m.scroll = Make("scroll", root);
		m.scroll.AddComponent<UIPanel>();
		m.scroll.AddComponent<SpringPanel>().enabled = false;
		m.stageBtns = Make("stageBtns", m.scroll);
		m.myStage = Make<UISprite>("myStage", m.stageBtns).gameObject;
		// Each stage button built from this prefab carries a sprite, an Animation and a child
		// label named stageTxt.
		m.stageBtnPrefab = Engine.NewPrefab("stageBtn");
		m.stageBtnPrefab.AddComponent<UISprite>();
		m.stageBtnPrefab.AddComponent<Animation>();
		Make<UILabel>("stageTxt", m.stageBtnPrefab);
		// Clicks on the touch area send "btnClick" to the MenuManager's object.
		m.touchArea = Button("touchArea", m.scroll, mg, "btnClick");
		TouchEffect touch = m.touchArea.AddComponent<TouchEffect>();
		// The UIScrollView is added to the scroll object and handed to TouchEffect in the same
		// statement.
		touch.scrollView = m.scroll.AddComponent<UIScrollView>();
		touch.stageBtns = m.stageBtns;
		touch.point = Engine.NewPrefab("touchPoint");
		m.cloudPanel = new Panel_Cloud[5];
		for( int i = 0; i < 5; i++ ) {
			Panel_Cloud c = m.cloudPanel[i] = Make<Panel_Cloud>("Panel_Cloud_" + (i + 1), m.scroll);
			// Each of the five cloud panels, Panel_Cloud_1 to Panel_Cloud_5, gets three
			// switched-off position tweens, cloud_0 to cloud_2, a switched-off background fade
			// that is also its only bgTA entry, and a lock child.
			for( int j = 0; j < 3; j++ ) Make<TweenPosition>("cloud_" + j, c.gameObject).enabled = false;
			TweenAlpha fade = Make<TweenAlpha>("cloudBg", c.gameObject);
			fade.enabled = false;
			c.bgTA = new[] { fade };
			Make("lock", c.gameObject);
		}

		// the gift popup, its sprite and count shared by the roulette, treasure, video and ads
		m.popupGift = Make("Panel_gift", root, false);
		// This one sprite and its count label are later given to the roulette, the treasure panel,
		// the video panel and ADManager.
		UISprite gift = Make<UISprite>("giftItem", m.popupGift);
		m.popupItemCount = Make<UILabel>("giftCount", gift.gameObject);
		m.videoBtn = Make("videoBtn", root, false);
		m.videoBtn.AddComponent<MoveVideoBtn>();
		m.loadingPanel = Make("Panel_loading", root, false);
		m.completePanel = Make("Panel_complete", root, false);
		m.completePanelText = Localized("completeTxt", m.completePanel);

		// bottom menu and options
		Panel_MainUI ui = Make<Panel_MainUI>("Panel_MainUI", root);
		GameObject uo = ui.gameObject;
		m.mainUI = uo;
		ui.manager = mg;
		ui.optionPanel = Make("optionPanel", uo);
		ui.optionMenu = Anim("optionMenu", ui.optionPanel);
		ui.sndImg = Make<UISprite>("sndBtn", ui.optionMenu);
		ui.bgmImg = Make<UISprite>("bgmBtn", ui.optionMenu);
		ui.googleMenu = Anim("googleMenu", uo);
		// The Google menu starts 2000 units below its parent's origin.
		ui.googleMenu.transform.localPosition = new Vector3(0, -2000, 0);
		ui.userIdLabel = Make<UILabel>("userId", uo).gameObject;
		ui.shopBtn = Anim("shopBtn", uo);
		ui.battleBtn = Anim("battleBtn", uo);
		ui.roulletBtn = Anim("roulletBtn", uo);
		ui.optionBtn = Anim("optionBtn", uo);
		ui.treasureBtn = Anim("treasureBtn", uo);
		ui.arBtn = Anim("arBtn", uo);
		ui.googlePlayBtn = Anim("googlePlayBtn", uo);
		ui.moreBtn = Anim("moreBtn", uo);
		ui.levelUpBtn = Anim("levelUpBtn", uo);
		Make("levelUpEnable", ui.levelUpBtn);
		Make<UISprite>("Sprite", ui.levelUpBtn).gameObject.AddComponent<Animation>();
		ui.catLevel = Make<UILabel>("catLevel", ui.levelUpBtn);
		ui.handTR = new TweenRotation[5];
		// The five hand tweens are named hand_0 to hand_4.
		for( int i = 0; i < 5; i++ ) ui.handTR[i] = Make<TweenRotation>("hand_" + i, uo);

		// top bar: hearts, skulls, gold, keys
		Panel_TopUI top = Make<Panel_TopUI>("Panel_TopUI", root);
		top.manager = mg;
		top.heartObj = Anim("heartBtn", top.gameObject);
		top.heartTxt = Make<UILabel>("heartTxt", top.heartObj);
		top.heartTimeTxt = Make<UILabel>("heartTimeTxt", top.heartObj);
		top.skullObj = Anim("skullBtn", top.gameObject);
		top.skullTxt = Make<UILabel>("skullTxt", top.skullObj);
		top.goldObj = Anim("goldBtn", top.gameObject);
		top.goldTxt = Make<UILabel>("goldTxt", top.goldObj);
		top.keyobj = Make("key", top.gameObject);
		top.keyTxt = Make<UILabel>("keyTxt", top.keyobj);
		top.pororoTVObj = Make<UISprite>("pororoTV", top.gameObject).gameObject;

		// stage popup
		Panel_stageSelect st = Make<Panel_stageSelect>("Panel_stageSelect", root);
		m.stageSelectPanel = st.gameObject;
		st.manager = mg;
		st.panel = Anim("popup", st.gameObject);
		st.stageLabel = Make<UILabel>("stageLabel", st.panel);
		st.bestScore = Make<UILabel>("bestScore", st.panel);
		st.goalScript = Localized("goalScript", st.panel);
		st.star_1 = Make("star_1", st.panel);
		st.star_2 = Make("star_2", st.panel);
		st.star_3 = Make("star_3", st.panel);

		// heart and gold shop
		Panel_shop sh = Make<Panel_shop>("Panel_shop", root);
		m.shopPanel = sh.gameObject;
		sh.manager = mg;
		sh.panel = Anim("popup", sh.gameObject);
		sh.heartPanel = Make("heartPanel", sh.panel);
		sh.curHeartTxt = Make<UILabel>("curHeartTxt", sh.heartPanel);
		sh.curHeartTimeTxt = Make<UILabel>("curHeartTimeTxt", sh.heartPanel);
		sh.fillHeartObj = Make("FillBtn", sh.heartPanel);
		sh.maxHeartObj = Make("MaxBtn", sh.heartPanel);
		sh.fillCompleteObj = Make("fillComplete", sh.heartPanel);
		sh.maxCompleteObj = Make("maxComplete", sh.heartPanel, false);
		sh.adObj = Make("adBtn", sh.heartPanel);
		sh.curStrawberryGuage = Make("strawberries", sh.heartPanel);
		// Ten strawberry sprites, strawberry_0 to strawberry_9, each carry a lock child.
		for( int i = 0; i < 10; i++ ) Make("lock", Make<UISprite>("strawberry_" + i, sh.curStrawberryGuage).gameObject);
		sh.goldPanel = Make("goldPanel", sh.panel);
		for( int i = 1; i <= 6; i++ ) Make("goldBtn_" + i, sh.goldPanel);

		// item and skull shop (pack number is the 4th letter of the button name)
		Panel_Shop_Item it = Make<Panel_Shop_Item>("Panel_Shop_Item", root);
		m.itemPanel = it.gameObject;
		it.manager = mg;
		it.panel = Anim("popup", it.gameObject);
		it.itemPanel = Anim("itemPanel", it.panel);
		// Under the existing naming rule, "itm3"[3] is '3', so this button belongs to pack 3; the
		// skull buttons skl1 to skl4 follow the same pattern.
		it.item1 = Make("itm1", it.itemPanel);
		it.item2 = Make("itm2", it.itemPanel);
		it.item3 = Make("itm3", it.itemPanel);
		it.item4 = Make("itm4", it.itemPanel);
		it.skullPanel = Anim("skullPanel", it.panel);
		for( int i = 1; i <= 4; i++ ) Make("skl" + i, it.skullPanel);

		// daily roulette: the spin button's message is switched off once the day's spin is used
		Panel_roullet ro = Make<Panel_roullet>("Panel_roullet", root);
		m.roulletPanel = ro.gameObject;
		ro.manager = mg;
		ro.panel = Anim("popup", ro.gameObject);
		ro.spinPanel = Make<UISprite>("spinPanel", ro.panel);
		// The spin button sends "startSpin" to the roulette panel's own object.
		ro.spinBtn = Button("spinBtn", ro.panel, ro.gameObject, "startSpin");
		ro.spinBtn.AddComponent<UISprite>();
		ro.spinBtn.AddComponent<UIButtonScale>();
		ro.spinTxt = Localized("spinTxt", ro.spinBtn);
		ro.result = Anim("result", ro.panel);
		ro.result.AddComponent<UISprite>();
		ro.resultTxt = Make<UILabel>("resultTxt", ro.result);
		ro.closeBtn = Make("closeBtn", ro.panel);
		ro.lightobj = Make("lights", ro.panel);
		// The eight lights, light_0 to light_7, are all children of lightobj.
		for( int i = 0; i < 8; i++ ) Anim("light_" + i, ro.lightobj);
		ro.giftItemimg = gift;

		// treasure boxes: a key flies from keyUI to the box, which shakes, opens and pays or not
		Panel_Treasure tr = Make<Panel_Treasure>("Panel_Treasure", root);
		m.treasurePanel = tr.gameObject;
		tr.manager = mg;
		tr.topUI = top.gameObject;
		tr.keyUI = Make("keyUI", tr.gameObject);
		Make<UILabel>("keyTxt", tr.keyUI);
		tr.messageBox = Make("messageBox", tr.gameObject);
		tr.panelTailEffect = Make("tailEffect", tr.gameObject);
		tr.keyEffect = Engine.NewPrefab("keytail");
		tr.keyEffect.AddComponent<TailEffet>();
		tr.keyEffect.AddComponent<TweenPosition>().enabled = false;
		Make("key", tr.keyEffect).AddComponent<Animator>();
		Make("PointEffect", tr.keyEffect, false);
		tr.giftItemimg = gift;
		GameObject bomb = Engine.NewPrefab("bombEffect");
		CatBombReadyEffect cb = bomb.AddComponent<CatBombReadyEffect>();
		cb.boomImg = bomb.AddComponent<UITexture>();
		// Here the bomb effect gets five empty texture slots, unlike the blank textures in
		// GamePlay.
		cb.img = new Texture[5];
		for( int i = 0; i < 3; i++ ) {
			// The three boxes sit at x = -200, 0 and 200, and all of them share the one bomb
			// effect prefab made above.
			TreasureBoxShake b = tr.boxs[i] = Anim("box" + (i + 1), tr.gameObject).AddComponent<TreasureBoxShake>();
			b.transform.localPosition = new Vector3(-200 + 200 * i, 0, 0);
			Make("openEffect", b.gameObject, false);
			GameObject item = Make("item", b.gameObject, false);
			item.AddComponent<UISprite>();
			item.AddComponent<TweenScale>().enabled = false;
			Make("cover", b.gameObject);
			b.blankSprite = Make<UISprite>("blank", b.gameObject);
			b.bombEffect = bomb;
		}

		// bomb level-up: the slots are found by name
		Panel_LevelUp lv = Make<Panel_LevelUp>("Panel_LevelUp", root);
		m.levelUpPanel = lv.gameObject;
		lv.manager = mg;
		lv.levelTxt = Make<UILabel>("levelTxt", lv.gameObject);
		lv.rangeTxt = Make<UILabel>("rangeTxt", lv.gameObject);
		lv.needCount = Make<UILabel>("needCount", lv.gameObject);
		lv.guage = Make<UISprite>("guage", lv.gameObject);
		lv.levelUpBtn = Anim("btnLevelUp", lv.gameObject);
		lv.levelUpBtn.AddComponent<UISprite>();
		lv.levelUpEffect = Anim("levelUpEffect", lv.gameObject);
		lv.levelUpEffect.AddComponent<UISprite>();
		lv.boomEffect = Engine.NewPrefab("boomEffect");
		for( int i = 1; i <= 5; i++ ) {
			// x = -240 + 120 * i puts bomb_1 to bomb_5 at -120, 0, 120, 240 and 360, and only i =
			// 2 to 5 add a curPos marker, so there are four markers.
			Make<UISprite>("bomb_" + i, lv.gameObject).transform.localPosition = new Vector3(-240 + 120 * i, -100, 0);
			if( i > 1 ) Make<UISprite>("curPos_" + i, lv.gameObject);
		}

		// help pages, exit, not-enough, video and reward popups
		Panel_help he = Make<Panel_help>("Panel_help", root);
		m.helpPanel = he.gameObject;
		he.manager = mg;
		he.panel = Anim("popup", he.gameObject);
		he.pageTxt = Make<UILabel>("pageTxt", he.panel);
		he.prevBtn = Make<UISprite>("prevBtn", he.panel).gameObject;
		he.nextBtn = Make<UISprite>("nextBtn", he.panel).gameObject;
		he.pages = new GameObject[4];
		for( int i = 0; i < 4; i++ ) he.pages[i] = Make("page_" + (i + 1), he.panel);

		Panel_exit ex = Make<Panel_exit>("Panel_exit", root);
		m.exitPanel = ex.gameObject;
		ex.manager = mg;

		Panel_notEnough ne = Make<Panel_notEnough>("Panel_notEnough", root);
		m.notEnoughPanel = ne.gameObject;
		ne.manager = mg;
		ne.panel = Anim("popup", ne.gameObject);
		ne.titleTxt = Localized("titleTxt", ne.panel);
		ne.scriptTxt = Localized("scriptTxt", ne.panel);
		ne.btnTxt = Localized("btnTxt", ne.panel);
		ne.img = new UISprite[3];
		// The sprites are made in the order skull, heart, gold, the same order GamePlay uses for
		// its not-enough panel.
		for( int i = 0; i < 3; i++ ) ne.img[i] = Make<UISprite>(new[] { "skull", "heart", "gold" }[i], ne.panel);

		Panel_PlayVideo pv = Make<Panel_PlayVideo>("Panel_PlayVideo", root);
		m.playVideoPanel = pv.gameObject;
		// Here the manager is the MenuManager component, not its GameObject as for the other
		// panels.
		pv.manager = m;
		pv.giftItemimg = gift;
		Panel_Reward rw = Make<Panel_Reward>("Panel_Reward", root);
		m.rewardPanel = rw.gameObject;
		rw.manager = m;

		ADManager ad = Make<ADManager>("ADManager");
		ad.manager = mg;
		ad.giftItemimg = gift;
		ad.videoBtn = m.videoBtn;

		// The eleven popups are switched off only after all their children exist.
		foreach( GameObject p in new[] { m.stageSelectPanel, m.shopPanel, m.itemPanel, m.roulletPanel, m.treasurePanel,
				m.levelUpPanel, m.helpPanel, m.exitPanel, m.notEnoughPanel, m.playVideoPanel, m.rewardPanel } )
			p.SetActive(false);

		// An NGUI button: a click sends method to target.
		GameObject Button(string name, GameObject parent, GameObject target, string method) {
			// A local function can be called before its declaration, so the calls above already
			// use it.
			UIButtonMessage b = Make<UIButtonMessage>(name, parent);
			b.target = target;
			b.functionName = method;
			return b.gameObject;
		}
	}
}
