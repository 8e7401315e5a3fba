using UnityEngine;

/*
 * Hex-grid maths of the board: row 0 hangs under the ceiling, rows are sqrt(3) radii apart going down,
 * and odd rows are shifted right by one radius.
 */
public class Misc {

	public static Vector3 IndexToPosition(LBRect rect, Index idx, int z) {
		float x = rect.x + G.radius + idx.col * 2 * G.radius;
		if (idx.row % 2 != 0) {
			x += G.radius;
		}
		float y = rect.y - G.radius - idx.row * Mathf.Sqrt(3) * G.radius;
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// The board cell nearest to pos. The point lies between two row lines, so the nearest cell is the
	/// nearer of the two rows' nearest cells.
	/// </summary>
	public static Index PositionToIndex(LBRect rect, Vector3 pos) {
		int upper = Mathf.FloorToInt((rect.y - G.radius - pos.y) / (Mathf.Sqrt(3) * G.radius));
		Index best = new Index(0, 0);
		float bestDist = -1;
		for (int i = upper; i <= upper + 1; i++) {
			int row = Mathf.Clamp(i, 0, G.rows - 1);
			float shift = row % 2 == 1 ? G.radius : 0;
			int col = Mathf.RoundToInt((pos.x - rect.x - G.radius - shift) / (2 * G.radius));
			col = Mathf.Clamp(col, 0, row % 2 == 1 ? G.cols - 2 : G.cols - 1);
			Index idx = new Index(row, col);
			Vector3 p = IndexToPosition(rect, idx, 0);
			float dist = (p.x - pos.x) * (p.x - pos.x) + (p.y - pos.y) * (p.y - pos.y);
			if (bestDist < 0 || dist < bestDist) {
				bestDist = dist;
				best = idx;
			}
		}
		return best;
	}

	/// <summary>
	/// The six cells around idx, clockwise from the upper left; some may lie off the board.
	/// </summary>
	public static Index[] GetNeighbours(Index idx) {
		int shift = idx.row % 2 == 1 ? 1 : 0;
		return new Index[] {
			new Index(idx.row - 1, idx.col - 1 + shift),
			new Index(idx.row - 1, idx.col + shift),
			new Index(idx.row, idx.col + 1),
			new Index(idx.row + 1, idx.col + shift),
			new Index(idx.row + 1, idx.col - 1 + shift),
			new Index(idx.row, idx.col - 1),
		};
	}
}
