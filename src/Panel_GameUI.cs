/*
 * Drives the in-game HUD for a bubble-shooting level: star progress, score, mission counters, item
 * buttons with their use and buy panels, the bomb gauge and the shooter's face. Start reads level
 * data, places widgets, and runs setTopUI before setBottomUI, because checkMission stores the
 * mission type in MissionData that the bottom bar reads. After that, Update redraws score and
 * stars every frame from counters that GameManager raises through addScore, addSkull and addBug.
 * Item flow is shared state: selectItemNum is the item already applied, useItemNum the one being
 * chosen, and counts are written to PlayerPrefs only on confirm or purchase.
 */
using UnityEngine;
using LitJson;

public class Panel_GameUI : MonoBehaviour {
    public GameObject[] repos;
    public GameObject[] resize;

    public GameManager   manager;
    public GameObject    notEnoughPanel;
    public GameObject    shopPanel;
    public GameObject    loadingPanel;
    public GameObject    completePanel;
    public GameObject    pausePanel;
    public UILabel       completePanelTxt;

    /// <summary>
    /// Transform of the cannon's first aim point, set at the end of Start; setShooterEyes measures
    /// the shooter's rotation against it, so it must not run before Start.
    /// </summary>
    private Transform point;
    //score area
    public UILabel       scoerLabel;
    public UILabel       skullLabel;
    public UISprite      star_1;
    public UISprite      star_2;
    public UISprite      star_3;
    public UISprite      star_fill;
    public GameObject    star_fill_light;
    public UISprite      targetImg;
    public UILabel       totlaCount;
    public UILabel       bubbleCount;
    public UILabel       nonMissionTxt;

    private int          star_1_Point;
    private int          star_2_Point;
    private int          star_3_Point;
    public int           getScoreCount;
    public int           getSkullCount;
    public int           getBugCount;
    private float        startPoint;
    /// <summary>
    /// Highest star tier reached so far, 0 to 3; checkTopUI raises it and nothing here lowers it.
    /// </summary>
    public int           starComplete = 0;

    //mission
    public UILabel       stageTxt;

    //bottom area
    public UILabel       item_1;
    public UILabel       item_2;
    public UILabel       item_3;
    public UILabel       item_4;
    public UISprite      item_bg1;
    public UISprite      item_bg2;
    public UISprite      item_bg3;
    public UISprite      item_bg4;
    public UISprite      shooterImg;
    public UISprite      itemImg_1;
    public UISprite      itemImg_2;
    public UISprite      itemImg_3;
    public UISprite      itemImg_4;
    public UILabel       modeCountTxt;

    public GameObject    stageTitle;

    //item use script
    public GameObject    useItemScript;
    public GameObject    itemEffect;
    public GameObject    useitembtn;
    public GameObject    closeBtn;
    public UILabel       itemName;
    public UILabel       itemScript;
    public bool          isUseItem;
    public bool          isItemCancel;
    public int           useItemCancelNum;
    /// <summary>
    /// Item already applied to the shooter; useItemNum is the one just clicked. useCancel refunds
    /// by this value, not by useItemNum.
    /// </summary>
    int selectItemNum;
    public int           useItemNum;
    /// <summary>
    /// True when the clicked item equals selectItemNum, which turns a second click into a toggle
    /// off.
    /// </summary>
    bool isSameItem;

    //item buy script
    public GameObject    buyItemScriptPanel;
    public UILabel       buyItemName;
    public UILabel       buyItemScript;
    public UILabel       myGoldTxt;
    public UILabel       itemPriceTxt;
    public UISprite      buyItemImg;
    public bool          isBuyItem;
    public int           buyItemNum;
    public bool          isNotEnoughGold;
    public bool          isGoldShop;
    public bool          isLoading;
    public bool          isComplete;
    public bool          isPause;

    //use bomb
    public int           bombChargeCount;
    /// <summary>
    /// Shots needed to fill the bomb gauge; Start overwrites it from the stage number.
    /// </summary>
    public int           bombFullCount = 5;
    public GameObject    catGaugeObj;
    public GameObject    catBombReady;
    public GameObject    catBombFullEffect;
    public UISprite      bombGuage;
    public UISprite      bombImg;
    public bool          isBombReady;

    //shooter
    public GameObject    shooter;           //사수
    public GameObject    bubbleShooter;     //사출기
    UISprite[]           shooterEyes;       //사수 눈
    UISprite             shooterMouth;      //사수 입

    /// <summary>
    /// Rest positions of the two eyes, captured in setShooter; tracking and the smile face offset
    /// from or reset to these.
    /// </summary>
    private float[]      eyesX = new float[2]; //눈 원래 위치
    private float[]      eyesY = new float[2]; //눈 원래 위치

    /// <summary>
    /// Width of the star bar in local units; star markers and the fill light are placed along
    /// 0..barLength.
    /// </summary>
    float barLength = 200;

