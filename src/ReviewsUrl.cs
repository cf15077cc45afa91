/*
 * Opens external pages from menu buttons: a store rating page chosen by platform, a pre-filled
 * email, and web and social pages.
 */
using UnityEngine;

public class ReviewsUrl : MonoBehaviour
{
    public void RateOnStore()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                // On Android, GameMode.IsUnderground selects a different store link. Platforms
                // other than Android and iOS fall back to a web store page.
                if (Assets.Props.Init.GameMode.IsUnderground)
                {
                    Application.OpenURL("amzn://apps/android?p=ch.beltetra.yamgun.underground");
                }
                else
                {
                    Application.OpenURL("market://details?id=ch.beltetra.yamgun");
                }
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL("itms-apps://itunes.apple.com/app/yamgun/idYOUR_APP_STORE_ID");
                break;
            default:
                Application.OpenURL("https://play.google.com/store/apps/details?id=ch.beltetra.yamgun");
                break;
        }
    }

    public void ContactUs(string mailbody)
    {
        const string subject = "YAMGUN review";
        const string mailto = "info@studio.example";

        var mySubject = MyEscapeURL(subject);
        var myBody = MyEscapeURL(mailbody);
        Application.OpenURL("mailto:" + mailto + "?subject=" + mySubject + "&body=" + myBody);
    }

    public void OpenDKWebsite()
    {
        Application.OpenURL("http://www.studio.example");
    }

    public void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    /// <summary>
    /// EscapeURL encodes spaces as '+', which mail clients keep literally in a mailto link, so they
    /// become %20; for example, "a b" becomes a+b and then a%20b.
    /// </summary>
    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
