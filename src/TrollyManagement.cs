/*
 * Holds fixed per-level tables and has no behaviour of its own. levelPath and propsPosition have
 * one row for each of 20 levels. levelTimer has five identical rows of 20 values, and extraTime
 * has three rows of 20, the second and third being identical.
 */
using UnityEngine;

public class TrollyManagement : MonoBehaviour {
	
	
	public GameObject[] bg;

	/// <summary>
	/// Three one-element offset rows; the first differs from the other two only in y.
	/// </summary>
	public Vector3[][] arrowDistance = new Vector3 [][]{
		new Vector3[1]{new Vector3(0,1.7f,-.6f)}, 
		new Vector3[1]{new Vector3(0,1.62f,-.6f)},
		new Vector3[1]{new Vector3(0,1.62f,-.6f)}};


	/// <summary>
	/// Rows hold two or three entries each, and rows 10 to 19 repeat rows 0 to 9 in order.
	/// </summary>
	public int[][] levelPath = new int[20][]{
	                              	new int[3]{0,1,3},		new int[3]{0,2,4},		new int[3]{3,4,1},		new int[2]{3,5},
	                              	new int[2]{3,5},		new int[3]{0,1,3},		new int[3]{0,2,4},		new int[3]{1,2,3},
	                              	new int[2]{4,5},		new int[2]{0,5},
	                              	new int[3]{0,1,3},		new int[3]{0,2,4},		new int[3]{3,4,1},		new int[2]{3,5},
	                              	new int[2]{3,5},		new int[3]{0,1,3},		new int[3]{0,2,4},		new int[3]{1,2,3}, 
	                              	new int[2]{4,5},		new int[2]{0,5}												
	                              	};

	/// <summary>
	/// Row i holds the single value i.
	/// </summary>
	public int[][] propsPosition = new int[20][]{
		new int[1]{0},new int[1]{1},
		new int[1]{2},new int[1]{3},new int[1]{4},
		new int[1]{5},new int[1]{6},new int[1]{7},
		new int[1]{8},new int[1]{9},
		new int[1]{10},new int[1]{11},new int[1]{12},
		new int[1]{13},new int[1]{14},
		new int[1]{15},new int[1]{16},new int[1]{17},
		new int[1]{18},new int[1]{19},
	};
	
	public int[,] levelTimer = new int[5,20]{
		{50,40,25,120,100,40,40,40,60,60,25,50,50,90,120,40,45,40,60,100},
		{50,40,25,120,100,40,40,40,60,60,25,50,50,90,120,40,45,40,60,100},
		{50,40,25,120,100,40,40,40,60,60,25,50,50,90,120,40,45,40,60,100},
		{50,40,25,120,100,40,40,40,60,60,25,50,50,90,120,40,45,40,60,100},
		{50,40,25,120,100,40,40,40,60,60,25,50,50,90,120,40,45,40,60,100}
	};
	
	/// <summary>
	/// In the first row each value appears twice, falling in steps of 5 from 50 to 5 across the 20
	/// columns.
	/// </summary>
	public int[,] extraTime = new int[3,20]{
		{50,50,45,45,40,40,35,35,30,30,25,25,20,20,15,15,10,10,5,5},
		{25,25,22,22,20,20,16,16,15,15,12,12,10,10,7,7,5,5,5,5},	
		{25,25,22,22,20,20,16,16,15,15,12,12,10,10,7,7,5,5,5,5},
	};
}