    /// <summary>
    /// The order matters: setShooter must fill shooterEyes before any face call, and setTopUI must
    /// set MissionData.m_type before setBottomUI reads it.
    /// </summary>
    void Start() {

        Util.reposition(useItemScript);
        Util.reposition(buyItemScriptPanel);

        for(int i = 0; i < repos.Length; i++) {
            // Element 7 of repos is left out of repositioning; every other entry is repositioned.
            if(i != 7) {
                Util.reposition(repos[i]);
            }
        }

        for(int i = 0; i < resize.Length; i++) {
            Util.resizeWid(resize[i]);
        }

        // When AppSize is below 1, the first four repos entries and both item panels are scaled as
        // well, and catGaugeObj is repositioned.
        if(Vars.AppSize < 1) {
            Util.resize(repos[0]);
            Util.resize(repos[1]);
            Util.resize(repos[2]);
            Util.resize(repos[3]);

            Util.resize(useItemScript);
            Util.resize(buyItemScriptPanel);

            Util.reposition(catGaugeObj);
        }

        itemEffect.SetActive(false);
        // This position is the one every close path (useItemCancel, buyItemCancel, pause) puts the
        // panels back to, so both start closed.
        useItemScript.transform.localPosition = new Vector3(1208 * Vars.AppSize, -432, 0);
        buyItemScriptPanel.transform.localPosition = new Vector3(1208 * Vars.AppSize, -432, 0);
        bombGuage.fillAmount = 0;
        catBombReady.SetActive(false);
        catBombFullEffect.SetActive(false);

        int index = 0;

        // Maps bomb level to a sprite index 1..5; level 3 gives 1 ("bubble_41"), level 12 gives 3,
        // and 20 or above gives 5. bombReady repeats the same mapping.
        if(Vars.bombLevel < 5) { index = 1; }
        else if(Vars.bombLevel < 10) { index = 2; }
        else if(Vars.bombLevel < 15) { index = 3; }
        else if(Vars.bombLevel < 20) { index = 4; }
        else if(Vars.bombLevel < 25) { index = 5; }
        else { index = 5; }

        bombImg.spriteName = "bubble_" + (index + 40);
        bombImg.transform.GetChild(0).GetComponent<UISprite>().spriteName = "bubble_" + (index + 40);
        bombImg.MakePixelPerfect();
        bombImg.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        // The bomb icon fills with the gauge, so it starts empty like bombGuage.
        bombImg.fillAmount = 0;

        setShooter();

        setTopUI();
        setBottomUI();

        // Later stages need fewer shots to charge the bomb: stage 100 needs 5, stage 150 needs 4,
        // stage 201 needs 3.
        if(Vars.stage <= 100) { bombFullCount = 5; }
        else if(Vars.stage <= 200) { bombFullCount = 4; }
        else { bombFullCount = 3; }

        point = manager.cannon.points[0].transform;
    }

    void Update() {
        // Score, stars and bug counter are redrawn every frame rather than when they change, so
        // addScore and the other adders only touch the counters.
        checkTopUI();
        myGoldTxt.text = Vars.myGold + "";
	}

    /// <summary>
    /// Reads the three star thresholds from the level's JSON array and spaces the markers along the
    /// bar in proportion to the third. With thresholds [1000, 2000, 4000] and startPoint at its
    /// default 0, the markers sit at x = 50, 100 and 200.
    /// </summary>
    void setTopUI() {
        //star setting
        star_fill.fillAmount = 0;
        JsonData stars = JsonMapper.ToObject(Levels.star);
        star_1_Point = int.Parse(stars[0].ToString());
        star_2_Point = int.Parse(stars[1].ToString());
        star_3_Point = int.Parse(stars[2].ToString());

        //set star point location
        var star1_X = startPoint + barLength * ((float)star_1_Point / star_3_Point);
        star_1.transform.localPosition = new Vector3(star1_X, star_1.transform.localPosition.y, 0);

        var star2_X = startPoint + barLength*((float)star_2_Point / star_3_Point);
        star_2.transform.localPosition = new Vector3(star2_X, star_2.transform.localPosition.y, 0);

        var star3_X = startPoint + barLength*((float)star_3_Point / star_3_Point);
        star_3.transform.localPosition = new Vector3(star3_X, star_3.transform.localPosition.y, 0);

        //mode setting
        checkMission();
    }

