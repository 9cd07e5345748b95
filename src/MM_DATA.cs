/*
 * Keeps the coin balance and the best score in PlayerPrefs under fixed keys. Both read as 0 when
 * unset, and each write is saved at once.
 */
using UnityEngine;

public class MM_DATA  {

	private static string coin = "GAMECOINNUM";
	private static string Socre = "GAMESOCRENNUM";

	public static void SetCoinData(int num)
	{
		PlayerPrefs.SetInt(coin,num);
		PlayerPrefs.Save();
	}

	public static int GetCoinData()
	{
		return 	PlayerPrefs.GetInt(coin,0);
	}

	public static void addCoin(int num)
	{
		// A change that would take the balance to zero or below stores 0, so the balance never
		// goes negative; for example, 5 plus -8 stores 0.
		if(GetCoinData()+num<=0)
		{
			SetCoinData(0);
		}
		else
		{
			SetCoinData(GetCoinData()+num);
		}
		PlayerPrefs.Save();
	}
	public static void SetScoreData(int num)
	{	if(num>GetScoreData())
		{
			PlayerPrefs.SetInt(Socre,num);
			PlayerPrefs.Save();
		}
	}

	public static int GetScoreData()
	{
		return 	PlayerPrefs.GetInt(Socre,0);
	}
}
