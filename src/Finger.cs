/*
 * A touch point in screen pixels, handed from GameManager's input check to the aiming code.
 */
public class Finger {
	public float x;
	public float y;
}
