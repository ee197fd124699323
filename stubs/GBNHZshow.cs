// Stand-in for the ad service's interstitial: ShowNow prints that an ad was shown; no ad network is reached.
public class GBNHZshow
{
	public static readonly GBNHZshow Instance = new GBNHZshow();

	public void ShowNow()
	{
		System.Console.WriteLine("Ad shown");
	}
}
