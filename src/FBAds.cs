/*
 * Loads and shows banner, interstitial and rewarded-video ads through the AudienceNetwork library
 * from one persistent component. Awake keeps the first instance across scene loads and destroys
 * later copies. Start requests each ad type whose placement ID is not empty. Interstitials and
 * rewarded videos are shown only after their load callback sets a ready flag, and every show or
 * failed show requests a fresh ad, so the next ad loads in the background. OnDestroy disposes any
 * ad objects still held.
 */
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;
using AudienceNetwork.Utility;

public class FBAds : MonoBehaviour
{
    private InterstitialAd interstitialAd;
    private AdView adView;
    private RewardedVideoAd rewardedVideoAd;


    /// <summary>
    /// These flags are set only by the load callbacks and cleared when the ad is shown, so Show is
    /// called only on an ad that reported loading.
    /// </summary>
    private bool isInterstitialLoaded;
    private bool isRewardvideoLoaded;

    /// <summary>
    /// When set, each placement ID gets a fixed prefix before the ad object is created.
    /// </summary>
    public bool istest_ad;

    public string Bannerid;
    public string Interstitialid;
    public string Rewardvideoid;

    public static FBAds instance;

    void Awake()
    {
        // This runs before the duplicate check, so a second copy is also marked persistent and is
        // then destroyed.
        DontDestroyOnLoad(this);
       

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {

        if (!Bannerid.Equals(string.Empty))
        {
            LoadBanner();

        }
        if (!Interstitialid.Equals(string.Empty))
        {
            LoadInterstitial();

        }
        if(!Rewardvideoid.Equals(string.Empty))
        {
            LoadRewardedVideo();

        }
       
    }

    public void LoadInterstitial()
    {
        if (istest_ad)
        {
            this.interstitialAd = new InterstitialAd("IMG_16_9_APP_INSTALL#" + Interstitialid);

        }
        else
        {
            this.interstitialAd = new InterstitialAd(Interstitialid);
        }
        // Captured so the close callback disposes the exact ad that raised it, even after the
        // field has been replaced.
        InterstitialAd ad = this.interstitialAd;
        // Register the ad and attach the capture component
        this.interstitialAd.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        this.interstitialAd.InterstitialAdDidLoad = (delegate() {
            Debug.Log("Interstitial ad loaded.");
            this.isInterstitialLoaded = true;
        });
        this.interstitialAd.InterstitialAdDidFailWithError = (delegate(string error) {
            Debug.Log("Interstitial ad failed to load with error: " + error);
        });
        this.interstitialAd.InterstitialAdWillLogImpression = (delegate() {
            Debug.Log("Interstitial ad logged impression.");
        });
        this.interstitialAd.InterstitialAdDidClick = (delegate() {
            Debug.Log("Interstitial ad clicked.");
        });

        this.interstitialAd.interstitialAdDidClose = (delegate ()
        {
            Debug.Log("Interstitial ad did close.");
            if (ad != null)
            {
                ad.Dispose();
            }
            // Reloads only if no newer ad exists. ShowInterstitial already starts a new load right
            // after Show, in which case the field no longer equals ad and no second request is
            // made.
            if (interstitialAd == ad)
            {
                LoadInterstitial();
            }
        });

        // Initiate the request to load the ad.
        this.interstitialAd.LoadAd();

    }

    // Show the ad
    public void ShowInterstitial()
    {
        if (this.isInterstitialLoaded)
        {
            this.interstitialAd.Show();
            this.isInterstitialLoaded = false;
            // The next ad starts loading right after Show and replaces the field. The ad just
            // shown is disposed later by its own close callback.
            LoadInterstitial();

        }
        else
        {
            // Ad not loaded, lets load it now
            if (this.interstitialAd != null)
            {
                // Drops the pending or failed ad before a new one takes its place in the field.
                this.interstitialAd.Dispose();
            }
            LoadInterstitial();
        }
    }

    public void LoadBanner()
    {

        // Create the banner ad.
        if (adView)
            adView.Dispose();

        // The previous banner, if any, was disposed just above, so calling LoadBanner again
        // replaces the banner.
        if (istest_ad)
        {
            this.adView = new AdView("IMG_16_9_APP_INSTALL#" + Bannerid, AdSize.BANNER_HEIGHT_50);

        }
        else
        {
            this.adView = new AdView(Bannerid, AdSize.BANNER_HEIGHT_50);
        }
        // Register the ad and attach the capture component
        this.adView.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        this.adView.AdViewDidLoad = (delegate() {
            Debug.Log("Banner loaded.");
            // The 50-unit banner height is subtracted from the converted screen height to get the
            // position passed to Show, which puts the banner along the bottom edge.
            var width = AdUtility.convert(Screen.height);
            this.adView.Show(width - 50);

        });

        this.adView.AdViewDidFailWithError = (delegate(string error) {
            Debug.Log("Banner failed to load with error: " + error);
        });

        this.adView.AdViewWillLogImpression = (delegate() {
            Debug.Log("Banner logged impression.");
        });

        this.adView.AdViewDidClick = (delegate() {
            Debug.Log("Banner clicked.");
        });

        // Initiate the request to load the ad.
        this.adView.LoadAd();

    }

    public void LoadRewardedVideo()
    {
        RewardData rewardData = new RewardData();
        // The same fixed user and currency strings are sent with every rewarded-video request.
        rewardData.UserId = "USER_ID";
        rewardData.Currency = "REWARD_ID";
        if (istest_ad)
        {
            this.rewardedVideoAd = new RewardedVideoAd("VID_HD_16_9_15S_APP_INSTALL#" + Rewardvideoid, rewardData);
        }
        else
        {
            this.rewardedVideoAd = new RewardedVideoAd(Rewardvideoid, rewardData);
        }
        RewardedVideoAd ad = this.rewardedVideoAd;
        // Register the ad and attach the capture component
        this.rewardedVideoAd.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        this.rewardedVideoAd.RewardedVideoAdDidLoad = (delegate ()
        {
            Debug.Log("RewardedVideo ad loaded.");
            this.isRewardvideoLoaded = true;
        });
        this.rewardedVideoAd.RewardedVideoAdDidFailWithError = (delegate (string error)
        {
            Debug.Log("RewardedVideo ad failed to load with error: " + error);
        });
        this.rewardedVideoAd.RewardedVideoAdWillLogImpression = (delegate ()
        {
            Debug.Log("RewardedVideo ad logged impression.");
        });
        this.rewardedVideoAd.RewardedVideoAdDidClick = (delegate ()
        {
            Debug.Log("RewardedVideo ad clicked.");
        });

        // Disposes only the closed ad, with no reload here, because ShowRewardedVideo already
        // requested the next one.
        this.rewardedVideoAd.RewardedVideoAdDidClose = (delegate ()
        {
            Debug.Log("Rewarded video ad did close.");

            if (ad != null)
            {
                ad.Dispose();
            }
        });

        // The server validation callbacks only log their result.
        this.rewardedVideoAd.RewardedVideoAdDidSucceed = (delegate ()
        {
            Debug.Log("Rewarded video ad validated by server");
        });

        this.rewardedVideoAd.RewardedVideoAdDidFail = (delegate ()
        {
            Debug.Log("Rewarded video ad not validated, or no response from server");
        });

        this.rewardedVideoAd.LoadAd();
    }

    public void ShowRewardedVideo()
    {
        if (this.isRewardvideoLoaded)
        {
            this.rewardedVideoAd.Show();
            this.isRewardvideoLoaded = false;
            LoadRewardedVideo();
        }
        else
        {
            // With nothing ready, the current ad is dropped and a new request is made, so the
            // caller has to try showing again after it loads.
            if (this.rewardedVideoAd != null)
            {
                this.rewardedVideoAd.Dispose();
            }
            LoadRewardedVideo();
            Debug.Log("Ad not loaded. Click load to request an ad.");
        }
    }


    void OnDestroy()
    {
        // Dispose of the ads when the scene is destroyed
        if (this.interstitialAd != null)
        {
            this.interstitialAd.Dispose();
        }
        if (this.adView)
        {
            this.adView.Dispose();
        }
        if (this.rewardedVideoAd != null)
        {
            this.rewardedVideoAd.Dispose();
        }
        Debug.Log("InterstitialAdTest was destroyed!");
    }


}
