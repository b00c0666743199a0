/*
 * Takes 1000 samples from Randomize.Integer(0,9), stores the current millisecond with each one,
 * then prints every pair.
 */
using UnityEngine;

class NullTester : MonoBehaviour {
	void Awake() {
		int[] numbers = new int[1000];
		int[] ticks = new int[1000];
		for(int i = 0; i < 1000; i++) {
			numbers[i] = Randomize.Integer(0,9);
			ticks[i] = System.DateTime.Now.Millisecond;
		}
			
		for(int i = 0; i < 1000; i++) {
			print("MS:" + ticks[i] + " RND:" + numbers[i]);
		}
	}
}
