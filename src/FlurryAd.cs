/// <summary>
/// Plain class, on no GameObject: Game creates it as Game.flurryAd.
/// </summary>
public class FlurryAd
{
	public void ShowAd ()
	{
		internalAMW.ShowFlurryAd();
	}
}
