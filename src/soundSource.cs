/*
 * Holds the game's audio clips as serialized fields and gives them out by string key. On Awake the
 * component stores itself in Vars.sound and marks its GameObject to survive scene loads, so other
 * scripts reach it through Vars.sound. getSnd compares the requested name with each key in turn
 * and returns the clip stored in the field of that name. Any name it does not know returns
 * snd_shoot. Keys are case-sensitive: "snd_Clear" and
 * "snd_char_clear" are distinct entries.
 */
using UnityEngine;

public class soundSource : MonoBehaviour {
	/// <summary>
	/// Clips are assigned on the component; any left empty stay null and getSnd then returns null
	/// for that key.
	/// </summary>
	public AudioClip snd_shoot;
	public AudioClip snd_collision;
	public AudioClip snd_rebound;
	public AudioClip snd_chain;
	public AudioClip snd_unchain;
	public AudioClip snd_star_1;
	public AudioClip snd_star_2;
	public AudioClip snd_star_3;
	public AudioClip snd_fire;
	public AudioClip snd_rainbow;
	public AudioClip snd_thunder;
	public AudioClip snd_change;
	public AudioClip snd_btn;
	public AudioClip snd_win;
	public AudioClip snd_lose;
	public AudioClip snd_Clear;
	public AudioClip snd_Failed;
	public AudioClip snd_page;
	public AudioClip snd_cat;
	public AudioClip snd_danger;
	public AudioClip snd_pong;
	public AudioClip snd_slot;
	public AudioClip snd_ice;
	public AudioClip snd_bug;
	public AudioClip snd_timeLeft;

	/// <summary>
	/// Music clips share the same lookup, under the keys "bgm_main" and "bgm_play".
	/// </summary>
	public AudioClip bgm_main;
	public AudioClip bgm_play;

	public AudioClip snd_box;
	public AudioClip snd_boom;



	//캐릭터
	public AudioClip snd_char_item_rainbow;
	public AudioClip snd_char_item_fireball;
	public AudioClip snd_char_item_thunder;
	public AudioClip snd_char_gold_crong;
	public AudioClip snd_char_gold_harry;
	public AudioClip snd_char_heart;
	public AudioClip snd_char_gift;
	public AudioClip snd_char_stage;
	public AudioClip snd_char_roulette;
	public AudioClip snd_char_pororotv;
	public AudioClip snd_char_ingameitem;
	public AudioClip snd_char_clear;
	public AudioClip snd_char_clear2;
	public AudioClip snd_char_gamestart;
	public AudioClip snd_char_gamestart2;
	public AudioClip snd_fail;
	public AudioClip snd_fail2;

	/// <summary>
	/// Timer clips, looked up as "snd_timer" and "snd_longtimer".
	/// </summary>
	public AudioClip snd_timer;
	public AudioClip snd_longtimer;

	public AudioClip snd_char_clearstar1;
	public AudioClip snd_char_clearstar2;
	public AudioClip snd_char_clearstar3;

	public AudioClip snd_char_happy;
	public AudioClip snd_char_dance1;
	public AudioClip snd_char_dance2;
	public AudioClip snd_char_dance3;
	public AudioClip snd_char_pettyball1;
	public AudioClip snd_char_pettyball2;
	public AudioClip snd_char_pettyball3;
	public AudioClip snd_char_saveharry;

	public AudioClip snd_char_hellow;
	public AudioClip snd_char_thumb;
	public AudioClip snd_char_failball;
	public AudioClip snd_char_exit;


	public AudioClip snd_char_roul_present;
	public AudioClip snd_char_gift_present;

	public AudioClip snd_levelup;
	public AudioClip snd_levelup_crong;
	public AudioClip snd_char_ingameexit;

	/// <summary>
	/// Reached through the keys "snd_hole1" to "snd_hole4".
	/// </summary>
	public AudioClip snd_hole1;
	public AudioClip snd_hole2;
	public AudioClip snd_hole3;
	public AudioClip snd_hole4;

	void Awake () {
		// If a second soundSource wakes, it replaces this one in Vars.sound, since the latest
		// Awake wins. DontDestroyOnLoad keeps the clips alive across scene changes.
		Vars.sound = GetComponent<soundSource>();
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
	}
	
	void Update () {
	}