    /// <summary>
    /// Reads the mission array as [mode, mode count, target, target count]. A string matching none
    /// of the checks leaves the defaults NONE and CLEAR. It shows the ladybug counter only for BUG
    /// targets.
    /// </summary>
    void checkMission() {
        JsonData missions = JsonMapper.ToObject(Levels.mission);
        MissionData.MissionType MType = MissionData.MissionType.NONE;

        // NONE mode also switches the shooter button sprite.
        if(missions[0].ToString() == "NONE") {
            MType = MissionData.MissionType.NONE;
            shooterImg.spriteName = "shooter";
        }
        if(missions[0].ToString() == "SHOOT") { MType = MissionData.MissionType.SHOOT; }
        if(missions[0].ToString() == "TIMER") { MType = MissionData.MissionType.TIMER; }
        MissionData.m_type = MType;

        MissionData.TargetType TType = MissionData.TargetType.CLEAR;

        if(missions[2].ToString() == "CLEAR") { TType = MissionData.TargetType.CLEAR; }
        if(missions[2].ToString() == "BUG") { TType = MissionData.TargetType.BUG; }
        if(missions[2].ToString() == "STAR") { TType = MissionData.TargetType.STAR; }
        MissionData.t_type = TType;

        MissionData.mCount = int.Parse(missions[1].ToString());
        MissionData.tCount = int.Parse(missions[3].ToString());

        if(MissionData.t_type == MissionData.TargetType.BUG) {
            totlaCount.gameObject.SetActive(true);
            totlaCount.text = getBugCount + "/" + Levels.ladybugCount;
            nonMissionTxt.enabled = false;
        } else {
            totlaCount.gameObject.SetActive(false);
            nonMissionTxt.enabled = true;
        }

        bubbleCount.text = Vars.stage + "";
    }

    /// <summary>
    /// Fill is score divided by the third threshold, so 1500 points against 4000 fills 0.375 and
    /// puts the light at x = 75. Star checks run in ascending order, so starComplete ends at the
    /// highest tier met.
    /// </summary>
    void checkTopUI() {
        scoerLabel.text = getScoreCount + "";
        skullLabel.text = getSkullCount + "";

        if(MissionData.t_type == MissionData.TargetType.BUG) {
            totlaCount.text = getBugCount + "/" + Levels.ladybugCount;
        }
        star_fill.fillAmount = (float)getScoreCount / star_3_Point;

        // The glow is hidden until any score is made.
        if(star_fill.fillAmount <= 0) {
            star_fill_light.active = false;
        } else {
            star_fill_light.active = true;
        }

        star_fill_light.transform.localPosition = new Vector2(barLength * star_fill.fillAmount, 0);

        // The bar fill is clamped at 1 once the score passes the third threshold.
        if(star_fill.fillAmount > 1) { star_fill.fillAmount = 1; }

        //star point
        if(getScoreCount >= star_1_Point) {
            star_1.transform.GetChild(0).GetComponent<UISprite>().enabled = true;
            starComplete = 1;
        }
        if(getScoreCount >= star_2_Point) {
            star_2.transform.GetChild(0).GetComponent<UISprite>().enabled = true;
            starComplete = 2;
        }
        if(getScoreCount >= star_3_Point) {
            star_3.transform.GetChild(0).GetComponent<UISprite>().enabled = true;
            starComplete = 3;
        }
    }

    /// <summary>
    /// Overwrites the label that checkMission set to the stage number, so the caller decides what
    /// it shows afterwards.
    /// </summary>
    public void setTotalCount(int num) {
        bubbleCount.text = num + "";
    }

    public void addScore(int count) {
        getScoreCount += count;
    }

    public void addSkull(int count) {
        getSkullCount += count;
    }

    /// <summary>
    /// Only counts and animates; the "n/total" text is refreshed by checkTopUI on the next frame.
    /// </summary>
    public void addBug(int count) {
        getBugCount += count;
        targetImg.GetComponent<Animation>().Play("btnAnim");
    }

    /// <summary>
    /// Sets the mode counter and item buttons from MissionData and Vars; it is called after every
    /// item change to resync counts and colours. In NONE mode the counter and its parent object are
    /// hidden.
    /// </summary>
    public void setBottomUI() {
        if(MissionData.m_type == MissionData.MissionType.TIMER) {
            // Formats seconds as m:ss; 125 gives 2 and remainder 5, and 5/10 is 0, so a zero is
            // padded to make "2:05", while 75 gives "1:15".
            modeCountTxt.text = (MissionData.mCount / 60) + ":" + ((MissionData.mCount % 60 / 10) >= 1 ? "" + (MissionData.mCount % 60) : "0" + (MissionData.mCount % 60));
        }   
        else if(MissionData.m_type == MissionData.MissionType.SHOOT) {
            modeCountTxt.text = MissionData.mCount + "";
        } else {
            modeCountTxt.enabled = false;
            modeCountTxt.transform.parent.gameObject.SetActive(false);
        }
        

        if(MissionData.m_type != MissionData.MissionType.TIMER) { stageTxt.text = Vars.stage + ""; }
        
        // An owned item shows its count at full colour; with zero left the label shows "+" and the
        // icon is dimmed, and clicking it opens the buy panel instead.
        if(Vars.myItem_0 > 0) {
            item_1.text = Vars.myItem_0 + "";
            itemImg_1.color = Color.white;
        } else { 
            item_1.text = "+";
            itemImg_1.color = new Color(0.3f, 0.3f, 0.3f);
        }
        if(Vars.myItem_1 > 0) {
            item_2.text = Vars.myItem_1 + "";
            itemImg_2.color = Color.white;
        } else { 
            item_2.text = "+";
            itemImg_2.color = new Color(0.3f, 0.3f, 0.3f);
        }
        if(Vars.myItem_2 > 0) {
            item_3.text = Vars.myItem_2 + "";
            itemImg_3.color = Color.white;
        } else {
            item_3.text = "+";
            itemImg_3.color = new Color(0.3f, 0.3f, 0.3f);
        }

        if(Vars.myItem_3 > 0) {
            item_4.text = Vars.myItem_3 + "";
            itemImg_4.color = Color.white;
        } else {
            item_4.text = "+";
            itemImg_4.color = new Color(0.3f, 0.3f, 0.3f);
        }
    }

