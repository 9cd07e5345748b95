/*
 * Random yes/no test: true when a uniform 0–1 draw is at or below probability, so a probability of
 * 1 always passes.
 */
using UnityEngine;

public class Probability
{
		public Probability ()
		{
		}

		public static bool isOK (float probability)
		{
				if (Random.Range (0.0f, 1.0f) <= probability) {
						return true;
				} else {
						return false;
				}
		}
	
}
