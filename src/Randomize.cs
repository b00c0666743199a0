/*
 * Wraps one shared System.Random. Integer excludes its upper bound, so Integer(0, 3) returns 0, 1
 * or 2. Float scales a random fraction from 0 to 1 across the range from start to end.
 */
using System;

internal class Randomize {
	
	public static Random randomSeed = new Random();
	
	public static int Integer(int startNumber, int endNumber) {
		return randomSeed.Next(startNumber, endNumber);
	}
	
	public static float Float(float startNumber, float endNumber) {
		return startNumber + ((endNumber - startNumber) * Convert.ToSingle(randomSeed.NextDouble()));
	}
	
}