    /// <summary>
    /// Only TIMER missions tick. CancelInvoke first keeps repeated calls (from buyItemCancel,
    /// resume) from stacking several timers; it also drops any pending Invoke on this component,
    /// such as a delayed pause or buyItemCancel.
    /// </summary>
    public void startTimer() {
        if(MissionData.m_type == MissionData.MissionType.TIMER) {
            CancelInvoke();
            InvokeRepeating("setTIme", 1, 1);
        }
    }

    public void stopTimer() {
        CancelInvoke();
    }

    /// <summary>
    /// Runs once a second from startTimer: counts down, warns the manager at 60, 30 and 10 seconds
    /// left, and at 0 stops itself and reports a loss with continueType 2.
    /// </summary>
    void setTIme() {
        MissionData.mCount--;
        modeCountTxt.text = (MissionData.mCount / 60) + ":" + ((MissionData.mCount % 60 / 10) >= 1 ? "" + (MissionData.mCount % 60) : "0" + (MissionData.mCount % 60));

        if(MissionData.mCount == 60) { manager.timeLeft(60); }
        if(MissionData.mCount == 30) { manager.timeLeft(30); }
        if(MissionData.mCount == 10) { manager.timeLeft(10); }

        if(MissionData.mCount == 0) {
            stopTimer();
            manager.continueType = 2;
            manager.loseCallback();
        }
    }
    /// <summary>
    /// Decrements the mission count once per call and redraws it, as m:ss in TIMER mode and as a
    /// plain number otherwise.
    /// </summary>
    public void setLimit() {
        MissionData.mCount--;
        if(MissionData.m_type == MissionData.MissionType.TIMER) {
            modeCountTxt.text = (MissionData.mCount / 60) + ":" + ((MissionData.mCount % 60 / 10) >= 1 ? "" + (MissionData.mCount % 60) : "0" + (MissionData.mCount % 60));
        } else {
            modeCountTxt.text = MissionData.mCount + "";
        }
    }

    /// <summary>
    /// Handles a click on an item button. It does nothing unless the next bubble is fully visible
    /// (alpha exactly 1). The item number is the sixth character of the button's name, so a name
    /// whose sixth character is 3 selects item 3.
    /// </summary>
    void useItem(GameObject obj) {
        if(manager.next.GetComponent<UISprite>().alpha != 1) { return; }
        AudioManager.Instance.Play(Vars.sound.getSnd("snd_change"), 1f);
        int num = int.Parse(obj.name.Substring(5, 1));

        isSameItem = false;
        if(selectItemNum == num) { isSameItem = true; }

        // An item is already pending, so usePutOnBtn will refund it through useCancel before
        // applying the new one.
        if(useItemNum != 0) {
            isItemCancel = true;
            useItemCancelNum = useItemNum;
        }

        // With none of this item left, a second click on the active item cancels it only when
        // useItemNum differs from it; any other click opens the buy panel and stops here.
        if(!itemEnableCheck(num)) {
            if(isUseItem && isSameItem) {
                if(useItemNum != num) { useItemCancel(); }
            } else {
                buyItem(num);
                return;
            }
        } else {
            // The long aim line (item 1) cannot be newly applied while the cannon's guide check is
            // true.
            if(manager.cannon.GuideItemCheck() && num == 1 && !isUseItem) { return; }
        }

        useItemNum = num;

        // After stage 10 a click applies the item at once, or toggles it off if clicked again. Up
        // to stage 10 the description panel opens with a Use button and no price, and nothing is
        // deducted yet.
        if(Vars.stage > 10) {
            if(isSameItem) {
                useCancelBtn();
            } else {
                isUseItem = true;
                usePutOnBtn();
            }
        } else {
            buyItemCancel();
            manager.hero.SendMessage("item");
            isUseItem = true;
            isBuyItem = true;
            closeBtn.SetActive(false);
            useitembtn.SetActive(true);
            myGoldTxt.parent.gameObject.SetActive(false);
            itemPriceTxt.parent.gameObject.SetActive(false);

            if(num == 1) {
                buyItemImg.spriteName = "bubble_13";
                buyItemName.text = "Long Aiming Line";
                buyItemScript.text = "Extends your aim guide, which helps your accuracy.";
                buyItemScript.GetComponent<UILocalize>().key = "itemScript_0";
                buyItemScriptPanel.transform.localPosition = new Vector3(-15 * Vars.AppSize, -460, 0);
            } if(num == 2) {
                buyItemImg.spriteName = "bubble_14";
                buyItemName.text = "Rainbow Bubble";
                buyItemScript.text = "Pops all same colored bubbles simultaneously.";
                buyItemScript.GetComponent<UILocalize>().key = "itemScript_1";
                buyItemScriptPanel.transform.localPosition = new Vector3(20 * Vars.AppSize, -400, 0);
            } if(num == 3) {
                buyItemImg.spriteName = "bubble_22";
                buyItemName.text = "Fire Bubble";
                buyItemScript.text = "Pops all bubbles on the path of the fire bubble.";
                buyItemScript.GetComponent<UILocalize>().key = "itemScript_2";
                buyItemScriptPanel.transform.localPosition = new Vector3(170 * Vars.AppSize, -400, 0);
            } if(num == 4) {
                buyItemImg.spriteName = "bubble_11";
                buyItemName.text = "Blue Thunder";
                buyItemScript.text = "Drops a whole line of bubbles wherever it sticks to.";
                buyItemScript.GetComponent<UILocalize>().key = "itemScript_3";
                buyItemScriptPanel.transform.localPosition = new Vector3(170 * Vars.AppSize, -460, 0);
            }
            // Localize runs after the key is set, so the localized text replaces the English
            // placeholder just assigned.
            buyItemScript.GetComponent<UILocalize>().Localize();
        }
    }

