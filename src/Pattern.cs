/*
 * Hands out a sequence of integers in order, wrapping to the start and setting the cycled flag.
 * The sequence is parsed from a comma-separated string or is a random ordering of a list's
 * indices. An empty sequence always yields 0.
 */
using System.Collections;

internal class Pattern {
	
	private int[] sequence = new int[0];
	private int index;
	private bool cycled;
	
	public Pattern(string patternString) {
		char[] expr = { ',' };
		string[] splitString = patternString.Split(expr);
		
		sequence = new int[splitString.Length];
		
		for (int i = 0; i < splitString.Length; i++){
			// Each item must parse as a 16-bit integer; surrounding spaces are allowed, but an
			// empty item throws.
			sequence[i] = System.Convert.ToInt16(splitString[i]);
		}
	}

	public Pattern(ArrayList objectArray) {
		
		ArrayList indexArray = new ArrayList();
		for (int i = 0; i < objectArray.Count; i++) {
			indexArray.Add(i);
		}
		
		sequence = new int[indexArray.Count];
		
		for (int i = 0; i < sequence.Length; i++) {
			// Drawing without replacement, so three objects give a shuffle such as 2, 0, 1.
			int rIndex = (int)indexArray[Randomize.Integer(0, indexArray.Count)];
			sequence[i] = rIndex;
			indexArray.Remove(rIndex);
		}
		
	}
	
	public Pattern(){}
	
	public int Next() {
		if (sequence.Length <= 0) return 0;
		int result = sequence[index];
		index++;
		if (index >= sequence.Length) {
			index = 0;
			cycled = true;
		}
		return result;
	}
	
	public bool HasCycled() {
		return cycled;
	}
	
	public void Reset() {
		index = 0;
		cycled = false;
	}
	
}
