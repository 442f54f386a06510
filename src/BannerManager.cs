/*
 * Keeps one persistent ad object that shows a bottom banner on start and, on request, loads an
 * interstitial and shows it once it is loaded. Awake lets only the first instance live, and Start
 * keeps it across scene loads. The banner and interstitial fields are the only record of what is
 * on screen, so the Show and Hide methods depend on them being set to null after Destroy.
 */
using GoogleMobileAds.Api;
using System.Collections;
using UnityEngine;

public class BannerManager : MonoBehaviour
{
    private const string ANDROID_BANNER = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private const string ANDROID_TRAILER = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    private const int TRAILER_START = 0;
    private const int TRAILER_REPEAT = 8;

    private static bool s_created = false;

    BannerView m_bannerView;
    InterstitialAd m_interstitial;

    int m_trailerCount = 0;


    void Awake()
    {
        // s_created is static, so a copy of this object in a later scene finds it set and removes
        // itself, leaving the first instance as the only one.
        if (s_created)
        {
            this.gameObject.SetActive(false);
            Destroy(this.gameObject);
            return;
        }
        s_created = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        MobileAds.Initialize(initStatus => { });
        this.ShowBanner();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowBanner()
    {
        // A non-null m_bannerView counts as showing, so repeated calls create no second banner.
        if(this.IsBannerShowing())
            return ;

        this.HideBanner();

        // Types: SmartBanner, MediumRectangle, IABBanner, Leaderboard
        m_bannerView = new BannerView(ANDROID_BANNER, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = CreateBuilder().Build();
        m_bannerView.LoadAd(request);
        m_bannerView.Show();
    }

    public void HideBanner()
    {
        if(this.IsBannerShowing() == false)
            return ;

        if(m_bannerView != null)
        {
            m_bannerView.Destroy();
            m_bannerView = null;
        }
    }

    public void ShowTrailer()
    {
        this.HideTrailer();

        m_interstitial = new InterstitialAd(ANDROID_TRAILER);
        AdRequest request = CreateBuilder().Build();
        m_interstitial.LoadAd(request);

        // The coroutine is started by name so HideTrailer can stop it with StopCoroutine and the
        // same string.
        StartCoroutine("OnShowInterstitial");
    }

    public void HideTrailer()
    {
        StopCoroutine("OnShowInterstitial");

        if (m_interstitial != null)
        {
            m_interstitial.Destroy();
            m_interstitial = null;
        }
    }

    public bool RequestTrailer()
    {
        m_trailerCount ++;
        // The counter resets after each show, so with TRAILER_REPEAT at 8, calls one to seven
        // return false and the eighth shows the interstitial and returns true.
        if((m_trailerCount % TRAILER_REPEAT) == TRAILER_START)
        {
            m_trailerCount = 0;
            this.ShowTrailer();

            return true;
        }
        return false;
    }

    public bool IsBannerShowing()
    {
        if(m_bannerView != null)
        {
            return true;
        }
        return false;
    }

    static private AdRequest.Builder CreateBuilder()
    {
        AdRequest.Builder builder = new AdRequest.Builder();

        return builder;
    }

    IEnumerator OnShowInterstitial()
    {
        // Polls once per frame until the ad reports it is loaded, shows it once, then ends; it
        // also ends if HideTrailer clears the field.
        while(m_interstitial != null)
        {
            if(m_interstitial.IsLoaded())
            {
                m_interstitial.Show();
                yield break;
            }

            yield return null;
        }
    }


    static public BannerManager FindManager()
    {
        return FindObjectOfType<BannerManager>();
    }
}