    /// <summary>
    /// Decrements only the in-memory count and never below 0; PlayerPrefs is written later by
    /// useItemConfirm or buyItemConfirm.
    /// </summary>
    void setMyItemCount(int itemnum) {
        if(itemnum == 1 && Vars.myItem_0 > 0) {
            Vars.myItem_0--;
        } if(itemnum == 2 && Vars.myItem_1 > 0) {
            Vars.myItem_1--;
        } if(itemnum == 3 && Vars.myItem_2 > 0) {
            Vars.myItem_2--;
        } if(itemnum == 4 && Vars.myItem_3 > 0) {
            Vars.myItem_3--;
        }
    }

    /// <summary>
    /// Applies useItemNum: it first refunds the previously selected item if one was pending, then
    /// records the new selection, tells the manager, hides the panel, deducts one and redraws the
    /// buttons.
    /// </summary>
    void usePutOnBtn() {
        isBuyItem = false;
        if(isItemCancel) {
            useCancel();
            isItemCancel = false;
        }
        selectItemNum = useItemNum;
        manager.useItem(useItemNum);
        buyItemScriptPanel.transform.localPosition = new Vector3(1208 * Vars.AppSize, -432, 0);
        setMyItemCount(useItemNum);
        setBottomUI();
    }

    /// <summary>
    /// Second click on the selected item. A refund happens only when the manager reports a changed
    /// shooter (shooter_ori_num not 0) or the item is the aim line. useItemConfirm then saves the
    /// restored count and clears the selection. useItemCancel runs in every case.
    /// </summary>
    void useCancelBtn() {
        if(isSameItem) {
            if(manager.shooter_ori_num != 0 || useItemNum == 1) {
                if(useItemNum != 1) {
                    manager.shooterReset();
                }
                useCancel();
                useItemConfirm();
            }
        }
        isSameItem = false;
        useItemCancel();
    }

    /// <summary>
    /// Gives back one of the selected item; for the aim line it also removes the extended guide
    /// from the cannon.
    /// </summary>
    void useCancel() {
        if(selectItemNum == 1) { Vars.myItem_0++; manager.cannon.useGuideCancel(); } if(selectItemNum == 2) { Vars.myItem_1++; } if(selectItemNum == 3) { Vars.myItem_2++; } if(selectItemNum == 4) { Vars.myItem_3++; }
    }

    void useItemCancelClick() {
        AudioManager.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
        useItemCancel();
    }

    /// <summary>
    /// Closes the item panel and clears the pending choice without touching counts or
    /// selectItemNum.
    /// </summary>
    public void useItemCancel() {
        useItemNum = 0;
        isUseItem = false;
        isBuyItem = false;
        buyItemScriptPanel.transform.localPosition = new Vector3(1208 * Vars.AppSize, -432, 0);
        itemEffect.SetActive(false);
        setBottomUI();
    }

    /// <summary>
    /// Persists the count of the chosen item to PlayerPrefs, then clears both the pending and the
    /// selected item, so a later click is not treated as a repeat.
    /// </summary>
    public void useItemConfirm() {
        if(useItemNum == 1) { PlayerPrefs.SetInt("myItem_0", Vars.myItem_0); }
        if(useItemNum == 2) { PlayerPrefs.SetInt("myItem_1", Vars.myItem_1); }
        if(useItemNum == 3) { PlayerPrefs.SetInt("myItem_2", Vars.myItem_2); }
        if(useItemNum == 4) { PlayerPrefs.SetInt("myItem_3", Vars.myItem_3); }
        useItemNum = 0;
        selectItemNum = 0;
        isUseItem = false;
        buyItemScriptPanel.transform.localPosition = new Vector3(1208 * Vars.AppSize, -432, 0);
        itemEffect.SetActive(false);
        setBottomUI();
    }

