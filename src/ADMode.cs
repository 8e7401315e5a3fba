/*
 * The two reward-video networks ADManager can show: AdColony (rewards gold) and Unity Ads (rewards
 * a heart).
 */
public enum ADMode {
	Adcoloy,
	UnityAD
}
