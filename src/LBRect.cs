/*
 * The board's bounds: x is the left edge, y the ceiling, as GameManager builds it from its ceiling sprite.
 */
public struct LBRect {
	public float x;
	public float y;
	public float width;
	public float height;

	public LBRect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}
