/*
 * A cell of the bubble grid: row counted down from the ceiling, column from the left wall.
 */
public struct Index {
	public int row;
	public int col;

	public Index(int row, int col) {
		this.row = row;
		this.col = col;
	}
}
