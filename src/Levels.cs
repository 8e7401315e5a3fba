using UnityEngine;

/*
 * Loads stage Vars.stage from Resources/levels into the statics the play scene reads. A stage block in
 * the data is "#N", its mission JSON [mode, count, target, count], its star JSON [3 scores], then one
 * line of space-separated level codes per row (as Bubble.setImg reads them; missing cells are 0).
 * The line, bubble and ladybug counts are taken from the map.
 */
public class Levels : Singleton<Levels> {

	public static int[,] bubbls;
	public static int totalLine;
	public static string mission;
	public static string star;
	public static int bubbleCount;
	public static int ladybugCount;

	static string[] lines;

	public void Load() {
		if (lines == null) {
			lines = Resources.Load<TextAsset>("levels").text.Replace("\r", "").Split('\n');
		}
		int start = System.Array.IndexOf(lines, "#" + Vars.stage);
		mission = lines[start + 1];
		star = lines[start + 2];

		bubbls = new int[G.rows, G.cols];
		totalLine = 0;
		bubbleCount = 0;
		ladybugCount = 0;
		for (int row = 0; start + 3 + row < lines.Length; row++) {
			string line = lines[start + 3 + row];
			if (line == "" || line.StartsWith("#")) {
				break;
			}
			string[] codes = line.Split(' ');
			for (int col = 0; col < codes.Length; col++) {
				int code = int.Parse(codes[col]);
				bubbls[row, col] = code;
				if (code == 0) {
					continue;
				}
				totalLine = row + 1;
				if (code == (int)Bubble.Type.TARGET) {
					ladybugCount++;
				}
				// Thorns and empty (Null) cells are not counted as bubbles.
				if (code != (int)Bubble.Type.Null && (code < (int)Bubble.Type.THORN_L || code > (int)Bubble.Type.THORN_MR)) {
					bubbleCount++;
				}
			}
		}
	}
}