    /// <summary>
    /// False only when the count is exactly 0; a number outside 1..4 is treated as available.
    /// </summary>
    bool itemEnableCheck(int num) {
        if(num == 1) { if(Vars.myItem_0 == 0) { return false; } }
        if(num == 2) { if(Vars.myItem_1 == 0) { return false; } }
        if(num == 3) { if(Vars.myItem_2 == 0) { return false; } }
        if(num == 4) { if(Vars.myItem_3 == 0) { return false; } }
        return true;
    }

    /// <summary>
    /// Opens the buy panel for item num and pauses a running mission timer until buyItemCancel
    /// restarts it. Items 1 and 2 show price 7; items 3 and 4 show 9, matching buyItemConfirm.
    /// </summary>
    void buyItem(int num) {
        stopTimer();
        isBuyItem = true;
        buyItemScriptPanel.transform.localPosition = new Vector3(135 * Vars.AppSize, -440, 0);
        myGoldTxt.text = Vars.myGold + "";
        buyItemNum = num;
        itemPriceTxt.text = "7";

        myGoldTxt.parent.gameObject.SetActive(true);
        itemPriceTxt.parent.gameObject.SetActive(true);
        useitembtn.SetActive(false);
        closeBtn.SetActive(true);

        if(num == 1) { 
            buyItemImg.spriteName = "bubble_13";
            buyItemName.text = "Long Aiming Line";
            buyItemScript.text = "Extends your aim guide, which helps your accuracy.";
            buyItemScript.GetComponent<UILocalize>().key = "itemScript_0";
            buyItemScriptPanel.transform.localPosition = new Vector3(-15 * Vars.AppSize, -460, 0);
        }
        if(num == 2) { 
            buyItemImg.spriteName = "bubble_14";
            buyItemName.text = "Rainbow Bubble";
            buyItemScript.text = "Pops all same colored bubbles simultaneously.";
            buyItemScript.GetComponent<UILocalize>().key = "itemScript_1";
            buyItemScriptPanel.transform.localPosition = new Vector3(20 * Vars.AppSize, -400, 0);
        }
        if(num == 3) {
            buyItemImg.spriteName = "bubble_22";
            buyItemName.text = "Fire Bubble";
            buyItemScript.text = "Pops all bubbles on the path of the fire bubble.";
            buyItemScript.GetComponent<UILocalize>().key = "itemScript_2";
            buyItemScriptPanel.transform.localPosition = new Vector3(170 * Vars.AppSize, -400, 0);
            itemPriceTxt.text = "9";
        }
        if(num == 4) {
            buyItemImg.spriteName = "bubble_11";
            buyItemName.text = "Blue Thunder";
            buyItemScript.text = "Drops a whole line of bubbles wherever it sticks to.";
            buyItemScript.GetComponent<UILocalize>().key = "itemScript_3";
            buyItemScriptPanel.transform.localPosition = new Vector3(170 * Vars.AppSize, -460, 0);
            itemPriceTxt.text = "9";
        }
        buyItemScript.GetComponent<UILocalize>().Localize();
    }

    /// <summary>
    /// The close is delayed 0.1 s through Invoke; a CancelInvoke from startTimer or stopTimer in
    /// that window drops it.
    /// </summary>
    void buyItemCancelClick() {
        AudioManager.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
        if(isUseItem) {
            useItemCancel();
        }
        Invoke("buyItemCancel", 0.1f);
    }

    /// <summary>
    /// Also restarts the mission timer, so every close of the buy panel resumes a TIMER countdown.
    /// </summary>
    public void buyItemCancel() {
        startTimer();
        buyItemNum = 0;
        isBuyItem = false;
        buyItemScriptPanel.transform.localPosition = new Vector3(1208 * Vars.AppSize, -432, 0);
        setBottomUI();
    }

    /// <summary>
    /// Charges gold and adds one item, saving both to PlayerPrefs, then closes through
    /// buyItemCancel. With too little gold it opens the not-enough panel and leaves the buy panel
    /// open. With 10 gold, buying item 3 leaves 1; a second attempt fails.
    /// </summary>
    public void buyItemConfirm() {
        AudioManager.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
        int priceValue = 0;

        // Prices repeat the figures buyItem writes to itemPriceTxt; a change to one must be made
        // in both.
        if(buyItemNum == 1) { priceValue = 7; } 
        if(buyItemNum == 2) { priceValue = 7; }
        if(buyItemNum == 3) { priceValue = 9; }
        if(buyItemNum == 4) { priceValue = 9; }

        if(Vars.myGold < priceValue) {
            notEnoughGold();
        } else {
            Vars.myGold -= priceValue;
            PlayerPrefs.SetInt("myGold", Vars.myGold);

            if(buyItemNum == 1) {
                Vars.myItem_0++;
                PlayerPrefs.SetInt("myItem_0", Vars.myItem_0);
            } if(buyItemNum == 2) {
                Vars.myItem_1++;
                PlayerPrefs.SetInt("myItem_1", Vars.myItem_1);
            } if(buyItemNum == 3) {
                Vars.myItem_2++;
                PlayerPrefs.SetInt("myItem_2", Vars.myItem_2);
            } if(buyItemNum == 4) {
                Vars.myItem_3++;
                PlayerPrefs.SetInt("myItem_3", Vars.myItem_3);
            }

            buyItemCancel();
        }
    }

