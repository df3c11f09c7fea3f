// Stand-in for the Google Mobile Ads plug-in: an ad with an ad unit id loads; shown, it prints.
using System;

namespace GoogleMobileAds.Api;

public class AdRequest
{
    public class Builder
    {
        public AdRequest Build() => new AdRequest();
    }
}

public class AdSize
{
    public static readonly AdSize SmartBanner = new AdSize();
}

public enum AdPosition
{
    Top
}

public class Reward
{
}

public class BannerView
{
    private readonly string adUnitId;
    private readonly AdPosition position;

    public BannerView(string adUnitId, AdSize adSize, AdPosition position) => (this.adUnitId, this.position) = (adUnitId, position);

    /// <summary>
    /// Does nothing here, while the plug-in's banner requests an ad.
    /// </summary>
    public void LoadAd(AdRequest request)
    {
    }

    public void Show() => Console.WriteLine($"Banner {adUnitId} shown at the {position}");

    public void Hide() => Console.WriteLine($"Banner {adUnitId} hidden");
}

public class InterstitialAd
{
    private readonly string adUnitId;
    private bool loaded;

    public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

    /// <summary>
    /// Loads at once for any non-empty id, where the plug-in loads asynchronously and can fail.
    /// </summary>
    public void LoadAd(AdRequest request) => loaded = !string.IsNullOrEmpty(adUnitId);

    public bool IsLoaded() => loaded;

    public void Show()
    {
        if (!loaded) return;
        loaded = false;
        Console.WriteLine($"Interstitial {adUnitId} shown");
    }
}

public class RewardBasedVideoAd
{
    public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

    private string loadedAdUnitId;

    public event EventHandler<Reward> OnAdRewarded;

    public void LoadAd(AdRequest request, string adUnitId) => loadedAdUnitId = string.IsNullOrEmpty(adUnitId) ? null : adUnitId;

    public bool IsLoaded() => loadedAdUnitId != null;

    // Watched to the end, so it rewards.
    public void Show()
    {
        if (loadedAdUnitId == null) return;
        Console.WriteLine($"Rewarded video {loadedAdUnitId} shown");
        loadedAdUnitId = null;
        OnAdRewarded?.Invoke(this, new Reward());
    }
}