	public AudioClip getSnd(string name) {
		// snd_shoot is the fallback for unknown names. Every test runs with no early return, but
		// the keys are distinct, so at most one assignment takes effect.
		AudioClip result = snd_shoot;

		if(name == "snd_shoot") result = snd_shoot;
		if(name == "snd_collision") result = snd_collision;
		if(name == "snd_rebound") result = snd_rebound;
		if(name == "snd_chain") result = snd_chain;
		if(name == "snd_unchain") result = snd_unchain;
		if(name == "snd_star_1") result = snd_star_1;
		if(name == "snd_star_2") result = snd_star_2;
		if(name == "snd_star_3") result = snd_star_3;
		if(name == "snd_fire") result = snd_fire;
		if(name == "snd_rainbow") result = snd_rainbow;
		if(name == "snd_thunder") result = snd_thunder;
		if(name == "snd_btn") result = snd_btn;
		if(name == "snd_win") result = snd_win;
		if(name == "snd_lose") result = snd_lose;
		if(name == "snd_Clear") result = snd_Clear;
		if(name == "snd_Failed") result = snd_Failed;
		if(name == "snd_page") result = snd_page;
		if(name == "snd_cat") result = snd_cat;
		if(name == "snd_danger") result = snd_danger;
		if(name == "snd_pong") result = snd_pong;
		if(name == "snd_slot") result = snd_slot;
		if(name == "snd_bug") result = snd_bug;
		if(name == "snd_timeLeft") result = snd_timeLeft;
		if(name == "snd_ice") result = snd_ice;

		// Music keys follow the same rule: key text equals field name.
		if(name == "bgm_main") result = bgm_main;
		if(name == "bgm_play") result = bgm_play;

		if(name == "snd_box") result = snd_box;
		if(name == "snd_boom") result = snd_boom;


		//캐릭터
		if(name == "snd_change") result = snd_change;

		if(name == "snd_hole1") result = snd_hole1;
		if(name == "snd_hole2") result = snd_hole2;
		if(name == "snd_hole3") result = snd_hole3;
		if(name == "snd_hole4") result = snd_hole4;

		// Character keys map one-to-one onto the same-named fields above.
		if(name == "snd_char_item_rainbow") result = snd_char_item_rainbow;
		if(name == "snd_char_item_fireball") result = snd_char_item_fireball;
		if(name == "snd_char_item_thunder") result = snd_char_item_thunder;
		if(name == "snd_char_gold_crong") result = snd_char_gold_crong;
		if(name == "snd_char_gold_harry") result = snd_char_gold_harry;
		if(name == "snd_char_heart") result = snd_char_heart;
		if(name == "snd_char_gift") result = snd_char_gift;
		if(name == "snd_char_stage") result = snd_char_stage;
		if(name == "snd_char_roulette") result = snd_char_roulette;
		if(name == "snd_char_pororotv") result = snd_char_pororotv;
		if(name == "snd_char_ingameitem") result = snd_char_ingameitem;
		if(name == "snd_char_clear") result = snd_char_clear;
		if(name == "snd_char_clear2") result = snd_char_clear2;
		if(name == "snd_char_gamestart") result = snd_char_gamestart;
		if(name == "snd_char_gamestart2") result = snd_char_gamestart2;
		if(name == "snd_fail") result = snd_fail;
		if(name == "snd_fail2") result = snd_fail2;

		if(name == "snd_timer") result = snd_timer;
		if(name == "snd_longtimer") result = snd_longtimer;

		if(name == "snd_char_clearstar1") result = snd_char_clearstar1;
		if(name == "snd_char_clearstar2") result = snd_char_clearstar2;
		if(name == "snd_char_clearstar3") result = snd_char_clearstar3;

		if(name == "snd_char_dance1") result = snd_char_dance1;
		if(name == "snd_char_dance2") result = snd_char_dance2;
		if(name == "snd_char_dance3") result = snd_char_dance3;
		if(name == "snd_char_pettyball1") result = snd_char_pettyball1;
		if(name == "snd_char_pettyball2") result = snd_char_pettyball2;
		if(name == "snd_char_pettyball3") result = snd_char_pettyball3;
		if(name == "snd_char_happy") result = snd_char_happy;

		if(name == "snd_char_saveharry") result = snd_char_saveharry;

		if(name == "snd_char_hellow") result = snd_char_hellow;
		if(name == "snd_char_thumb") result = snd_char_thumb;
		if(name == "snd_char_failball") result = snd_char_failball;
		if(name == "snd_char_exit") result = snd_char_exit;

		if(name == "snd_char_roul_present") result = snd_char_roul_present;
		if(name == "snd_char_gift_present") result = snd_char_gift_present;

		if(name == "snd_levelup") result = snd_levelup;
		if(name == "snd_levelup_crong") result = snd_levelup_crong;

		if(name == "snd_char_ingameexit") result = snd_char_ingameexit;
		
		

		// Can be null when the matched field, or snd_shoot as the fallback, was never assigned.
		return result;
	}
}
