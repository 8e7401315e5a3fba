/*
 * Runs one stage of a bubble-shooting round. Awake scales the play panels and picks a background,
 * and Start builds the grid from Levels.bubbls and picks colours for the shooter and next bubbles.
 * Update turns pointer input into aiming and firing, and FixedUpdate advances the shot until it
 * touches a bubble or the ceiling. parkBubble then places it and hands off to chain, unlink,
 * rainbow, thunder or fire handling, and RemoveBubbles finishes with OnUnlink or resetShooter,
 * which refills the shooter and runs WinOrLose. The flags isFire, isCollCheck, gameEnd and saveBug
 * gate every step, and several methods parse lastBubble's "bubble_row_col" name to find its row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;


/// <summary>
/// Start fetches a BubbleGrid with GetComponent, so this component has to share its GameObject with
/// one.
/// </summary>
public class GameManager : MonoBehaviour {
    /// <summary>
    /// Needs at least four entries: index 3 is used for stages 117 to 168, and indices 0 to 2 are
    /// drawn at random for every other stage.
    /// </summary>
    public Texture[] bgTextures;   // 스테이지 배경

    public UITexture bg;
    // 그리드가 리사이즈돼엇나
    private bool resizeGame;

    public Panel_GameUI gameUI;

    public GameObject bubblePrefab;

    public GameObject bubblePanel;
    // effect
    public GameObject bugPrefab;
    public GameObject timeLeftPrefab;
    public GameObject effectPanle;
    public GameObject thunderEffect;
    public GameObject fireBallEffect;
    public GameObject timeBoomEffect;
    public GameObject endLine;
    public GameObject tailEffect;
    public GameObject itemTailEffect;
    public GameObject tailEffectPanle;    
    public GameObject showModePanle;
    public GameObject[] popEffect;

    public Bubble shooter;

    public Bubble next;
    // 경계선
    public UISprite rect;
    public CannonScript cannon;

    private BubbleGrid _grid;
    /// <summary>
    /// Visited marks for the breadth-first walks in GetChain and GetUnlinked. It has 20 more rows
    /// than G.rows, but ClearVisitedList resets only the first G.rows rows.
    /// </summary>
    private bool[,] _visited;
    /// <summary>
    /// Tracks the placed bubble with the largest row index, and the largest column within that row.
    /// Its name carries row and column, which loseAnimation, winAnimation, continueGame and
    /// bubblArrangeCheck parse.
    /// </summary>
    private Bubble lastBubble;

    /// <summary>
    /// Left edge at -rect.width/2 and top at the ceiling sprite's y. It feeds every Misc
    /// index/position conversion and _grid.Recalculate, so it is rebuilt whenever rect moves.
    /// </summary>
    private LBRect boundRect;

    private bool isPause;

    /// <summary>
    /// True from startFire until the shot stops moving. While it is set, Update ignores new
    /// touches.
    /// </summary>
    public bool isFire;
    /// <summary>
    /// True while a parked shot is being resolved or the end line is tweening. It blocks input and
    /// stops FixedUpdate from stepping the shot.
    /// </summary>
    public bool isCollCheck;

    // 실패시 부가 미션실패시 컨티뉴팝업을 뿌리기 위해 0으로 시작한다.
    // 1일때 샷 데이터 증가
    // 2일때 타이머 데이터 증가
    // 3일때 폭탄 카운트 증가
    public int continueType;

    public UISprite timeBonus;
    public UILabel timeBonusTxt;
    public UILabel frameRate;

    public GameObject[] hitEffect;

    /// <summary>
    /// Twice the shooter sprite width, set in Start. THUNDER, FIRE and cat-bomb shots must pass y
    /// 530 plus this margin before they park at the top.
    /// </summary>
    private float bubbleSize;
    /// <summary>
    /// Recomputed in Awake on screens narrower than the 768-unit layout.
    /// </summary>
    private float shooterReStartPos = -400;

    private Animator heroAnim;

    private int shootCount;
    // 몬가 실행하고잇는지 알기위해
    private bool isGameStart;

    /// <summary>
    /// Lets the first ceiling move in bubblArrangeCheck snap the end line into place. Later moves
    /// tween it with endLineMove instead.
    /// </summary>
    private bool first = true;

    // updatefps
    private float durations = 0;
    private float timeA;
    public int fps = 0;
    public int lastFPS = 0;
    public GUIStyle textStyle;
    public float time = 0;
    public GameObject pettyHand;
    private bool isCatIdle2;


    // 쏘는 각도 90 도로 시작
    private float _shootingAngle = 90;
    // 충돌체크의 이펙트 값
    private float collisionEpsilon = 0.85f;

    private float angle = 0;

    /// <summary>
    /// Type the shooter held before an item replaced it, or 0 when no item is active. changeNext
    /// refuses to swap while it is non-zero, and startFire clears it.
    /// </summary>
    public int shooter_ori_num;
    /// <summary>
    /// Per-FixedUpdate movement of the shot. getShooterPosition flips its sign at each wall, and
    /// parkBubble uses half of it to back the shot out of an occupied cell.
    /// </summary>
    private float _dx;
    private float _dy;
    /// <summary>
    /// Set by getShooterPosition when the shot is clamped to the ceiling line. The next
    /// shooterPosition step parks it.
    /// </summary>
    private bool isPark;

    /// <summary>
    /// Grid bubble the shot last touched in checkColl. startFire resets it to null, and parkBubble
    /// and getScore branch on its type and thorn flag.
    /// </summary>
    private Bubble collisionBubble;
    /// <summary>
    /// Wall bounces made by a FIRE shot. Two bounces make shooterPosition park it.
    /// </summary>
    private int boundCount;
    /// <summary>
    /// Counts every bubble scored through getScore. It is passed to onPororoAnim and reset after a
    /// fire impact.
    /// </summary>
    private int removeCount;
    /// <summary>
    /// TARGET bubbles scored so far. When it equals Levels.ladybugCount, saveBug is set.
    /// </summary>
    private int saveBugCount;
    /// <summary>
    /// Once set, Update stops taking input, and WinOrLose and getBug treat it as a win for BUG
    /// targets.
    /// </summary>
    private bool saveBug;
    /// <summary>
    /// Seconds winAnimation waits before showing the win panel. It becomes 1 after a TARGET is
    /// scored or an unlink removal, and 0 when RemoveBubbles or getBug starts.
    /// </summary>
    private float bugDelayTime;

    /// <summary>
    /// Counts shots in a row whose chain had fewer than three bubbles. OnChain resets it on a hit
    /// or once it passes 2.
    /// </summary>
    private int missCount;

    /// <summary>
    /// Countdown of finished tail effects. endTailEffect calls gameUI.shoot when it reaches 0 and
    /// then restores 3, matching the up to three tails RemoveBubbles spawns per chain.
    /// </summary>
    private int tailRemoveCount = 3;

    public GameObject winPanel;
    public GameObject losePanel;
    // 이겨서 게임 종료인가
    public bool gameEnd;
    public bool isWin;
    /// <summary>
    /// Makes bombEnable spawn only one explosion until continueGame clears it.
    /// </summary>
    private bool makeBombEffect;

    public GameObject catBombReadyEffect;
    /// <summary>
    /// Last item number passed to useItem. It picks the voice clip in delayAudio and removes the
    /// delay for rainbow in onPororoAnim.
    /// </summary>
    private int itemSelectNum;
    public GameObject cat;
    public GameObject hero;

    public GameObject tailEndPoint;

    /// <summary>
    /// ChainRemoval pops matched bubbles with tails. UnlinkRemoval drops bubbles cut off from row
    /// 0. RandomRemoval clears only item-type bubbles. RemoveBubbles follows chain and random
    /// removal with an unlink pass, and follows unlink removal with resetShooter.
    /// </summary>
    private enum RemoveType {
        ChainRemoval = 0,
        UnlinkRemoval = 1,
        RandomRemoval = 2,
    }

	// Use this for initialization
	void Awake () {
        // While Vars.AppSize is still 0, the global settings are initialised here and stage 1's
        // level is loaded, before the sizing code below reads AppSize.
        if (Vars.AppSize == 0){
            Singleton<LoadVars>.Instance.Init();
            Vars.stage = 1;
            Singleton<Levels>.Instance.Load();
        }
        // On layouts narrower than the 768-unit base, the bubble and effect panels are scaled, the
        // side frames are repositioned, and both panels are lowered by the same offset.
        if(Vars.AppSize < 1){
            // 인게임 리사이즈를 해줌
            resizeGame = true;
            Util.resize(bubblePanel);
            Util.resize(effectPanle);
            Util.reposition(GameObject.Find("sideFrame1"));
            Util.reposition(GameObject.Find("sideFrame2"));
            // Worked example with AppSize 0.75: wid = 576, size = 1.333, shooterReStartPos = 533.3
            // - 400 = 133.3, and the panels are lowered by 133.3 × 0.75 = 100 units.
            float wid = Vars.AppSize * 768f;
            float size = 768f / wid;
            shooterReStartPos = -400 * size;
            shooterReStartPos = Mathf.Abs(shooterReStartPos) - 400;
            bubblePanel.transform.localPosition = new Vector3(0, -(shooterReStartPos * Vars.AppSize), 0);
            effectPanle.transform.localPosition = new Vector3(0, -(shooterReStartPos * Vars.AppSize), 0);
            shooter.transform.parent.localPosition = new Vector3(0, shooter.transform.parent.localPosition.y, 0);
        }

        // Random.Range with int bounds excludes the upper bound, so other stages get one of
        // bgTextures 0, 1 or 2.
        if(Vars.stage > 116 && Vars.stage <= 168){
            bg.mainTexture = bgTextures[3];
        }else{
            bg.mainTexture = bgTextures[UnityEngine.Random.Range(0,3)];
        }
        Util.resizeWid(bg.gameObject);
    }

	// Use this for initialization
	void Start () {
        // Both the grid and the visited array must exist before makeLevel fills the grid.
        _grid = GetComponent<BubbleGrid>();
        _visited = new bool[G.rows + 20, G.cols]; // 슈터 제외한 열
		timeBonus.enabled = false;
		timeBonusTxt.enabled = false;
        // makeLevel sets lastBubble and its name, which bubblArrangeCheck parses right after, so
        // this order must hold.
        makeLevel();
        if (bubblArrangeCheck())
        {
		}
        Singleton<AudioManager>.Instance.PlayMusic(Vars.sound.getSnd("bgm_play"),0.5f);

        heroAnim = hero.GetComponent<Animator>();
        // Taken here rather than in Awake, after makeLevel has given the shooter its sprite.
        bubbleSize = shooter.GetComponent<UISprite>().width*2;
    }

    private void makeLevel() {
        // Rows are spaced sqrt(3)·radius apart. For example, a radius of 30 and 10 lines give
        // 51.96 × 10 + 500 = 1019.6, and the ceiling rect sits one radius above that.
        G.startPosY = Mathf.Sqrt(3) * G.radius * Levels.totalLine +500;
        rect.height = 100;
        rect.transform.localPosition = new Vector3(0,G.startPosY + G.radius,0);
        endLine.transform.localPosition = rect.transform.localPosition + new Vector3(0, 5, 0);

        // Zero height, with the top edge on the ceiling's y. Every grid position below is computed
        // from this rectangle.
        boundRect = new LBRect(-rect.width/2f,rect.transform.localPosition.y,rect.width, 0);

        for (int i = 0; i < G.rows; i++) {
            for (int j = 0; j < G.cols; j++) {
                // A value of 0 leaves the cell empty. Any other value is converted by
                // Bubble.CharToType.
                int shape = Levels.bubbls[i, j];
                if (shape != 0) {
					Bubble bubble = NGUITools.AddChild(bubblePanel, bubblePrefab).GetComponent<Bubble>();
                    bubble.setImg((int)Bubble.CharToType(shape));

                    bubble.transform.localPosition = Misc.IndexToPosition(boundRect, new Index(i, j),0);
                    _grid.Set(i, j, bubble);
                    // 디버깅 하기 위해 npc의 이름을 바꿔줌
                    bubble.name = "bubble_" + i +"_"+j;
                    // The row-major scan leaves lastBubble at the last bubble of the highest
                    // occupied row. The "bubble_row_col" name set above is what later code splits
                    // on '_'.
                    lastBubble = bubble;
                }
            }
        }

        // Shooter and next colours are drawn only from types still on the grid, so a shot can
        // always match something that exists.
        List<Bubble.Type> types = _grid.GetAllUniqueTypes();
        shooter.GetRandomColorFromList(types);
        shooter.transform.localPosition = GetShooterStartPosition();

        next.GetRandomColorFromList(types);
        next.transform.localPosition = GetNextStartPosition();
    }

    // 슈터 처음 위치
    private Vector3 GetShooterStartPosition() {
        return new Vector3(0, -400, 0);
    }
    // 다음 슈터 처음위치
    private Vector3 GetNextStartPosition() {
        return new Vector3(255, -397, 0);
    }

    /// <summary>
    /// Runs when a shot is fully resolved. It settles the ceiling, advances bomb/slime/thorn
    /// timers, drops the ceiling in NONE missions, refills the shooter, then checks for a win or
    /// loss.
    /// </summary>
    void resetShooter() {
        if (bubblArrangeCheck())
        {
        }
        // parkBubble moved the shooter to the "UI" layer on impact. It is restored here for the
        // next shot.
        shooter.transform.parent.gameObject.layer = LayerMask.NameToLayer("Shooter");

        // Runs after every shot, so bomb counters and slime timers advance once per shot.
        checkBubbleBombCount();

        shootCount++;
        // In NONE-mission levels the ceiling drops one row every mCount shots. Rect, end line,
        // bounds, grid and live effects all move together by the same distance.
        if (MissionData.m_type == MissionData.MissionType.NONE && MissionData.mCount == shootCount)
        {
            // Starts the next drop cycle. With mCount 5, for example, the ceiling drops on shots
            // 5, 10, 15 and so on.
            shootCount = 0;
            float y;
            // y becomes the distance the ceiling moved. For example, with radius 30 and the rect
            // at 600, it moves to 548.04 and y = 51.96, which effectMove uses to shift live
            // effects.
            y = Mathf.Abs(rect.transform.localPosition.y);
            rect.transform.localPosition -= new Vector3(0, Mathf.Sqrt(3) * G.radius, 0);
            y -= Mathf.Abs(rect.transform.localPosition.y);
            endLineMove(rect.transform.localPosition+new Vector3(0, 5, 0), endLine);
            boundRect = new LBRect(-rect.width / 2f, rect.transform.localPosition.y, rect.width, 0);
            _grid.Recalculate(boundRect);
            effectMove(y);
        }
        
        List<Bubble.Type> types = _grid.GetAllUniqueTypes();
        // The queued next type is kept only if a bubble of that type is still on the grid, or if
        // next is a cat bomb. Otherwise the shooter gets a fresh colour from the remaining types.
        if (_grid.checkMatch(next.type) || next.isCatBoom)
        {
            shooter.setImg((int)next.type);
        }
        else
        {
            shooter.GetRandomColorFromList(types);
        }
		next.GetRandomColorFromList(types);
		shooter.transform.localPosition = GetShooterStartPosition();
		shooter.transform.localScale = new Vector3(1, 1, 1);
		shooter.GetComponent<UISprite>().alpha = 1;
		// Runs after the shooter and next are reset, so a win or loss shows with both bubbles in
		// place.
		WinOrLose();
        cannon.check();

    }
    // 현재 모든 버블들의 현재 위치를 확인해 뮤언가를 더해주는 함수
    public void checkBubbleBombCount(){

        // Scans from the last row up. Only bubbles below y 600 are ticked, which leaves rows
        // higher up the panel untouched.
        for (int i = G.rows - 1; i >= 0; i--) {
            for (int j = 0; j < G.cols; j++) {
                Bubble bubble = _grid.Get (i, j);
                if (bubble != null) {
                    if(bubble.transform.localPosition.y < 600){
                        if(bubble.isBomb){
                            bubble.setBombCount();
                        }
                        if(bubble.isSlime){
                            bubble.setFillTime();
                        }
                        if (bubble.isThorn){
                            // A thorn looks at the two rows above it (i-2 and i-1). It stays while
                            // any bubble is in them, unless it has dropped below y -250. In rows 0
                            // to 2, a thorn above y -250 is kept. Otherwise it is taken off the
                            // grid and plays removeThorn. Example: a thorn in row 6 with rows 4
                            // and 5 empty is removed.
                            bool downBub = false;
                            // 삭제될 줄
                            int deleteBigLine = i - 2;
                            //삭제될 줄이 있으면
                            if( deleteBigLine <= 0){
                                // 삭제될줄이 0보다 작으면
                                if(bubble.transform.localPosition.y > -250){
                                    continue;
                                }
                            }
                            // 해당 라인에 있는사슬들과 그 줄 밑에 버블들을 확인
                            for(var k = deleteBigLine; k < i; k++ ){
                                // The break leaves only this column loop. The row loop still runs,
                                // but downBub cannot go back to false.
                                for(var l = 0; l < G.cols; l++){
                                    Bubble deleteBub = _grid.Get (k, l);
                                    // 버블이 존재하면 
                                    if(deleteBub != null){
                                        downBub = true;
                                        break;
                                    }
                                }
                            }
                            // Bubbles above the thorn protect it only while it sits at or above y
                            // -250.
                            if(downBub){
                                if(!(bubble.transform.localPosition.y < -250)){
                                    continue;
                                }
                            }
                            // Removed from the grid before removeThorn runs, so later scans in
                            // this pass skip the cell.
                            _grid.Remove (new Index(i,j));
                            bubble.removeThorn();
                        }
                    }
                }
            }
        }
    }   

    // 웅책이나 어딘가를 지웠을때 최하단 버블의 영역과 붙음
    private bool bubblArrangeCheck(){
	    // Pulls the ceiling down so it sits 100 units above lastBubble's row, keeping the stack
	    // attached after bubbles are cleared. The method returns false on every path.
	    if (lastBubble != null) 
	    {
            string[] parse = lastBubble.name.Split ("_" [0]);
		    int margin = 100;
            if (first == false){
                margin = 100;
            }
		    // Example with radius 30 and lastBubble in row 8: 51.96 × 8 + 100 = 515.7. A ceiling
		    // at 600 moves down to 515.7.
		    float endRect = (Mathf.Sqrt (3) * G.radius) * int.Parse (parse [1]) + margin;
            if (endRect < 0){
                return false;
            }
		    // The ceiling only moves down here. If it is already at or below endRect, nothing
		    // moves.
		    if (rect.transform.localPosition.y > endRect)
		    {
			    float y;
			    y = Mathf.Abs (rect.transform.localPosition.y);
			    rect.transform.localPosition = new Vector3 (0, endRect, 0);
			    y -= Mathf.Abs (rect.transform.localPosition.y);
                // The first move places the end line directly. Later moves tween it, and
                // endLineMove holds isCollCheck until the tween calls endMove.
                if (first){
                    endLine.transform.localPosition = rect.transform.localPosition + new Vector3(0, 5, 0);
                    first = false;
                }else {
                    endLineMove(rect.transform.localPosition + new Vector3(0, 5, 0), endLine);
                }
                boundRect = new LBRect(-rect.width / 2f, rect.transform.localPosition.y, rect.width, 0);
                _grid.Recalculate(boundRect);
                effectMove (y);
            } else {
                // With no ceiling move there is no tween to clear isCollCheck, so it is cleared
                // here and input opens again.
                isCollCheck = false;
            }
        }
        // Until gemeStart sets isGameStart, each call asks the mode panel to show its start
        // screen.
        if (!isGameStart) {
            showModePanle.SendMessage("onStart");
        }
        return false;
    }

    public void gemeStart() {
        // Moves next to the "UI2" layer, and enables the timer and the count display for the
        // mission types that use them.
        next.transform.parent.gameObject.layer = LayerMask.NameToLayer("UI2");
		isGameStart = true;
        
        if (MissionData.m_type == MissionData.MissionType.TIMER) {
            gameUI.startTimer();
        }

        if (MissionData.m_type == MissionData.MissionType.SHOOT || MissionData.m_type == MissionData.MissionType.TIMER) {
            gameUI.modeCountTextActive();
        }    

		if (hero != null) {
			hero.SendMessage("pop", 100);
		}
    }

	// Update is called once per frame
	void Update () {
        // Keys A and S add 100 to 499 points or 1 to 2 skulls. They are checked before the start
        // test, so they work at any time.
        if (Input.GetKeyDown(KeyCode.A)){
            gameUI.addScore(Random.Range(100, 500));
        }
        if(Input.GetKeyDown(KeyCode.S)){
            gameUI.addSkull(Random.Range(1,3));
        }

        // 켐버스가 인식하고여야함
        if (!isGameStart)
        {
            return;
        }
        // Escape closes the first open overlay in this order: pause, complete, not-enough-gold,
        // shop, item use, item purchase. With none open, it pauses. It has no effect once the game
        // has ended.
        if (Input.GetKeyDown (KeyCode.Escape)) {
			if (gameEnd ==false) {
				if (gameUI.isPause) {
					gameUI.resume ();
				} else if (gameUI.isComplete) {
					gameUI.closeComplete ();
				} else if (gameUI.isNotEnoughGold) {
					gameUI.closeNotEnough ();
				} else if (gameUI.isGoldShop) {
					gameUI.closeShop ();
				} else if (gameUI.isUseItem) {
					gameUI.useItemCancel ();
				} else if (gameUI.isBuyItem) {
					gameUI.buyItemCancel ();
				}else {
					gameUI.pause ();
				}
			}
		}
        // isEnd Game
        if (gameEnd) {
            return;
        }
        // 일시정지면 보내지 않음
        if (gameUI.isPause) {
            return;
        }
        // 골드샵
        if (gameUI.isGoldShop) {
            return;
        }
        // 바이아이템
        if (gameUI.isBuyItem) {
            return;
        }
        // 비등에서 골드부족
        if (gameUI.isNotEnoughGold) {
            return;
        }
        // 실패혹은 성공시 벌레 구하는 mouse을 구할때까지 실행시킨다.
        if (saveBug)
        {
            // Once the bug target is met, input stays off while the win plays out.
            return;
        }
        // 터치 슈팅한이후 또는 터치시
        if (!isFire && !isCollCheck) {
            // On release, the aim is updated one last time before the fire test, so the release
            // point decides the angle.
            if (Input.GetMouseButtonUp(0))
            {
				Finger finger;
				finger = new Finger ();
				finger.x = Input.mousePosition.x;
				finger.y = Input.mousePosition.y;
				HandleTouchMoved (finger);
                HandleTouchEnded(finger);
            }

            // While held, the aim follows the pointer, the idle animations are cancelled, and the
            // 5-second idle timer restarts.
            if (Input.GetMouseButton(0)) {
				Finger finger;
				finger = new Finger ();
				finger.x = Input.mousePosition.x;
				finger.y = Input.mousePosition.y;
				HandleTouchMoved (finger);
				if (heroAnim.GetBool("idle02")||heroAnim.GetBool("idle03")){
					hero.SendMessage("idle2",2);
					cat.SendMessage("idle");
					next.GetComponent<Animation>().Stop();
					isCatIdle2 = false;
				}
				time = 0;            
            }
            // After 5 seconds without a hold, and with no full gauge, the hero and cat switch to
            // their second idle and next plays its idle animation.
            if(!heroAnim.GetBool("idle02")&&!heroAnim.GetBool("idle03")){
                if (!heroAnim.GetBool("fullgauge")) {
                    time += Time.deltaTime;
                    if (time >= 5) {
                        time = 0;
                        hero.SendMessage("idle2",1);
                        cat.SendMessage("idle2"); 
                        next.GetComponent<Animation>().Play("BubbleIdleAnim");
						isCatIdle2 = true;
                    }
					// 펫이 2가 되면 위치가 더듬이 위치에서 머릿 쪽으로 이동한다.(조금씩 다름)
					if (!isCatIdle2) {
						// Pins next at 92% of pettyHand's world coordinates every frame until the
						// second idle starts.
						next.transform.position = new Vector3 (pettyHand.transform.position.x*0.92f, pettyHand.transform.position.y*0.92f, 0);
					}
                
                }
            }
        }
    }
    // 현재 방울을 변경처줌
    void changeNext() {
        // Swaps the shooter and next types. It is refused while an item has replaced the shooter
        // or a shot is still moving or resolving.
        if (shooter_ori_num != 0) {
            return;
        }
        if (isFire || isCollCheck) {
            return;
        }
        Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_change"),1);
        int shooterType = (int)shooter.type;
        shooter.setImg((int)next.type);
        next.setImg(shooterType);
    }
    void FixedUpdate() {
        // The shot moves on the fixed timestep, so its speed does not depend on frame rate. The
        // gates below match those in Update.
        if (!isGameStart)
        {
            return;
        }
        // 게임 승패시 버블 슈팅안되게 하기
        if (gameEnd) {
            return;
        }
        // 골드샵
        if (gameUI.isGoldShop) {
            return;
        }
        // 바이아이템
        if (gameUI.isBuyItem) {
            return;
        }
        // 비등에서 골드부족
        if (gameUI.isNotEnoughGold) {
            return;
        }
        // 일시정지면 보내지 않음
        if (gameUI.isPause) {
            return;
        }
        // 슈팅버블이나 머징중이면 레이어 및 x,y 값 지정해주기.
        if (!isFire && !isCollCheck) {
        }else if (!isCollCheck) {
            // Only a shot with isFire set and isCollCheck clear advances. Setting isCollCheck also
            // freezes the shot.
            shooterPosition();
        }
    }


	public void HandleTouchMoved(Finger f) {
		// Maps screen pixels to a centred virtual space 768·AppSize wide and 1280 tall. On a
		// 1080×1920 screen with AppSize 1, a touch at (540, 1500) becomes (0, 360).
		float _x = (f.x - Screen.width/2) * (768*Vars.AppSize/Screen.width);
		float _y = (f.y - Screen.height/2) * (1280f/Screen.height);

        // Touches above y 520 in virtual space are ignored for aiming.
        if (_y > 520) {
            return;
        }
        Vector3 shooterPosition = GetShooterStartPosition();

        // With the shooter at y -400, aiming starts at y -300. Lower touches hide the guide line
        // and change the shooter's face.
        if (_y >= shooterPosition.y + 100) {
            cannon.SetActiveLine(true);
            // Aiming works only at least 100 above the
            // shooter, and the cannon sprite is capped at ±70.5° from vertical.
            _shootingAngle = Mathf.Rad2Deg * Mathf.Atan2(_y - shooterPosition.y, _x - shooterPosition.x);
            // Atan2 is measured from the +x axis, so straight up is 90°. A touch at (200, -200)
            // gives atan2(200, 200) = 45°, which is then clamped to [G.shootingMinAngle, 180 -
            // G.shootingMinAngle].
            _shootingAngle = Mathf.Clamp(_shootingAngle, 0 + G.shootingMinAngle, 180 - G.shootingMinAngle);
            // Converts to an offset from vertical for the cannon. For example, 45° becomes -45°
            // and 120° becomes 30°.
            float _angle = _shootingAngle-90;
            if (_angle > 70.5f){
                _angle = 70.5f;
            }
            if (_angle < -70.5f){
                _angle = -70.5f;
            }
            cannon.setAngle(_angle);
            gameUI.setShooterEyes(f);
            gameUI.shooterFace(0);

        } else {
            cannon.SetActiveLine(false);
            gameUI.shooterFace(1);
        }
    }

    public void HandleTouchEnded(Finger f) {
		float _y = (f.y - Screen.height/2) * (1280f/Screen.height);
        // Releasing above y 520 cancels the aim without firing.
        if (_y > 520) {
            cannon.SetActiveLine(false);
            gameUI.shooterFace(1);
            return;
        }
        Vector3 shooterPosition = GetShooterStartPosition();

        // Fires only if the release was at least 100 above the shooter and no continue offer is
        // pending (continueType 0).
        if (_y >= shooterPosition.y + 100 && continueType == 0) {
            Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_shoot"), 0.3f);
            startFire();
            gameUI.shooterFace(1);
        }
        cannon.SetActiveLine(false);
    }
    // 슈팅시작
    void startFire() {
        // A second call while a shot is in flight has no effect.
        if (isFire){
			return;
		}
        collisionBubble = null; // 충돌한 버블
        boundCount = 0;
        // Lifts the shot to y -381.5 before it starts moving.
        shooter.transform.localPosition = new Vector2(shooter.transform.localPosition.x, -381.5f);
        // Cleared at launch, so the item type is fired and later calls to shooterReset have no
        // original type to restore.
        shooter_ori_num = 0;

        // 궁극기 아이템 발동
        if(gameUI.isUseItem){
            gameUI.useItemConfirm();
        }

        if(MissionData.m_type  == MissionData.MissionType.SHOOT){
            gameUI.setLimit();
        }

        // This range test depends on BOMB_1 to BOMB_5 being consecutive in Bubble.Type.
        if(shooter.type >= Bubble.Type.BOMB_1 && shooter.type <= Bubble.Type.BOMB_5){
            gameUI.useBomb();
        }

        isFire = true;
        isPark = false;
        // The speed is split into per-step x and y
        // components along the aim.
        _dx = Mathf.Cos(_shootingAngle * Mathf.Deg2Rad) * G.bubbleSpeed;
        // Example with a speed of 20 and an angle of 60°: _dx = 10 and _dy = 17.32 per fixed step.
        _dy = Mathf.Sin(_shootingAngle * Mathf.Deg2Rad) * G.bubbleSpeed;
        if (cat != null) {
			cat.SendMessage ("drowBubble");
		}
        next.GetComponent<Animation>().Play("nextBubbleMove");
        if (hero != null) {
			hero.SendMessage ("seeTheBubble");
		}
        gameUI.shooterFace(1);
    }
    // 발사된 방울의 위치
    void shooterPosition() {
        // One step of the shot. With no contact, the parking rules below are checked and the shot
        // moves. On contact, it parks at once.
        if (!checkColl(shooter.transform.localPosition, collisionEpsilon))
        {
            // THUNDER, FIRE and cat-bomb shots are not stopped by the ceiling clamp. They park
            // only after passing y 530 plus one bubbleSize.
            if (shooter.type == Bubble.Type.THUNDER) {
				if(shooter.transform.localPosition.y > 530 + bubbleSize){
					isFire = false;
					StartCoroutine( parkBubble () );
				}
			}else if (shooter.type == Bubble.Type.FIRE) {
				if(shooter.transform.localPosition.y > 530+ bubbleSize){
					isFire = false;
					StartCoroutine( parkBubble () );
				}
			}
            if (shooter.isCatBoom){
                if(shooter.transform.localPosition.y > 530 + bubbleSize){
					isFire = false;
					StartCoroutine( parkBubble () );
				}
            }
			// FIRE also parks after its second wall bounce, and the counter is reset for the next
			// shot.
			if (shooter.type.Equals (Bubble.Type.FIRE) && boundCount >= 2) {
				isFire = false;
				StartCoroutine (parkBubble ());
				boundCount = 0;
			}
            // An ordinary shot parks on the step after getShooterPosition clamped it to the
            // ceiling line.
            if (isPark)
            {
                isPark = false;
                isFire = false;
                StartCoroutine(parkBubble());

            }
            shooter.transform.localPosition = getShooterPosition();
        }else {
            isFire = false;
            StartCoroutine(parkBubble());
        }
    }

    // 다른 방울에 충돌됬는지 안됬는지 코드, shooter position 이 충돌하는지 하지 않는지를 체크한다.
    public bool checkColl(Vector3 shooterPosition, float epsilon) {

        // Scans from the last row up and acts on the first bubble within contact range. A true
        // result parks the shot. A false result lets it keep flying, after a FIRE shot or cat bomb
        // has destroyed the bubble it touched.
        for (int i = G.rows - 1; i >= 0; i--) {
            for (int j = 0; j < G.cols; j++) {
                Bubble bubble = _grid.Get(i, j);
                if (bubble != null) {
                    Vector3 pos = bubble.transform.localPosition;
                    //충돌하게 됬을때
                    if (IsCloseEnough(shooterPosition, pos, epsilon)) {
                        collisionBubble = bubble; // 부딪힌 그 버블

                        // A thorn stops any shot and sets the shot's score to 0.
                        if (bubble.isThorn) {
							shooter.setScore (0);
							return true;
                        } else if(shooter.type == Bubble.Type.FIRE) {                                                       
                                if (bubble.type == Bubble.Type.BUBBLE_THUNDER) {
                                    return true;
                                }
                                removeBubbleAtFire(bubble);
							return false;
                        }
                        //벽이 부수기
                        else if (shooter.isCatBoom && shooter.CatBoomCout > 0) {
                            // A cat bomb acts like FIRE while CatBoomCout is above 0, using up one
                            // charge per bubble destroyed. Once the charges are gone, it falls
                            // through to the plain stop below.
                            if (bubble.type == Bubble.Type.BUBBLE_THUNDER) {
                                return true;
                            }else {
                                shooter.CatBoomCout--;
                                removeBubbleAtFire(bubble);
                            }

                            return false;
                        }else {
                            
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    bool IsCloseEnough(Vector3 pos1, Vector3 pos2, float collisionEpsilon) {
        // Straight-line distance between the two centres.
        float x = pos1.x - pos2.x;
        float y = pos1.y - pos2.y;
        float distance = Mathf.Sqrt(x * x + y * y);

        // Example with radius 30 and epsilon 0.85: contact means a distance of at most 51. A gap
        // of 50 counts as a hit.
        float bubbleDistance = 2 * G.radius * collisionEpsilon;
        if (distance > bubbleDistance){
            return false;
        }else{
            return true;
        }
    }
    //발사된 방울의 포지션을 구하는 함수
    Vector3 getShooterPosition() {
        // Returns the shot's next position. At a wall, _dx is negated but the x returned for this
        // step is unchanged, so the reflection takes effect from the next step.
        float x = shooter.transform.localPosition.x + _dx;
        float y = shooter.transform.localPosition.y + _dy;

        if(shooter.type != Bubble.Type.FIRE && shooter.isCatBoom){
        }

        // G.maxX is the right wall limit and G.minX the left. Crossing either
        // flips the horizontal speed. Fire counts each bounce, and after two bounces
        // shooterPosition parks it.
        if (x > G.maxX) {
            // Each wall crossing flips _dx, plays the rebound sound when Vars.snd is 1, and counts
            // toward FIRE's two-bounce limit.
            _dx *= -1;
            if(Vars.snd == 1){
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_rebound"),0.3f);
            }
            if (shooter.type == Bubble.Type.FIRE) {
                boundCount++;
            }
        }
        if (x < G.minX) {
            _dx *= -1;
            if(Vars.snd == 1){
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_rebound"),0.3f);
            }
            if (shooter.type == Bubble.Type.FIRE) {
                boundCount++;
            }
        }
        // Clamps the shot one radius below the ceiling and flags it to park.
        if (y > rect.transform.localPosition.y - G.radius) { // rect.transform.localPosition.y - G.radius -> y값을 기준으로 설정해야함
            y = rect.transform.localPosition.y - G.radius;
            isPark = true;
        }

        return new Vector3(x, y);
    }

    // 위치비교해서  충돌체크후 충돌시 버블 저장,슛버블삭제하고 다른 줄의 버블 기준위치 바꿔줌
    IEnumerator parkBubble() {
        // From here, the "UI" layer and isCollCheck keep new shots out until resetShooter or
        // endMove clears them.
        Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_collision"),1);
        shooter.transform.parent.gameObject.layer = LayerMask.NameToLayer("UI");
        isCollCheck = true;
        // Grid cell under the shot's current position. Each branch below may recompute it.
        Index idx = Misc.PositionToIndex(boundRect, shooter.transform.localPosition);
		// A non-thunder shot that hit a thorn creates a temporary grid bubble at that cell, scores
		// it at zero, destroys it, waits 0.4 s, and then runs an unlink pass. It never runs the
		// chain check.
		if (collisionBubble != null && collisionBubble.isThorn && shooter.type != Bubble.Type.THUNDER) {
			Bubble thorn = NGUITools.AddChild(bubblePanel, bubblePrefab).GetComponent<Bubble>();
			thorn.transform.localPosition = Misc.IndexToPosition(boundRect, idx, 0);
			_grid.Set(idx.row, idx.col, thorn);
			thorn.name = "bubble_" + idx.row +"_"+idx.col;

			shooter.transform.localPosition = thorn.transform.localPosition;
			shooter.GetComponent<UISprite>().alpha = 0;
			Index removeThron = Misc.PositionToIndex (boundRect, thorn.transform.localPosition);
			_grid.Remove (removeThron);
			thorn.setScore(0);
			getScore(thorn.gameObject);
			Destroy(thorn.gameObject);
			// 사슬지우고 딜레이 준다.( 0.4초 딜레이 )
			yield return new WaitForSeconds(0.4f);
			OnUnlink (removeThron);
		} else {
            //캣봄일경우
            if(shooter.isCatBoom){
                // A cat bomb only snaps and blings here when it hit BUBBLE_THUNDER. Other cat-bomb
                // impacts are handled by the fire branch further down.
                if(collisionBubble != null && collisionBubble.type == Bubble.Type.BUBBLE_THUNDER){
                    shooter.transform.localPosition = Misc.IndexToPosition(boundRect, idx, 0);
                    bling(idx);//blingAnim
                }
            }else {
                // 빈 공간 부모를 변경
                if(collisionBubble != null && collisionBubble.type == Bubble.Type.Null) {
				    // A Null-type bubble marks an empty slot. Unless the shot is RAIN, that bubble
				    // takes the shot's type in place, idx moves to its cell, and the shot is
				    // hidden.
				    shooter.transform.localPosition = Misc.IndexToPosition (boundRect, idx, 0);
				    if (shooter.type != Bubble.Type.RAIN) {
					    idx = Misc.PositionToIndex (boundRect, collisionBubble.transform.localPosition);

					    collisionBubble.setImg ((int)shooter.type);
					    collisionBubble.GetComponent<Animation> ().Play ("blingAnim");
					    shooter.transform.localPosition = collisionBubble.transform.localPosition;
					    shooter.GetComponent<UISprite> ().alpha = 0;
					    bling (idx);
					    yield return new WaitForSeconds (0.3f);
				    }
                }else if(collisionBubble != null && collisionBubble.type == Bubble.Type.BUBBLE_THUNDER){
                    // Hitting BUBBLE_THUNDER snaps the shot to its cell without creating a grid
                    // bubble. The thunder handling below works from the hit bubble's row.
                    shooter.transform.localPosition = Misc.IndexToPosition(boundRect, idx, 0);
                    bling(idx);
                }else if(collisionBubble != null && collisionBubble.type == Bubble.Type.BUBBLE_RANDOM){
                    // Hitting BUBBLE_RANDOM hides the shot. The random bubble is re-rolled further
                    // down.
                    shooter.transform.localPosition = Misc.IndexToPosition(boundRect, idx, 0);
                    shooter.GetComponent<UISprite>().alpha = 0;
                    bling(idx);
                }else if((int)shooter.type < 9) {
                    
                    // 해당 버블이 위치가 가능한 버블이 아닌 경우(이미 있는 장소 인 경우)
                    if ( _grid.Get(new Index(idx.row, idx.col)) != null){
                        // If the cell is taken, the shot moves back half a step along its path and
                        // the cell is recomputed. For example, a step of (10, 17.3) moves it back
                        // by (5, 8.65).
                        float x = shooter.transform.localPosition.x - (_dx/2);
                        float y = shooter.transform.localPosition.y - (_dy/2);
                        shooter.transform.localPosition = new Vector3(x,y,0);
                        idx = Misc.PositionToIndex(boundRect, shooter.transform.localPosition);
                        
                        
                    }
                   
                    // 해당 idx 위치에 빈방울이 있으면 처리함
                    Bubble bubble;
                    // A new grid bubble is created at the cell, and the shot sprite is hidden
                    // until resetShooter returns it to the start.
                    bubble = NGUITools.AddChild(bubblePanel, bubblePrefab).GetComponent<Bubble>();
                    bubble.setImg((int)shooter.type);
                    bubble.transform.localPosition = Misc.IndexToPosition(boundRect, idx, 0);
                    _grid.Set(idx.row, idx.col, bubble);
                    bubble.name = "bubble_" + idx.row +"_"+idx.col;
                    // 슈팅버블 비워주기
                    shooter.transform.localPosition -= bubble.transform.localPosition;
                    // Hidden rather than destroyed: the same shooter object is reused for every
                    // shot.
                    shooter.GetComponent<UISprite>().alpha = 0;
                    
                    // lastBubble moves to the new bubble if it landed in a higher row, or in the
                    // same row at a higher column.
                    string[] parse = lastBubble.name.Split("_"[0]);

                    if (idx.row > int.Parse(parse[1])) {
                        lastBubble = bubble;
                    } else if ((idx.row == int.Parse(parse[1])) && (idx.col >int.Parse(parse[2]))) {
                        lastBubble = bubble;
                    }
                    // NPC 충돌 효과 뿌림
                    if (collisionBubble != null) {
                        // The hit effect is offset by 30% of the distance between the two bubbles.
                        // For example, a 60-unit gap gives 18 on each axis.
                        float offsetX = Vector2.Distance(collisionBubble.transform.localPosition, bubble.transform.localPosition);
                        offsetX = offsetX * 0.3f;
                        float offsetY = offsetX;
                        // When the new bubble is at or right of the one it hit, the x offset turns
                        // negative.
                        if (bubble.transform.localPosition.x - collisionBubble.transform.localPosition.x >=0){
                            offsetX = offsetX * -1;
                        }
                        // At or below y -300, the y offset turns negative.
                        if (bubble.transform.localPosition.y <= -300){
                            offsetY = offsetY*-1;
                        }
                        
                        for (int e = 0; e < hitEffect.Length; e++) {
                            hitEffect[e].transform.localPosition = new Vector2(bubble.transform.localPosition.x  +offsetX , bubble.transform.localPosition.y + offsetY);
						    // Each hit effect faces along the line from the struck bubble, and its
						    // scale tween restarts before it is shown.
						    hitEffect[e].transform.rotation = Quaternion.LookRotation(hitEffect[e].transform.position - collisionBubble.transform.position);
						    hitEffect[e].GetComponent<TweenScale> ().ResetToBeginning ();
						    hitEffect[e].GetComponent<TweenScale> ().enabled = true;
						    hitEffect[e].SetActive (true);
					    }
				    
                    }
                    bling(idx);
                }
                // 네온방울같은것의 경우는 연산을 많이 해주지 않는다.
                else {
                    // Remaining shot types only snap to the cell, and FIRE and cat bombs skip
                    // bling.
                    shooter.transform.localPosition = Misc.IndexToPosition(boundRect, idx, 0);
                    if ((shooter.type == Bubble.Type.FIRE) || shooter.isCatBoom) {

                    }
                    else {
                        bling(idx);
                    }
                }
                // Short pause so the snap and bling play before the removal logic starts.
                yield return new WaitForSeconds(0.2f);
            }

            // Rainbow takes every on-screen bubble with the struck bubble's type, waits 0.9 s for
            // their blink, and then removes them as a chain.
            if (shooter.type == Bubble.Type.RAIN) {
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_rainbow"));
                // 무지개 알고리즘
                List<Index> chains = OnRainBow(idx);
                yield return new WaitForSeconds(0.9f);
                shooter.transform.localPosition = getShooterPosition();
                shooter.GetComponent<UISprite>().alpha = 0;
                StartCoroutine(RemoveBubbles(chains, RemoveType.ChainRemoval, idx));
            }
            else if (shooter.type == Bubble.Type.THUNDER) {
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_thunder"));
                // Thunder clears every non-thorn bubble in the shot's row and waits 1 s for the
                // effect before removing them.
                List<Index> chains = OnThunder(idx);
                GameObject effect = NGUITools.AddChild(effectPanle, thunderEffect);
                effect.transform.localPosition = new Vector3(0,shooter.transform.localPosition.y,0);

                yield return new WaitForSeconds(1);
                shooter.transform.localPosition = getShooterPosition();
                shooter.GetComponent<UISprite>().alpha = 0;
                StartCoroutine(RemoveBubbles(chains, RemoveType.ChainRemoval, idx));
            }
            else {
                // FIRE or a cat bomb that stopped on a bubble other than BUBBLE_THUNDER has
                // already burned its path in checkColl. Only the explosion and an unlink pass
                // remain, and yield break skips the branches below.
                if (shooter.type == Bubble.Type.FIRE || shooter.isCatBoom) {
                    if (collisionBubble != null && collisionBubble.type != Bubble.Type.BUBBLE_THUNDER) {
                        Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_fire"));
                        shooter.GetComponent<UISprite>().alpha = 0;
                        GameObject effect = NGUITools.AddChild(effectPanle, fireBallEffect);
                        effect.SendMessage("setScoreTxt", 0, SendMessageOptions.DontRequireReceiver);
                        effect.transform.localPosition = new Vector3(shooter.transform.localPosition.x, shooter.transform.localPosition.y, 0);

                        // removeCount is reset after this fire impact.
                        onPororoAnim(removeCount);
                        FindObjectOfType<CameraShake>().enabled = true;
                        removeCount = 0;
                        yield return new WaitForSeconds(0.5f);
                        OnUnlink(idx);
                        yield break;
                    }
                }


                // A shot stopped by BUBBLE_THUNDER triggers thunder on that bubble's row, not the
                // shot's row.
                if(collisionBubble != null && collisionBubble.type == Bubble.Type.BUBBLE_THUNDER){
                    idx = Misc.PositionToIndex(boundRect,collisionBubble.transform.localPosition);
                    List<Index> chains = OnThunder(idx);
                    GameObject effect = NGUITools.AddChild(effectPanle, thunderEffect);
                    effect.transform.localPosition = new Vector3(0,collisionBubble.transform.localPosition.y,0);

                    shooter.GetComponent<UISprite>().alpha = 0;
                    Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_thunder"));
                    yield return new WaitForSeconds(1);
                    shooter.transform.localPosition = getShooterPosition();
                    StartCoroutine(RemoveBubbles(chains, RemoveType.ChainRemoval, idx));
                }else if(collisionBubble != null && collisionBubble.type == Bubble.Type.BUBBLE_RANDOM){
                    // The shot is re-rolled to a grid colour first, so the random bubble takes
                    // that new colour in the else branch, and GetChain then matches on it.
                    idx = Misc.PositionToIndex(boundRect,collisionBubble.transform.localPosition);
                    shooter.GetComponent<UISprite>().alpha = 0;
                    shooter.transform.localPosition = getShooterPosition();
                    List<Bubble.Type> types = _grid.GetAllUniqueTypes();
                    shooter.GetRandomColorFromList(types);
                    // randItem runs from 0 to 99, so values 90 and up give a 10% chance of an
                    // item.
                    int randItem = Random.Range(0,100);
                    if(randItem >= 90){
                        hero.SendMessage("idle");
                        // Item types 20 to 23. The chain from idx is then cleared with
                        // RandomRemoval after a one-second tail effect.
                        int itemNo = Random.Range(20,24);
                        collisionBubble.setRandom(itemNo);
                        List<Index> chains = GetChain(idx);
                        collisionBubble.transform.gameObject.layer = LayerMask.NameToLayer("UI2");
                        collisionBubble.transform.parent = tailEffectPanle.transform;
                        NGUITools.AddChild(collisionBubble.gameObject,itemTailEffect);
                        hero.SendMessage("pop", 6);
                        yield return new WaitForSeconds(1);
                        StartCoroutine(RemoveBubbles(chains, RemoveType.RandomRemoval, idx));
                    }else {
                        // Without an item, the random bubble takes the shot's new colour and is
                        // matched with a normal chain check after one second.
                        collisionBubble.setRandom((int)shooter.type);
                        yield return new WaitForSeconds(1);
                        OnChain(idx);
                    }
                }else if((shooter.isCatBoom || shooter.type == Bubble.Type.FIRE)) {
                    // FIRE or a cat bomb that parked without a blocking bubble explodes where it
                    // stopped, and then runs an unlink pass.
                    Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_fire"));
                    shooter.GetComponent<UISprite>().alpha = 0;
                    GameObject effect = NGUITools.AddChild(effectPanle, fireBallEffect);
                    effect.SendMessage("setScoreTxt", 0, SendMessageOptions.DontRequireReceiver);
                    effect.transform.localPosition = new Vector3(shooter.transform.localPosition.x, shooter.transform.localPosition.y, 0);

                    shooter.transform.localPosition =  getShooterPosition();

                    onPororoAnim(removeCount);
                    FindObjectOfType<CameraShake>().enabled = true;
                    yield return new WaitForSeconds(0.5f);
                    OnUnlink(idx);

                }else {
                    // An ordinary shot is matched against its neighbours of the same colour.
                    OnChain(idx);
                }
            }
        }
    }

    // 방울을 부서뜨릴때 점수를 획득함
    void getScore(GameObject obj) {
        // Adds the bubble's score. Skull bubbles also add a skull, and TARGET bubbles release a
        // bug and count toward saveBug.
        gameUI.addScore(obj.GetComponent<Bubble>().score);

        if(obj.GetComponent<Bubble>().type == Bubble.Type.Skull)
        {
            gameUI.addSkull(1);
        }else if(obj.GetComponent<Bubble>().type == Bubble.Type.TARGET)
        {
            // A freed bug delays the win panel by one second so its effect can play.
            bugDelayTime = 1;
            GameObject bug = NGUITools.AddChild(effectPanle, bugPrefab);
            bug.transform.localPosition = obj.transform.localPosition;
            obj.GetComponent<Bubble>().setImg((int)Bubble.Type.Null);
            saveBugCount++;
            Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_saveharry"));
            // 구하고자 하는 여왕벌을 구했다면 성공처리
            if(saveBugCount == Levels.ladybugCount){
               // Reached when saveBugCount equals the stage's ladybug count. Update then stops
               // taking input.
               saveBug = true;
            }
        }

        GameObject effect = null;
        // A thorn hit by a non-thunder shot gets an effect chosen by the shot's type and a hero
        // reaction. Otherwise the effect follows the shot type (RAIN, FIRE) or the bubble's own
        // type.
        if(collisionBubble != null && collisionBubble.isThorn && shooter.type != Bubble.Type.THUNDER){
            
            // 사슬 이펙트 레인보우인경우
            if(shooter.type == Bubble.Type.RAIN){
                effect = NGUITools.AddChild(effectPanle, popEffect[8]);
            }else if(shooter.type == Bubble.Type.FIRE  
            || shooter.type == Bubble.Type.BOMB_1
            || shooter.type == Bubble.Type.BOMB_2
            || shooter.type == Bubble.Type.BOMB_3
            || shooter.type == Bubble.Type.BOMB_4
            || shooter.type == Bubble.Type.BOMB_5){
                effect = NGUITools.AddChild(effectPanle, fireBallEffect);
            }else {
                effect = NGUITools.AddChild(effectPanle, popEffect[popEffect.Length-1]);
				// The last popEffect prefab holds one child per colour. Child type-1 is shown, so
				// type 3 shows child 2.
				effect.transform.GetChild(((int)shooter.type)-1).gameObject.SetActive(true);
            }

            hero.SendMessage("pop", 10);
        }else if (shooter.type == Bubble.Type.RAIN){
            effect = NGUITools.AddChild(effectPanle, popEffect[8]);
        }else if (shooter.type == Bubble.Type.FIRE){
            effect = NGUITools.AddChild(effectPanle, fireBallEffect);
        }else if((int)obj.GetComponent<Bubble>().type-1 > 8){
            // 특이한 폭파 이펙트를 처리한다.
            effect = NGUITools.AddChild(effectPanle, popEffect[9]);
        }else {
            // Type N uses popEffect[N-1]. For example, type 3 uses popEffect[2]. Types above 9 use
            // popEffect[9], so the array needs at least ten prefabs.
            effect = NGUITools.AddChild(effectPanle, popEffect[((int)obj.GetComponent<Bubble>().type)-1]);
        }
        
        if(effect != null){
            // DontRequireReceiver lets effects without a setScoreTxt handler take the message
            // without an error.
            effect.SendMessage("setScoreTxt", obj.GetComponent<Bubble>().score, SendMessageOptions.DontRequireReceiver);
            effect.transform.localPosition = obj.transform.localPosition;
        }
        
        // Every scored bubble counts here, including those scored in winAnimation.
        removeCount++;

    }

    void getBug() {
		// Clears the bug delay and adds one bug. In BUG-target stages with the bugs saved, this
		// ends the stage as a win.
		bugDelayTime = 0;
        gameUI.addBug(1);
		if (MissionData.t_type == MissionData.TargetType.BUG && saveBug) {
			winCallback ();
			return;
		} 
    }

    void ClearVisitedList() {
        // Clears only the first G.rows rows of _visited.
        for (int i = 0; i < G.rows; i++) {
            for (int j = 0; j < G.cols; j++) {
                _visited[i, j] = false;
            }
        }
    }
    // 슈팅 버블을 쏘고 나서 연산
    void OnChain(Index index) {
        // Chains of 6 or more and chains of 3 to 5 are both removed, with different hero
        // reactions. Smaller chains count as a miss and go straight to resetShooter.
        List<Index> chains = GetChain(index);
        if (chains.Count >= 6) {
            if (hero != null) {
                hero.SendMessage("pop", 2);
            }
            missCount = 0;
            StartCoroutine(RemoveBubbles(chains, RemoveType.ChainRemoval, index));
        } else if (chains.Count >= 3) {
            if (hero != null) {
                hero.SendMessage("pop", 3);
            }
            missCount = 0;
            StartCoroutine(RemoveBubbles(chains, RemoveType.ChainRemoval, index));
        } else {
            // Misses one and two in a row play reaction 1. The third plays reaction 4 and restarts
            // the count.
            missCount++;
            if (missCount > 2) {
                if (hero != null) {
                    hero.SendMessage("pop", 4);
                }
                missCount = 0;
            } else {
                if (hero != null) {
                    hero.SendMessage("pop", 1);
                }
            }
            // On a miss, no removal coroutine runs, so the shot is finished here.
            resetShooter();
        }
    }

	// 무지개 사용됬을 경우 연산
    List<Index> OnRainBow(Index index) {
        // Collects on-screen bubbles that share collisionBubble's type. With no struck bubble, the
        // list is empty.
        List<Index> chains = new List<Index>();

        for (int i = G.rows - 1; i >= 0; i--)
        {
            for (int j = 0; j < G.cols; j++)
            {
                Bubble bubble = _grid.Get(i, j);
                if (bubble != null)
                {

                    if (bubble.transform.localPosition.y < 600)
                    {
                        // Only bubbles below y 600 can join, and each one that joins plays a
                        // blink.
                        if (collisionBubble != null && collisionBubble.type == bubble.type)
                        {
                            // Writes the same bubble back into its own cell.
                            _grid.Set(new Index(i, j), bubble);
                            chains.Add(new Index(i, j));
                            bubble.GetComponent<Animation>().Play("blingAnim");
                        }
                    }
                }
            }
        }
        onPororoAnim(chains.Count);

        return chains;
    }

    List<Index> OnThunder(Index index) {
        // Collects every non-thorn bubble in index.row. The loop visits all rows, but only that
        // row can match.
        List<Index> chains = new List<Index>();

        for (int i = G.rows - 1; i >= 0; i--) {
            for (int j = 0; j < G.cols; j++) {
                Bubble bubble = _grid.Get(i, j);
                if (bubble != null && bubble.isThorn == false && index.row == i) {
                    _grid.Set(new Index(i, j), bubble);
                    chains.Add(new Index(i, j));
                }
            }
        }
        onPororoAnim(chains.Count);

        return chains;
    }

	// 버블들이 같은 종류 붙어있는걸 체크해줌
    List<Index> GetChain(Index startIndex) {
        // Breadth-first flood from startIndex over neighbours of the shooter's current type. Each
        // reached cell is marked Linked and returned, with the start cell first.
        Bubble.Type type = shooter.type;
        List<Index> chains = new List<Index>();
        ClearVisitedList();

        List<Index> checkedChains = new List<Index>();
        checkedChains.Add(startIndex);
        // The start cell must hold a bubble, since setRemoveType is called on it without a null
        // check.
        _visited[startIndex.row, startIndex.col] = true;

        while (checkedChains.Count != 0) {
            Index bubIndex = checkedChains[0];
            checkedChains.RemoveAt(0);
            if (_grid == null)
            {
            }
            // A bubble reached by this walk is marked Linked.
            _grid.Get(bubIndex.row, bubIndex.col).setRemoveType(Bubble.RemoveType.Linked);
            chains.Add(bubIndex);
            Index[] neigs = Misc.GetNeighbours(bubIndex);
            foreach (Index idx in neigs) {
                if (InNewChain(idx, type)) {
                    checkedChains.Add(idx);
                    _visited[idx.row, idx.col] = true;
                }
            }
        }

        return chains;
    }
	// next Index 존재 유무 및 타입 비교
    bool IsIndexValid(Index index) {
        // True only for cells inside the G.rows × G.cols grid.
        return index.row >= 0 && index.row < G.rows && index.col >= 0 && index.col < G.cols;
    }

	// Got index , 해당 index 가지고 온 버블들의 타입 비교
    bool InNewChain(Index next, Bubble.Type type) {
        // A cell joins the chain only if it is in range, not yet visited, occupied, and the same
        // type. A Null search type matches nothing.
        if (IsIndexValid(next) && !_visited[next.row, next.col] && _grid.Get(next) != null) {

            Bubble bubble = _grid.Get(next);
            // With a Null type, the chain never grows past its start cell.
            if (type != Bubble.Type.Null) {
                if (bubble.type == type) {
                    return true;
                }
            }
        }

        return false;
    }
    // index 에 해당하는 연쇄블럭 삭제
    void OnUnlink(Index index) {
        // The index is not used to find bubbles. It is only passed on to RemoveBubbles.
        List<Index> chains = GetUnlinked();
        StartCoroutine(RemoveBubbles(chains, RemoveType.UnlinkRemoval, index));
    }
    // 아랫줄 기준으로  상관없이 삭제할 블럭 찾기
    List<Index> GetUnlinked() {
        // Marks every bubble reachable from row 0 through non-thorn bubbles. Every other non-thorn
        // bubble is returned for removal as Unlinked. Thorns are never returned and never pass on
        // a connection.
        List<Index> chains = new List<Index>();

        ClearVisitedList();
        for (int i = 0; i < G.cols; i++) {
            if (_grid.Get(0, i) != null && !_grid.Get(0, i).isThorn) {
                chains.Add(new Index(0, i));
                _visited[0, i] = true;
            }
        }
        // chains acts as the queue here and is empty when the walk ends. The result is built
        // separately in removes.
        while (chains.Count != 0) {
            Index bubIdx = chains[0];
            chains.RemoveAt(0);
            Index[] idxs = Misc.GetNeighbours(bubIdx);
            foreach (Index idx in idxs) {
                if (IsIndexValid(idx) && !_visited[idx.row, idx.col] && _grid.Get(idx) != null && !_grid.Get(idx).isThorn) {
                    chains.Add(idx);
                    _visited[idx.row, idx.col] = true;
                }
            }
        }
        List<Index> removes = new List<Index>();
        // lastBubble is rebuilt from the bubbles that stay, in row-major order, so it ends at the
        // last kept bubble of the highest row. It stays null if nothing remains.
        lastBubble = null;
        for (int i = 0; i < G.rows; i++) {
            for (int j = 0; j < G.cols; j++) {
                // An unvisited non-thorn bubble is floating. Visited bubbles and thorns are kept.
                if (_grid.Get(i, j) != null && !_visited[i, j]) {
                    if(_grid.Get(i, j).isThorn == false){
                        _grid.Get(i, j).setRemoveType(Bubble.RemoveType.Unlinked);
                        removes.Add(new Index(i, j));
                    }
                }else if(_grid.Get(i, j) != null){
                    lastBubble = _grid.Get(i,j);
                }
            }
        }
        return removes;
    }

    void bling(Index idx){
        // Tells up to six neighbours to blink, each with a direction code: 1 and 2 for the row
        // above, 3 for the right, 4 and 5 for the row below, and 6 for the left.
        Bubble bub =_grid.Get(idx.row,idx.col);
        // 밑줄 이면서 자기 자신아 아닌 경우
        if(idx.row > 0){
            // Odd rows use columns col and col+1 in the adjacent rows, and even rows use col-1 and
            // col. For example, cell (3,4) touches (2,4), (2,5), (4,4) and (4,5), while cell (2,4)
            // touches (1,3), (1,4), (3,3) and (3,4).
            if(idx.row % 2 == 1){
                bub = _grid.Get(idx.row-1,idx.col);
                if(bub != null){
                    bub.bling(1);
                    
                }
                // Columns above 10 are not checked to the right.
                if(idx.col < 10){
                    bub = _grid.Get(idx.row-1,idx.col+1);
                    if(bub != null){
                        bub.bling(2);
                    }
                }                
            }else {
                if (idx.col > 0) {
                    bub = _grid.Get(idx.row - 1, idx.col - 1);
                    if (bub != null) {
                        bub.bling(1);
                    }
                }
                bub = _grid.Get(idx.row-1,idx.col);
                if(bub != null){
                    bub.bling(2);
                }
            }
        }
        // 오른쪽 버블
        if(idx.col < 10){
            bub = _grid.Get(idx.row,idx.col+1);
            if(bub != null){
                bub.bling(3);
            }
        }
        //중간 아래줄 처리
        if(idx.row %2 == 1){
            // Neighbours in the row below, using the same odd/even offsets as above.
            bub = _grid.Get(idx.row+1,idx.col);
            if(bub != null){
                bub.bling(4);
            }
            bub = _grid.Get(idx.row+1,idx.col+1);
            if(bub != null){
                bub.bling(5);
            }
        }else {
            if (idx.col > 0) {
                bub = _grid.Get(idx.row + 1, idx.col - 1);
                if (bub != null) {
                    bub.bling(4);
                }
            }
            bub = _grid.Get(idx.row+1,idx.col);
            if(bub != null){
                bub.bling(5);
            }
        }

        // 왼쪽 부분
        if(idx.col > 0){
            bub = _grid.Get(idx.row,idx.col-1);
            if(bub != null){
                bub.bling(6);
            }
        }
    }

	// 루피아니미 넣기.!
    IEnumerator RemoveBubbles(List<Index> bubbles, RemoveType type, Index index, int count = 0) {
			// Walks the list one entry at a time with short waits, so the removals play in
			// sequence. Empty cells and bubbles already marked "fall" cost 0.05 s each.
			bugDelayTime = 0;
            int i = 0;
        
		while (i < bubbles.Count)
        {
				Bubble b = _grid.Get(bubbles[i]);
                // The cell may already be empty, for example after a fire shot or a thorn removal.
                if(b == null){
                    yield return new WaitForSeconds(0.05f);
                }else {
                    // removeBubbleAtFire and earlier passes rename bubbles to "ball_fall", so they
                    // are skipped here.
                    if(b.name.Contains("fall")){
                        yield return new WaitForSeconds(0.05f);
                    }else if (type == RemoveType.ChainRemoval)
					{
						// An ice bubble loses its ice but stays on the grid.
						if(b.isIce){
							Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_ice"));
							b.removeIce();
						}else{
							Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_chain"), 0.3f);
							getScore(b.gameObject);
							b.name = "ball_fall";
							b.gameObject.AddComponent<FallEffect>();
							if (!b.name.Contains("ball_fall"))
							{
								Rigidbody rig;
								rig = b.gameObject.AddComponent<Rigidbody>();
								rig.useGravity = false;
							}
							// The cell is cleared so later chain and unlink walks see it as empty.
							_grid.Remove (bubbles [i]);
						}
						// Chains of 3 or more spawn tails at positions Count/10, Count/2 and
						// Count-1. For example, 10 bubbles give tails at 1, 5 and 9, and 3 bubbles
						// give 0, 1 and 2. An ice bubble at one of these positions also gets a
						// tail.
						if(bubbles.Count >=3){
							if(bubbles.Count/10 == i){
								setTailEffect(b.gameObject);
							}else if(bubbles.Count/2 == i){
								setTailEffect(b.gameObject);
							}else if (bubbles.Count -1 == i ){
								setTailEffect(b.gameObject);
							}
						}
						yield return new WaitForSeconds(0.08f);
					}
					else if (type == RemoveType.RandomRemoval) {
						// Random removal takes only RAIN, LONG, FIRE and THUNDER bubbles off the
						// grid. It gives no score and has no per-bubble delay.
						if(b.type == Bubble.Type.RAIN
						|| b.type == Bubble.Type.LONG
						|| b.type == Bubble.Type.FIRE
						|| b.type == Bubble.Type.THUNDER){
							b.name = "ball_fall";
							_grid.Remove(bubbles[i]);
						}
					}
					else {
						// The unchain sound plays only while fewer than four clips are playing, so
						// a large drop does not stack sounds.
						if(Singleton<AudioManager>.Instance.AudioCount() < 4){
							Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_unchain"));
						}
						bugDelayTime = 1;
						getScore(b.gameObject);
						
						b.name = "ball_fall";
						b.gameObject.AddComponent<FallEffect>();
						if (!b.name.Contains("ball_fall"))
						{
							Rigidbody rig;
							rig = b.gameObject.AddComponent<Rigidbody>();
							rig.useGravity = false;
						}
						_grid.Remove (bubbles [i]);
					}
                }
                i++;
			}

			// Chain and random removals are followed by an unlink pass. The unlink pass ends in
			// resetShooter, which completes the shot.
			if (type == RemoveType.ChainRemoval || type == RemoveType.RandomRemoval) {
				yield return new WaitForSeconds (0.3f);
				OnUnlink (index);
			} else {
				resetShooter ();
			}
	}

    void removeBubbleAtFire(Bubble bubble){
        // Scores the bubble, clears its cell, and starts its delayed removal while a fire shot
        // passes through.
        getScore(bubble.gameObject);
        Index idx = Misc.PositionToIndex(boundRect, bubble.transform.localPosition);
        _grid.Remove (idx);
        // The "ball_fall" name makes RemoveBubbles skip this bubble if it is still listed.
        bubble.name = "ball_fall";
        bubble.removeDelay();
    }
   
    void WinOrLose() {
        // Returns next to its slot first. Then the checks run in order: a cleared board, a saved
        // bug, a spent mission count, and finally the stack reaching the bottom.
        next.transform.localPosition = GetNextStartPosition();
        next.GetComponent<UISprite>().alpha = 1;
        // A count of 0 is a win, as reported by the grid.
        if (_grid.InvalidBubbleCount == 0) {
			winCallback();
            return;
        }

		if (MissionData.t_type == MissionData.TargetType.BUG && saveBug) {
			winCallback ();
			return;
		} 

        // In SHOOT and TIMER missions, a count of zero loses. continueType records which continue
        // offer to show.
        if (MissionData.m_type != MissionData.MissionType.NONE) {
            if (MissionData.mCount == 0) {
                if (MissionData.m_type.Equals ( MissionData.MissionType.SHOOT)) {
                    continueType = 1;
                }
                if (MissionData.m_type.Equals ( MissionData.MissionType.TIMER)) {
                    continueType = 2;
                }
                loseCallback();
                return;
            }
        }

        // Losing by depth: the lowest tracked bubble has reached y -275.
        if(lastBubble.transform.localPosition.y <= -275){
            continueType = 0;
            loseCallback();
        }
    }

    

    public void winCallback() {

        // Stage achievements are sent only when the Social local user is signed in.
        if(Social.localUser.authenticated){
            SetAchievement(Vars.stage);       
        }

		if (hero != null) {
			hero.SendMessage("win");
		}
		if (cat != null) {
			cat.SendMessage ("win");
		}
        // The hero and cat celebrate on every call, but the rest runs only once per game.
        if (gameEnd)
        {
            return;
        }
        gameEnd = true;
        if (MissionData.m_type == MissionData.MissionType.TIMER) {
            gameUI.stopTimer();
        }
        next.img.enabled = false;
        // In SHOOT missions the shooter stays visible, because winAnimation uses its image for the
        // leftover-shot bonus.
        if (MissionData.m_type != MissionData.MissionType.SHOOT) {
            shooter.img.enabled = false;
        }
        cannon.gameObject.SetActive(false);
        Singleton<AudioManager>.Instance.StopMusic();
        StartCoroutine(winAnimation());
    }

    IEnumerator winAnimation() {
        // Polls every 0.05 s until the effect panel has no children, so the win sequence waits for
        // running effects.
        while (true) {
            yield return new WaitForSeconds(0.05f);
            if (effectPanle.transform.childCount <= 0) {
                break;
            }
        }

        yield return new WaitForSeconds(0.5f);

        if (lastBubble != null) {
            string[] parse = lastBubble.name.Split("_" [0]);
            int startNum = int.Parse(parse[1]);
            // Drops the board one row every 0.1 s, from lastBubble's row up to row 0. Each bubble
            // is scored on the way out.
            for (int i = startNum; i >= 0; i--) {
                yield return new WaitForSeconds(0.1f);
                for (int j = 0; j < G.cols; j++) {
                    Bubble other = _grid.Get(i, j);
                    if (other != null) {
                        getScore(other.gameObject);
                        FallEffect fall = other.gameObject.AddComponent<FallEffect>();
                        fall.gravity = 3f;
                        // Random launch angle of 15° to 175° and a speed of 0.2 to 0.5, with the
                        // physics body's gravity turned off so FallEffect controls the motion.
                        fall.initialAngle = Random.Range(15f, 175f);
                        fall.initialVelocity = Random.Range(20f, 50f) / 100f;
                        if (other.gameObject.GetComponent<Rigidbody>())
                            other.gameObject.GetComponent<Rigidbody>().useGravity = false;
                        else {
                            Rigidbody2D rig;
                            rig = other.gameObject.AddComponent<Rigidbody2D>();
                            rig.gravityScale = 0;
                        }
                    }
                }
            }
        }

        // Waits one extra second if a bug or an unlink drop set the delay.
        yield return new WaitForSeconds(bugDelayTime);
        winPanel.SetActive(true);
        winPanel.SendMessage("showWinImg");
        Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_win"),0.2f);
        yield return new WaitForSeconds(2.5f);
        winPanel.SendMessage("hideBlackBg");
        if (MissionData.m_type == MissionData.MissionType.SHOOT) {
            // The count is read once, so the number of bonus bubbles stays fixed. For example, 3
            // leftover shots give 3 × 1000 = 3000 points.
            int shotsLeft = MissionData.mCount;
            for (int k = 0; k < shotsLeft; k++) {
                gameUI.addScore(1000);
                Bubble randBubble = NGUITools.AddChild(tailEffectPanle, bubblePrefab).GetComponent<Bubble>();
                randBubble.GetRandomColor();
                randBubble.transform.localPosition = GetShooterStartPosition();
                randBubble.name = "ball_fall";
                randBubble.setScore(1000);
                gameUI.setLimit();
                gameUI.itemEffect.SetActive(true);
                LastBubbleEffect fall = randBubble.gameObject.AddComponent<LastBubbleEffect>();
                fall.gravity = 3f;
                fall.initialAngle = Random.Range(0f, 180f);
                fall.initialVelocity = Random.Range(20f, 50f) / 70f;
                if (randBubble.gameObject.GetComponent<Rigidbody2D>())
                    randBubble.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
                else {
                    Rigidbody2D rig;
                    rig = randBubble.gameObject.AddComponent<Rigidbody2D>();
                    rig.gravityScale = 0;
                }
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_star_1"),0.2f);
                yield return new WaitForSeconds(0.1f);
                // Shows a random type from 1 to 8 between bonus bubbles.
                shooter.setImg(Random.Range(1, 9));
            }
            shooter.enabled = false;
            yield return new WaitForSeconds(2.5f);
        }
        else if(MissionData.m_type == MissionData.MissionType.TIMER)
        {
            timeBonus.enabled = true;
            timeBonus.gameObject.GetComponent<Animation>().Play("timeBonus_in");
            yield return new WaitForSeconds(0.5f);
            timeBonus.SendMessage("startAni");
            timeBonusTxt.enabled = true;

            // Each remaining timer unit adds 300. For example, 12 units show +3600.
            int count = MissionData.mCount;
            int bonus = 0;
            for (int i = 0; i < count; i++)
            {
                gameUI.addScore(300);
                bonus += 300;
                timeBonusTxt.text = "+" + bonus.ToString();
                gameUI.setLimit();
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_star_1"),0.2f);
                yield return new WaitForSeconds(0.05f);
            }
            timeBonus.SendMessage("stopAni");
            timeBonus.gameObject.GetComponent<Animation>().Play("timeBonus_out");
            TweenPosition tp = timeBonusTxt.gameObject.AddComponent<TweenPosition>();
            tp.from = timeBonusTxt.transform.localPosition;
            // The bonus text slides to x 160·AppSize, y 577 over 0.7 s.
            tp.to = new Vector3(160 * Vars.AppSize, 577, 0);
            tp.duration = 0.7f;
            tp.enabled = true;
            yield return new WaitForSeconds(0.8f);
            timeBonusTxt.enabled = false;
            yield return new WaitForSeconds(1);
        }
        winPanel.SendMessage("showWinPanel");
        // The skulls collected this round are added to the saved total under "mySkull".
        Vars.mySkull += gameUI.getSkullCount;
        PlayerPrefs.SetInt("mySkull",Vars.mySkull);
    }

    public void loseCallback() {
        // gameEnd makes repeated loss triggers run once. gameEnd_boomMotionEnd clears it before
        // calling here.
        if (gameEnd)
        {
            return;
        }
        gameEnd = true;
        Singleton<AudioManager>.Instance.StopMusic();

        StartCoroutine(loseAnimation());
		if (hero != null) {
			hero.SendMessage("lose");
		}
        if (cat != null) {
            cat.SendMessage("lose");
            // 고양이를 이용해 숄을 들기위한 코드
            next.gameObject.AddComponent<Rigidbody2D>();
            // next gets a physics body and collider for the lose scene. continueGame removes both
            // and puts next back.
            next.GetComponent<CircleCollider2D>().enabled = true;
            next.GetComponent<Animation>().Stop();
            next.transform.parent.gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }

    IEnumerator loseAnimation() {

        // Greys out at most 21 rows, counting up from lastBubble's row. For example, from row 25
        // it greys rows 25 down to 5.
        string[] parse = lastBubble.name.Split("_"[0]);

        Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_lose"), 0.1f);
        int startNum = int.Parse(parse[1]);
        int endNum = 0;
        if (startNum > 20) {
            endNum = startNum - 20;
        }

        for (int i = int.Parse(parse[1]); i >= endNum; i--) {
            yield return new WaitForSeconds(0.05f);
            for (int j = 0; j < G.cols; j++) {
                Bubble other = _grid.Get(i, j);
                if (other != null) {
                    other.GetComponent<UISprite>().color = new Color(0.3f, 0.3f, 0.3f);
                    if(other.transform.FindChild("iceEffect")){
						other.transform.FindChild("iceEffect").FindChild("Texture").GetComponent<UITexture>().color = new Color(0.3f, 0.3f, 0.3f);
                    }
                }
            }
        }

        yield return new WaitForSeconds(0.3f);

        losePanel.SetActive(true);
        // A non-zero continueType opens the continue offer for that case. Otherwise the lose image
        // shows, followed by the lose panel 2.5 s later.
        if (continueType != 0) {
            losePanel.SendMessage("setContinue", continueType, SendMessageOptions.DontRequireReceiver);
        }else {
            losePanel.SendMessage("showLoseImg");
            yield return new WaitForSeconds(2.5f);
            losePanel.SendMessage("showLosePanel");
        }
    }
	// 겟수리
    public void continueCancel () {
        // Plays the normal lose sequence after the continue offer is declined.
        StartCoroutine(loseAnimationContinueCancel());
    }

    IEnumerator loseAnimationContinueCancel() {
        yield return new WaitForSeconds(0.3f);

        losePanel.SendMessage("showLoseImg");
        yield return new WaitForSeconds(2.5f);
        losePanel.SendMessage("showLosePanel");
    }

    public void continueGame() {

        // Restores full colour to every row from lastBubble's row to 0.
        string[] parse = lastBubble.name.Split("_"[0]);
        int endNum = 0;
        for (int i = endNum, j = int.Parse(parse[1]); j >= i; j--) {
            for (int k = 0; k < G.cols; k++) {
                Bubble other = _grid.Get(j, k);
                if (other != null) {
                    other.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
                    if(other.transform.FindChild("iceEffect")){
						other.transform.FindChild("iceEffect").FindChild("Texture").GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
                    }
                }
            }
        }
        // Continue after a loss: SHOOT adds 5 shots, and TIMER adds 10 units and restarts the
        // timer.
        if (continueType == 1) {
            MissionData.mCount += 5;
            gameUI.setBottomUI();
        }
        if (continueType == 2) {
            MissionData.mCount += 10;
            gameUI.setBottomUI();
            gameUI.startTimer();
        }
        // A bomb loss extends the bombs through the grid and restarts the timer in TIMER missions.
        if (continueType == 3) {
            _grid.addBombCount();
            if (MissionData.m_type == MissionData.MissionType.TIMER) {
                gameUI.startTimer();
            }
        }
        // Clears the loss state so shooting, bomb effects and Escape work again.
        continueType = 0;
        gameEnd = false;
        makeBombEffect = false;
        Singleton<AudioManager>.Instance.PlayMusic(Vars.sound.getSnd("bgm_play"), 0.5f);
		if (hero != null) {
			hero.SendMessage("idle");
		}
		if (cat != null) {
            cat.SendMessage ("idle");
            Destroy(next.gameObject.GetComponent<Rigidbody2D>());
            next.GetComponent<CircleCollider2D>().enabled = false;
            next.transform.parent.gameObject.layer = LayerMask.NameToLayer("UI2");
			next.transform.localEulerAngles = new Vector2 (0, 0);
			next.transform.localPosition = GetNextStartPosition ();
        }
        
    }

    public void makeSlime(Bubble bubble){
        
        // Rebuilds the cell from the bubble's "bubble_row_col" name, so the name must match its
        // grid cell.
        string[] parse = bubble.name.Split("_"[0]);
        Index idx = new Index(int.Parse(parse[1]),int.Parse(parse[2]));
        Bubble bub = _grid.getSlimeBubble(idx);
        // 왼쪽에 있는 버블을 슬라임으로 만든다
        if(bub != null){
            bub.setSlime();
        }
    }

    public void bombEnable(Vector3 pos) {
        // Each call stops the timer and freezes play. Only the first call until continueGame
        // spawns the explosion and sets continueType 3.
        if (MissionData.m_type == MissionData.MissionType.TIMER) {
            gameUI.stopTimer();
        }
        gameEnd = true;
        // 폭팔횟수에 한정되며 폭발 효과가 나온뒤 컨티뉴 팝업을 띄워줄 수 있다.
        if (makeBombEffect) {
            return;
        }
        continueType = 3;
        makeBombEffect = true;
        GameObject bomb = NGUITools.AddChild(effectPanle, timeBoomEffect);
        bomb.name = "bombEffect";
        bomb.transform.localPosition = pos;
    }

    public void gameEnd_boomMotionEnd() {
        // 게임 실패 All ready 함수 실패 코스트 실행
        gameEnd = false;
        // gameEnd was set by bombEnable and is cleared here so loseCallback's guard lets the loss
        // through.
        loseCallback();
    }

    public void useItem(int itemNum) {
        // 1 is the guide, 2 rainbow, 3 fireball and 4 thunder. Other numbers are only stored in
        // itemSelectNum.
        itemSelectNum = itemNum;
        if (itemNum == 1) {
            guide();
        }

        if (itemNum == 2) {
            rainbow();
        }

        if (itemNum == 3) {
            fireball();
        }

        if (itemNum == 4) {
            thunder();
        }
    }

    public void shooterReset() {
        // Puts back the type saved before an item, and marks no item as active.
        shooter.setImg(shooter_ori_num);
        shooter_ori_num = 0;
    }


    public void guide() {
        // Toggles: the first call saves the shooter type, a second call restores it. The cannon
        // guide is called both times.
        if (shooter_ori_num == 0) {
            shooter_ori_num = (int)shooter.type;
        } else {
            shooterReset();
        }
        cannon.useGuide();
    }

    public void rainbow() {
        // The original type is saved only if no item is already active, so switching items keeps
        // the real colour for shooterReset.
        if (shooter_ori_num == 0) {
            shooter_ori_num = (int)shooter.type;
        }
        shooter.setImg((int)Bubble.Type.RAIN);
    }

    public void fireball() {
        if (shooter_ori_num == 0) {
            shooter_ori_num = (int)shooter.type;
        }
        shooter.setImg((int)Bubble.Type.FIRE);
    }

    public void thunder() {
        if (shooter_ori_num == 0) {
            shooter_ori_num = (int)shooter.type;
        }
        shooter.setImg((int)Bubble.Type.THUNDER);
    }
    // 남은 시간을 알려줌
    public void timeLeft(int t){
        // Spawns a countdown effect at (0, 300) on the effect panel, showing t.
        GameObject timeEffect = NGUITools.AddChild(effectPanle, timeLeftPrefab);
        timeEffect.transform.localScale = new Vector3(1,1,1);
        timeEffect.transform.localPosition = new Vector3(0, 300,0);
        timeEffect.GetComponent<TimeLectEffect>().init(t);
        Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_timer"));
    }

    public void setCatBomb(int bombNum){
        // The shooter becomes the given bomb type and gets the ready effect as a child.
        shooter.setImg(bombNum);
        NGUITools.AddChild(shooter.gameObject,catBombReadyEffect);
    }

    public void gotoMain () {
        // Counts a finished play in PlayerPrefs before loading the "Main" scene.
        Vars.playCount = Vars.playCount + 1;
        PlayerPrefs.SetInt("playCount",Vars.playCount);
        Application.LoadLevel("Main");
    }


    void effectMove(float rectDis) {
        // Moves every live effect, except tail and bug clones, down by the ceiling's drop at 150
        // units per second. For example, 51.96 units take 0.35 s.
        if (effectPanle.transform.childCount != 0)
        {
            for (int i = 0; i < effectPanle.transform.childCount; i++)
            {
                GameObject obj = effectPanle.transform.GetChild(i).gameObject;
                if(!obj.name.Equals("tail(Clone)") && !obj.name.Equals("bugPrefab(Clone)")){
		            TweenPosition tp;
		            if(obj.GetComponent<TweenPosition>() != null){
		                tp = obj.GetComponent<TweenPosition>();
		            }else {
		                tp = obj.AddComponent<TweenPosition>();
		            }
		            tp.from = obj.transform.localPosition;
		            tp.to = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y - rectDis, 0);
		            // Duration scales with distance, so every effect moves at the same speed.
		            tp.duration = Vector3.Distance(tp.from, tp.to) / 150f;
		            tp.enabled = true;
		            tp.ResetToBeginning();
                }
            }}
    }

	void endLineMove(Vector3 toPos, GameObject obj){
		// Tweens the end line at 150 units per second and holds isCollCheck until the tween
		// finishes.
		TweenPosition tp;
		if(obj.GetComponent<TweenPosition>() != null){
			tp = obj.GetComponent<TweenPosition>();
		}else {
			tp = obj.AddComponent<TweenPosition>();
			// The finish callback is wired only when the tween component is first added. Later
			// moves reuse it.
			tp.eventReceiver = this.gameObject;
            tp.callWhenFinished = "endMove";
		}
		
		tp.from = obj.transform.localPosition;
		tp.to = toPos;
		tp.duration = Vector3.Distance(tp.from, tp.to) / 150f;
		tp.enabled = true;
		tp.ResetToBeginning();
		// Blocks shooting while the end line moves. endMove reopens input.
		isCollCheck = true;
	}

	void endMove(){
		// Tween finish callback for the end line.
		isCollCheck = false;
	}

    void setTailEffect (GameObject b) {
        // Each tail starts at the popped bubble and flies to tailEndPoint.
        NGUITools.AddChild(tailEffectPanle, tailEffect).GetComponent<TailEffet>().setTailEffect(b, tailEndPoint);
        
    }

    void onPororoAnim(int count) {
        // Plays the item voice after 0.3 s, or at once for rainbow. The hero reacts with pop 6
        // straight away.
        float delayTime = 0.3f;
        if (itemSelectNum == 2) {
            delayTime = 0;
        }
        Invoke("delayAudio",delayTime);
        hero.SendMessage("pop", 6);
    }

    void delayAudio () {
        // With no item chosen (0) or the fireball (3), the fireball voice plays. Item 1 has no
        // clip.
        switch (itemSelectNum) {
            case 0:
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_item_fireball"));
                break;
            case 2:
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_item_rainbow"));
                break;
            case 3:
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_item_fireball"));
                break;
            case 4:
                Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_item_thunder"));
            break;
        }
    }

    public void endTailEffect(GameObject tail) {
        // Every third finished tail calls gameUI.shoot, unless the game has ended or the bug is
        // saved. Trace from 3: the first tail animates (2), the second is destroyed at once (1),
        // and the third triggers shoot, resets to 3, and animates.
        tailRemoveCount--;
        if (tailRemoveCount <= 0) {
            if(!gameEnd && !saveBug){
                gameUI.shoot();
            }
            tailRemoveCount = 3;
        }
        // Tails that arrive while the count is 2 or more play onAnim and are destroyed after 1.05
        // s. The rest are destroyed at once.
        if (tailRemoveCount >= 2) {
            tail.SendMessage("onAnim");
            Destroy(tail.GetComponent<Rigidbody2D>());
            Destroy(tail,1.05f);
        }else {
            Destroy(tail.GetComponent<Rigidbody2D>());
            Destroy(tail);
        }
    }

    public void SetAchievement(int stage){
        // Only stages 10, 20, 30, 40 and 50 unlock an achievement, through GPGSManager.
        switch (stage){
            case 10:
                Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_10");
                break;
            case 20:
                Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_20");
                break;
            case 30:
                Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_30");
                break;
            case 40:
                Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_40");
                break;
            case 50:
                Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_50");
                break;
        }
    }

}
