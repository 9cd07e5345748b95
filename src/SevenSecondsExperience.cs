/*
 * Holds a fruit-coin flag and a static instance that its private constructor sets.
 */
using UnityEngine;

public class SevenSecondsExperience   {

	public bool isReciveFruitCoin = false;
	public static SevenSecondsExperience instance;
	Transform Playertransfo;
	private SevenSecondsExperience()
	{
		instance=this;
	}
}
