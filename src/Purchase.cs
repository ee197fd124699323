/*
 * Holds one bus's shop data and keeps ownership, colours and upgrade levels in PlayerPrefs under
 * keys built from number, so Initializate must run before the buy methods.
 */
using UnityEngine;

[System.Serializable]
public struct Purchase
{
	[HideInInspector]
	public int number;
	public int price;
	public int ridePrice;
	public int colorPrice;
	public int maxSpeed;
	public Material[] colors;
	public Color[] shopColors;

	//Flags
	public bool isBought;
	public		bool[] boughtColors;

	//Iterators
	public		int iterSpeed;
	public		int iterControl;
	[HideInInspector]
	public int selectedColor;

	public void Initializate(int _number)
	{
		number = _number;

		// Bus 0 counts as owned without any saved key.
		if (number == 0)
			isBought = true;

		boughtColors = new bool[colors.Length];
		// colors needs at least one entry; colour 0 is always owned, so saved flags are read from
		// index 1.
		boughtColors [0] = true;

		for (int i = 1; i < colors.Length; i++)
			boughtColors[i] =  PlayerPrefs.GetInt("Bus"+number+"_color"+i) == 1;

		selectedColor = PlayerPrefs.GetInt("Bus"+number+"_selectedColor");

		if (!isBought)
			isBought  = PlayerPrefs.GetInt("CarBought"+number) == 1;
		
		iterSpeed = PlayerPrefs.GetInt ("Speed" + number);
		iterControl = PlayerPrefs.GetInt ("Control" + number);
	}

	public void BuyBus()
	{
		isBought = true;
		PlayerPrefs.SetInt("CarBought" + number, 1);
	}

	public void BuyColor(int colorNumber)
	{
		boughtColors [colorNumber] = true;
		PlayerPrefs.SetInt ("Bus" + number + "_color" + colorNumber, 1);
		// The selection changes only in memory here; it is loaded from PlayerPrefs but not saved
		// by this method.
		selectedColor = colorNumber;
	}
}
