/*
 * Places the aiming dots from the stored cannon angle and marks where the line ends. setAngle
 * steps the dots outward 42 units at a time and mirrors x at the G.maxX and G.minX bounds. It tests each
 * dot against every bubble in _grid through IsCollidingOthers. Dots after the first hit are
 * hidden. check, useGuide and useGuideCancel re-run setAngle after changing how many dots may
 * show.
 */
using UnityEngine;

public class CannonScript : MonoBehaviour
{
	public UISprite [] points;
	public BubbleGrid _grid;
	private float posX, posY;
	private float curAngle;
	bool isItem = false;
	/// <summary>
	/// Dots at or past this index stay disabled; useGuide raises it to the whole array.
	/// </summary>
	private int firstShowNum = 8;
	public Transform shooterTran;

	/// <summary>
	/// Vertical offset from dot space to bubble space in the collision test; isBattle raises it to
	/// 520.
	/// </summary>
	float yOffset = 320;


	void Start ()
	{
		for (int i =0; i<points.Length; i++)
		{
			if(i>=firstShowNum)
			{
				points[i].enabled = false;
			}
		}
		setAngle (curAngle);
	}
	public void check()
	{
		setAngle (curAngle);
	}

	public void useGuide()
	{
		firstShowNum = points.Length;
		isItem = true;
		setAngle (curAngle);
	}

	public void useGuideCancel()
	{
		firstShowNum = 8;
		for (int i =0; i<points.Length; i++)
		{
			if(i>=firstShowNum)
			{
				points[i].enabled = false;
			}
		}
		isItem = false;
		setAngle (curAngle);
	}
	public void isBattle()
	{
		yOffset = 520;
	}

	public void setPointImg(int num)
	{
		string img = "line_bubble_1";
		switch(num)
		{
		case 1: img = "line_bubble_1"; break;
		case 2: img = "line_bubble_2"; break;
		case 3: img = "line_bubble_3"; break;
		case 4: img = "line_bubble_4"; break;
		case 5: img = "line_bubble_5"; break;
		case 6: img = "line_bubble_6"; break;
		case 7: img = "line_bubble_7"; break;
		case 8: img = "line_bubble_8"; break;
		}
		for (int i =0; i<points.Length; i++)
		{
			points[i].spriteName = img;
		}
	}


	
	public void setAngle (float a)
	{
		curAngle = a;
		// Adding 90 makes angle 0 point straight up, so dot i lands near (0, 42*(i+1)).
		float curRadian = (curAngle + 90) * (3.1415f / 180);
		float tempX = 0;
		posX = 0;
		posY = 0;
		bool isCheck = false;
		int ms = 100;
		if(isItem)
		{
			ms = 50;
		}
		for (int i =0; i<firstShowNum; i++)
		{
			if(isCheck)
			{
				points[i].enabled = false;
			}
			else
			{
				points[i].enabled = true;
				points[i].spriteName = "ingame_line_1";
				posX += 42 * Mathf.Cos (curRadian);
				posY += 42 * Mathf.Sin (curRadian);
				tempX = posX;
				if(posX > G.maxX)
				{
					// Reflects the overshoot inward, e.g. 10 past G.maxX is drawn 10 inside it.
					tempX = G.maxX - (posX-G.maxX);
					posY -= 5 * Mathf.Sin (curRadian);
				}
				if(posX < G.minX)
				{
					tempX = G.minX - (posX-G.minX);
					posY -= 5 * Mathf.Sin (curRadian);
				}
				points[i].transform.localPosition = new Vector3 (tempX, posY, 0);
				// Tests a point shifted down by yOffset plus ms, e.g. 320+100 = 420, or 370 with the
				// guide item.
				if (IsCollidingOthers (new Vector3(tempX, posY-yOffset - ms), 0.8f))
				{
					isCheck = true;
					points[i].spriteName = "ingame_line_2";
					points[i].transform.localEulerAngles = new Vector3(0, 0, posX < G.minX || posX > G.maxX ? -shooterTran.localEulerAngles.z : shooterTran.localEulerAngles.z);
				}
				else if( i == firstShowNum - 1)
				{
					points[i].spriteName = "ingame_line_2";
					points[i].transform.localEulerAngles = new Vector3(0, 0, posX < G.minX || posX > G.maxX ? -shooterTran.localEulerAngles.z :  shooterTran.localEulerAngles.z);
				}
			}
			
		}
	}

	/// <summary>
	/// Returns true at the first occupied cell within range; empty cells are skipped.
	/// </summary>
	public  bool IsCollidingOthers(Vector3 shooterPosition, float epsilon) {
		for(int row = G.rows-1; row >= 0; row--) {
			for (int i = 0; i < G.cols; i++) {
				var item = _grid.Get(row, i);
				if(item != null) {
					var bubblePosition = item.transform.localPosition;
					if (IsCloseEnough(shooterPosition, bubblePosition, epsilon ) ) {
						return true;
					}
				}
			}
		}
		return false;
	}

	
	private bool IsCloseEnough(Vector3 pos1, Vector3 pos2, float collisionEpsilon)
	{
		var dx = pos1.x - pos2.x;
		// Shifts the comparison a further 70 down in y.
		var dy = pos1.y - pos2.y - 70;
		var distSq = dx * dx + dy * dy;
		// Squared comparison: a hit means distance at most 2*G.radius*epsilon.
		var radSq = 2 * G.radius * collisionEpsilon * (2 * G.radius * collisionEpsilon);
		
		if ( distSq <= radSq) {
			return true;
		}
		return false;
	}

	public void SetActiveLine(bool active)
	{
		gameObject.SetActive (active);
	}

	public bool GuideItemCheck()
	{
		return isItem;
	}
}