    public void notEnoughGold() {
        isNotEnoughGold = true;
        notEnoughPanel.SetActive(true);
        notEnoughPanel.SendMessage("init", "gold", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// When a continue is pending (continueType not 0) and this panel was not opened from the gold
    /// shop, the lose panel is moved back to the origin and its timer restarted.
    /// </summary>
    public void closeNotEnough() {
        isNotEnoughGold = false;
        notEnoughPanel.SetActive(false);

        if(manager.continueType != 0 && !isGoldShop) {
            manager.losePanel.transform.localPosition = new Vector3(0, 0, 0);
            manager.losePanel.SendMessage("startTimer");
        }
    }

    public void goldShop() {
        AudioManager.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
        isGoldShop = true;
        shopPanel.SetActive(true);
        shopPanel.SendMessage("initGold");
    }

    /// <summary>
    /// Unlike closeNotEnough, this restores the lose panel whenever a continue is pending,
    /// regardless of isGoldShop, which it has just cleared.
    /// </summary>
    public void closeShop() {
        isGoldShop = false;
        shopPanel.SendMessage("hide");
        shopPanel.SetActive(false);

        if(manager.continueType != 0) {
            manager.losePanel.transform.localPosition = new Vector3(0, 0, 0);
            manager.losePanel.SendMessage("startTimer");
        }
    }

    public void showLoading() {
        isLoading = true;
        loadingPanel.SetActive(true);
    }

    public void hideLoading() {
        isLoading = false;
        loadingPanel.SetActive(false);
    }

    /// <summary>
    /// Type 1 selects the "buycomplete" text key; any other value selects "buyfailed".
    /// </summary>
    public void showComplete(int type = 1) {
        AudioManager.Instance.Play(Vars.sound.getSnd("snd_star_2"), 0.5f);
        isComplete = true;
        completePanel.SetActive(true);

        if(type != 1) {
            completePanelTxt.GetComponent<UILocalize>().key = "buyfailed";
        } else {
            completePanelTxt.GetComponent<UILocalize>().key = "buycomplete";
        }
    }

    public void closeComplete() {
        AudioManager.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);

        isComplete = false;
        completePanel.SetActive(false);
    }

    /// <summary>
    /// The pause is delayed 0.3 s so the button animation can play.
    /// </summary>
    void pauseBtnClick(GameObject obj) {
        AudioManager.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
        obj.GetComponent<Animation>().Play("btnAnim");

        Invoke("pause", 0.3f);
    }

    /// <summary>
    /// Closes the buy panel inline instead of calling buyItemCancel, because that would restart the
    /// timer that was just stopped. A pending item is cancelled without a refund of selectItemNum.
    /// </summary>
    public void pause() {
        isPause = true;
        stopTimer();

        if(isBuyItem) {
            buyItemNum = 0;
            isBuyItem = false;
            buyItemScriptPanel.transform.localPosition = new Vector3(1208 * Vars.AppSize, -432, 0);
        }

        if(isUseItem) {
            useItemCancel();
        }

        pausePanel.SetActive(true);
        pausePanel.SendMessage("init");
    }

    /// <summary>
    /// Ignored while the pause panel's exitBtn flag is set; otherwise it hides the panel and
    /// restarts the TIMER countdown.
    /// </summary>
    public void resume() {
        if(pausePanel.GetComponent<Panel_pause>().exitBtn) {
            return;
        }
        isPause = false;
        pausePanel.SetActive(false);
        startTimer();
    }

    /// <summary>
    /// Refused while a shot is in flight or collisions are being checked. It stops the shake added
    /// by shoot, loads the cat bomb bubble with the same level-based sprite number as Start
    /// (41..45) and hides the ready effects.
    /// </summary>
    public void bombReady() {
        if(manager.isFire || manager.isCollCheck) { return; }
        if(bombImg.GetComponent<BombShake>()) { bombImg.GetComponent<BombShake>().shake = 0; }

        isBombReady = true;

        int index = 0;

        if(Vars.bombLevel < 5) { index = 1; }
        else if(Vars.bombLevel < 10) { index = 2; }
        else if(Vars.bombLevel < 15) { index = 3; }
        else if(Vars.bombLevel < 20) { index = 4; }
        else if(Vars.bombLevel < 25) { index = 5; }
        else { index = 5; }
        
        manager.hero.SendMessage("item");
        manager.setCatBomb(index + 40);
        catBombReady.SetActive(false);
        catBombFullEffect.SetActive(false);
        bombImg.fillAmount = 0;
    }

    /// <summary>
    /// Called per shot; it charges the gauge by 1/bombFullCount up to full. With bombFullCount 4,
    /// shots fill 0.25, 0.5, 0.75, 1. Reaching full adds a BombShake component, shows the ready
    /// effects and notifies the hero.
    /// </summary>
    public void shoot() {
        if(bombChargeCount < bombFullCount) {
            bombChargeCount++;
            bombGuage.fillAmount = (float)bombChargeCount / bombFullCount;
            bombImg.fillAmount = bombGuage.fillAmount;

            if(bombChargeCount == bombFullCount) {
                bombImg.gameObject.AddComponent<BombShake>();
                bombImg.GetComponent<BombShake>().shake = 100;
                catBombReady.SetActive(true);
                catBombFullEffect.SetActive(true);
                manager.hero.SendMessage("fullGauge");
            }
        }
    }

    /// <summary>
    /// Resets the charge to zero; the ready effects and shake are cleared separately by bombReady.
    /// </summary>
    public void useBomb() {
        bombChargeCount = 0;
        bombGuage.fillAmount = (float)bombChargeCount / bombFullCount;
        bombImg.fillAmount = bombGuage.fillAmount;
    }

    /// <summary>
    /// Type 0 sets the normal eye and mouth sprites; any other value sets the smile sprites and
    /// snaps the eyes to their rest positions. Type 1 also zeroes the shooter, launcher and manager
    /// shooter rotations and the mouth stretch.
    /// </summary>
    public void shooterFace(int type) {
        string eyes = "eyes";
        string mouth = "mouth";

        if(type != 0) {
            eyes = "smile eyes";
            mouth = "smile mouth";
        }

        for(int i = 0; i < shooterEyes.Length; i++) {
            shooterEyes[i].spriteName = eyes;

            if(type != 0) {
                shooterEyes[i].transform.localPosition = new Vector2(eyesX[i], eyesY[i]);
            }
        }

        if(type == 1) {
            shooter.transform.localEulerAngles = Vector3.zero;
            bubbleShooter.transform.localEulerAngles = Vector3.zero;
            manager.shooter.transform.localEulerAngles = Vector3.zero;
            shooterMouth.transform.localScale = new Vector2(1, 1);
        }

        shooterMouth.spriteName = mouth;
    }

    /// <summary>
    /// Moves the eyes toward the touch and turns the shooter toward the aim point. Both branches
    /// compute the same offset. With Screen.width 768 and AppSize 1, a touch at x 584 gives (584 -
    /// 384) * 1 / 40 = 5, so the eyes shift by (5, 5); at x 184 it gives -5 and a shift of (-5, 5),
    /// so the eyes rise on either side.
    /// </summary>
    public void setShooterEyes(Finger f) {
        float x = 0;        
        int sign = 1;

        if(Screen.width / 2 > f.x) {
            x = (f.x - Screen.width / 2) * (768 * Vars.AppSize / Screen.width) / 40;
        } else {
            x = (f.x - Screen.width / 2) * (768 * Vars.AppSize / Screen.width) / 40;
        }

        if(x < 0) {
            sign = -1;
        } else {
            sign = 1;
        }

        for(int i = 0; i < shooterEyes.Length; i++) {

            shooterEyes[i].transform.localPosition = new Vector2(eyesX[i] + x, eyesY[i] + x * sign);
        }
        // Angle in degrees from the aim point to the shooter. Subtracting 270 rotates the sprites;
        // an aim point straight above gives -90, so the rotation is -360, the same as 0.
        var rad = Mathf.Atan2(shooter.transform.position.y - point.position.y, shooter.transform.position.x - point.position.x);
        var angle = 360 / (2 * Mathf.PI) * rad;

        shooter.transform.localEulerAngles = new Vector3(0, 0, angle - 270);
        bubbleShooter.transform.localEulerAngles = new Vector3(0, 0, angle - 270);
        

        // The mouth stretches vertically by 5% per unit of offset; the offset of 5 above gives a
        // scale of 1.25.
        if(x < 0) { x *= -1; }
        shooterMouth.transform.localScale = new Vector2(1, 1 + x * 0.05f);
    }
    
    /// <summary>
    /// Finds the child sprites named LeftEye, RightEye and Mouth and records the eyes' rest
    /// positions; shooterFace and setShooterEyes need this to have run first.
    /// </summary>
    public void setShooter() {
        shooterEyes = new UISprite[2];
        shooterEyes[0] = shooter.transform.FindChild("LeftEye").GetComponent<UISprite>();
        shooterEyes[1] = shooter.transform.FindChild("RightEye").GetComponent<UISprite>();
        shooterMouth = shooter.transform.FindChild("Mouth").GetComponent<UISprite>();

        eyesX[0] = shooterEyes[0].transform.localPosition.x;
        eyesX[1] = shooterEyes[1].transform.localPosition.x;

        eyesY[0] = shooterEyes[0].transform.localPosition.y;
        eyesY[1] = shooterEyes[1].transform.localPosition.y;
    }

    /// <summary>
    /// Re-enables the counter label and its own object for non-TIMER modes; the parent that
    /// setBottomUI hides in NONE mode stays inactive.
    /// </summary>
    public void modeCountTextActive() {
        if(MissionData.m_type != MissionData.MissionType.TIMER) {
            modeCountTxt.enabled = true;
            modeCountTxt.gameObject.SetActive(true);
        }
    }
}
