using UnityEngine;
using System.Collections.Generic;

/*
 * The cells of the board, [G.rows, G.cols], row 0 under the ceiling. A cell holds the Bubble placed
 * there or null; cells off the board read as null.
 */
public class BubbleGrid : MonoBehaviour {

	/// <summary>
	/// Turns a time bomb gains when the player continues after a bomb went off.
	/// </summary>
	int continueBombTurns = 5;

	Bubble[,] cells = new Bubble[G.rows, G.cols];

	public Bubble Get(int row, int col) {
		if (row < 0 || row >= G.rows || col < 0 || col >= G.cols) {
			return null;
		}
		return cells[row, col];
	}

	public Bubble Get(Index idx) {
		return Get(idx.row, idx.col);
	}

	public void Set(int row, int col, Bubble bubble) {
		cells[row, col] = bubble;
	}

	public void Set(Index idx, Bubble bubble) {
		Set(idx.row, idx.col, bubble);
	}

	public void Remove(Index idx) {
		cells[idx.row, idx.col] = null;
	}

	// Puts every bubble back on its cell under the (moved) ceiling.
	public void Recalculate(LBRect rect) {
		for (int i = 0; i < G.rows; i++) {
			for (int j = 0; j < G.cols; j++) {
				if (cells[i, j] != null) {
					cells[i, j].transform.localPosition = Misc.IndexToPosition(rect, new Index(i, j), 0);
				}
			}
		}
	}

	/// <summary>
	/// The plain colours (1-8) still on the board, iced and bomb bubbles by their colour.
	/// </summary>
	public List<Bubble.Type> GetAllUniqueTypes() {
		List<Bubble.Type> types = new List<Bubble.Type>();
		for (int i = 0; i < G.rows; i++) {
			for (int j = 0; j < G.cols; j++) {
				if (isColor(cells[i, j]) && !types.Contains(cells[i, j].type)) {
					types.Add(cells[i, j].type);
				}
			}
		}
		return types;
	}

	public bool checkMatch(Bubble.Type type) {
		for (int i = 0; i < G.rows; i++) {
			for (int j = 0; j < G.cols; j++) {
				if (cells[i, j] != null && cells[i, j].type == type) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The bubble a slime at idx turns into slime: the plain colour bubble on its left, else null.
	/// </summary>
	public Bubble getSlimeBubble(Index idx) {
		Bubble bub = Get(idx.row, idx.col - 1);
		if (isColor(bub) && !bub.isBomb && !bub.isIce) {
			return bub;
		}
		return null;
	}

	public void addBombCount() {
		for (int i = 0; i < G.rows; i++) {
			for (int j = 0; j < G.cols; j++) {
				Bubble bub = cells[i, j];
				if (bub != null && bub.isBomb) {
					bub.bombCount += continueBombTurns;
					bub.bombTxt.text = bub.bombCount.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Bubbles still to clear: thorns never fall and empty (Null) cells are not bubbles.
	/// </summary>
	public int InvalidBubbleCount {
		get {
			int count = 0;
			for (int i = 0; i < G.rows; i++) {
				for (int j = 0; j < G.cols; j++) {
					if (cells[i, j] != null && !cells[i, j].isThorn && cells[i, j].type != Bubble.Type.Null) {
						count++;
					}
				}
			}
			return count;
		}
	}

	bool isColor(Bubble bub) {
		return bub != null && bub.type >= Bubble.Type.Color1 && bub.type <= Bubble.Type.Color8;
	}
}
