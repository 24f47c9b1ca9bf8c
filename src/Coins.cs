/*
 * Keeps one lazily created coin balance, read from GameContext once; adding and spending start from
 * GameContext's current balance, adding clamps to maxCoins, and both write back.
 */
using UnityEngine;

public class Coins 
{
	private static Coins instance;
	private int currentCoins = zenveLix.Cs.Singleton<GameContext>.Instance.coin;
	private int maxCoins = 99999;
	
	public static Coins Instance
	{
		get
		{
			if (instance == null) {
				instance = new Coins();
			}
			return instance;
		}
	}
	
	public void AddCoins(int count) {
		currentCoins = zenveLix.Cs.Singleton<GameContext>.Instance.coin + count;
		// Example: 99990 plus 20 clamps to 99999.
		if (currentCoins > maxCoins) {
			currentCoins = maxCoins;
		}
		SaveCoins();
	} 
	
	public bool CostCoins(int count) {
		int balance = zenveLix.Cs.Singleton<GameContext>.Instance.coin - count;
		// Cost 80 against 50 gives -30: refused, balance unchanged.
		if (balance < 0) {
			return false;
		}
		else {
			currentCoins = balance;
			SaveCoins();
			return true;
		}
	}
	
	public void SaveCoins() {
		zenveLix.Cs.Singleton<GameContext>.Instance.coin = currentCoins;
	}
}
