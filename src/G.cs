/*
 * Board values shared by the play scripts, in the 768x1280 design units the panels use.
 * Even rows hold cols bubbles and odd rows, shifted right by one radius, one fewer, so 22 radii span
 * the design width. maxX and minX are the right and left limits of a bubble centre (the walls).
 */
public class G {
	public static int rows = 30;
	public static int cols = 11;
	public static float radius = 768f / 22f;
	/// <summary>
	/// Set by GameManager.makeLevel from the stage's line count.
	/// </summary>
	public static float startPosY = 0;
	public static float maxX = radius * (cols - 1);
	public static float minX = -maxX;
	public static float height = 1280;
	/// <summary>
	/// Degrees above the horizontal; the cannon sprite stops at 70.5 degrees from vertical, the same line.
	/// </summary>
	public static float shootingMinAngle = 19.5f;
	/// <summary>
	/// Units per FixedUpdate. Kept under (2*0.85 - 2/sqrt(3)) * radius so a shot stopped by the hit test
	/// is always nearer to an empty cell than to the bubble it hit.
	/// </summary>
	public static float bubbleSpeed = 18;
}
