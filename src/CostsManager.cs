/*
 * Keeps the player's cash in PlayerPrefs under "TotalCash".
 */
using UnityEngine;

public static class CostsManager
{
	const string CashKey = "TotalCash";

	public static int GetAvaliableCash ()
	{
		// An unset key reads as 0, so a new player starts with no cash.
		return PlayerPrefs.GetInt (CashKey, 0);
	}

	public static void AddCash (int amount)
	{
		PlayerPrefs.SetInt (CashKey, GetAvaliableCash () + amount);
	}

	public static void DeductCash (int amount)
	{
		// No lower bound is applied: 30 minus 50 stores -20.
		PlayerPrefs.SetInt (CashKey, GetAvaliableCash () - amount);
	}
}
