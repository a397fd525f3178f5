// Stand-in for the ad service: each banner and interstitial call is printed with its ad unit id.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
            Print("request");
        }

        public void LoadAd(AdRequest request)
        {
            Print("load");
        }

        public void Show()
        {
            Print("show");
        }

        public void Hide()
        {
            Print("hide");
        }

        public void Destroy()
        {
            Print("destroy");
        }

        void Print(string what)
        {
            Console.WriteLine("Ad: banner " + adUnitId + " at " + position + ": " + what);
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            Print("request");
        }

        public void LoadAd(AdRequest request)
        {
            // Loading succeeds at once in this stub; the real SDK loads over the network and may
            // fail, so IsLoaded can stay false there.
            loaded = true;
            Print("load");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Print("show");
        }

        public void Destroy()
        {
            loaded = false;
            Print("destroy");
        }

        void Print(string what)
        {
            Console.WriteLine("Ad: interstitial " + adUnitId + ": " + what);
        }
    }
}
