/*
 * Rotates a banner image among seven banners every eight seconds and keeps a matching link that
 * JumpURL opens. Which banners may appear comes from GameBase's 14-character urlX string, which
 * setReleaseState parses once into per-platform flags. ChangeBannerInit does that parsing and
 * restarts the ChangeBanner coroutine. The coroutine steps nowIDS forward past banners flagged off
 * and wraps to minID. changeSprite then sets both the sprite and the URL from nowIDS.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;

public class topBanner : MonoBehaviour {
    /// <summary>
    /// The values 0 to 6 index bannerSprite and both flag arrays, so bannerSprite needs seven
    /// sprites in this order.
    /// </summary>
    public enum BN_IDS {
        SnoopyDetective,SnoopyDownHill,SnoopyEscape,
        SnoopyOneStroke,SnoopyParking,SnoopyPingPong,
        SnoopySpot
    }
    private int state;
    [SerializeField]
    private Sprite[] bannerSprite;
    [SerializeField]
    private Image img;
    [SerializeField]
    private RectTransform imgRect;
    /// <summary>
    /// Starts at SnoopyParking (4); the coroutine itself first calls changeSprite only after eight
    /// seconds.
    /// </summary>
    private BN_IDS nowIDS = BN_IDS.SnoopyParking;
    private string URLSTR = string.Empty;

    /// <summary>
    /// One string per banner, "1" to show it and "0" to skip it; only the current platform's array
    /// is filled from urlX.
    /// </summary>
    private string[] iOS_Release = new string[] { "0","0","0","0","0","0","0" };

    private string[] Android_Release = new string[] { "0","0","0","0","0","0","0" };

    /// <summary>
    /// isSet makes setReleaseState parse urlX only once; isMinIDset stops later flags from
    /// replacing the first minID found.
    /// </summary>
    private bool isSet;
    private int minID;
    private bool isMinIDset;

    public void BannerReSize(){
        // A zero sizeDelta makes the rect exactly fill its anchors, and turning preserveAspect off
        // lets the sprite stretch to that area.
        img.preserveAspect = false;
        imgRect.anchoredPosition3D = new Vector3(0,0,0);
        imgRect.sizeDelta = new Vector2(0,0);
    }

    private void setReleaseState()
    {
        Debug.Log("setReleaseState");
        // urlX must be exactly 14 characters. iOS reads its seven flags from characters 0 to 6 and
        // Android from characters 7 to 13. minID becomes the lowest index flagged "1" and stays 0
        // if none is.
        if (Singleton<GameBase>.Instance.urlX.Length == 14)
        {
            for (int i = 0; i <= 6; i++)
            {
                if (Singleton<GameBase>.Instance.isIos())
                {
                    iOS_Release[i] = Singleton<GameBase>.Instance.urlX.Substring(i, 1);
                    Debug.Log(i + " iOS_Release : " + iOS_Release[i]);
                    if (iOS_Release[i] == "1" && isMinIDset == false)
                    {
                        minID = i;
                        isMinIDset = true;
                    }
                }
                else
                {
                    Android_Release[i] = Singleton<GameBase>.Instance.urlX.Substring(7 + i, 1);
                    Debug.Log(i + " Android_Release : " + Android_Release[i]);
                    if (Android_Release[i] == "1" && isMinIDset == false)
                    {
                        minID = i;
                        isMinIDset = true;
                    }
                }
            }
        }
        Debug.Log("minID:" + minID);
        isSet = true;
    }

    public void ChangeBannerInit(){
        // Without a 14-character urlX, no coroutine is started and the banner does not rotate.
        if (Singleton<GameBase>.Instance.urlX.Length != 14)
        {
            Debug.Log("no");
            return;
        }
        else {
            if(!isSet)setReleaseState();
        }
        // The coroutine is stopped by name before starting, so calling this again leaves only one
        // rotation loop running.
        StopCoroutine("ChangeBanner");
        StartCoroutine("ChangeBanner");
    }

    private IEnumerator ChangeBanner(){
        bool isChange = true;
        float Changetime = 8.0f;
        float timer = 0.0f;
        while(isChange){
            timer += Time.deltaTime;
            // timer collects frame time; once it passes 8 seconds it resets and the next banner is
            // chosen.
            if(timer > Changetime ){
                timer = 0.0f;
                nowIDS++;
                // Past SnoopySpot (6) the index wraps to minID rather than 0, since no lower
                // banner is flagged.
                if (nowIDS > BN_IDS.SnoopySpot)
                {
                    nowIDS = (BN_IDS)minID;
                }
                if(Singleton<GameBase>.Instance.isIos()){
                    // Up to six more steps skip banners flagged "0". With iOS flags 1001000 (minID
                    // 0) and nowIDS 3, the step gives 4, then 5, then 6, then past 6 it wraps to
                    // 0, which is "1", so banner 0 shows.
                    for(int i=0;i < 6;i++){
                        if(iOS_Release[(int)nowIDS] == "0"){
                            nowIDS++;
                            if (nowIDS > BN_IDS.SnoopySpot)
                            {
                                nowIDS = (BN_IDS)minID;
                            }
                            continue;
                        }else if(iOS_Release[(int)nowIDS] == "1"){
                            break;
                        }
                    }

                }else{
                    // Same skipping as the iOS branch, over Android_Release.
                    for(int i=0;i < 6;i++){
                        if(Android_Release[(int)nowIDS] == "0"){
                            nowIDS++;
                            if (nowIDS > BN_IDS.SnoopySpot)
                            {
                                nowIDS = (BN_IDS)minID;
                            }
                            continue;
                        }else if(Android_Release[(int)nowIDS] == "1"){
                            break;
                        }
                    }
                }
                // Sprite and URL are updated together so the link follows the shown banner.
                changeSprite();    
            }
            // Waits one frame; isChange is never set false, so the loop ends only when the
            // coroutine is stopped, as ChangeBannerFinalize does.
            yield return null;
        }
    }

    public void ChangeBannerFinalize(){
        StopCoroutine("ChangeBanner");
    }

    public void JumpURL(){
        // URLSTR is empty until setURL has run once.
        Application.OpenURL(URLSTR);
    }

    public void changeSprite(){
        Debug.Log("changeSprite"+nowIDS);
        setSprite();
        setURL();
    }
    
    private void setSprite(){
        img.sprite = bannerSprite[(int)nowIDS];
    }

    public void setURL(){
        
        // iOS and Android each give every banner its own link; the default branch covers nowIDS
        // values outside the enum.
        if(Singleton<GameBase>.Instance.isIos()){
            switch(nowIDS){
                case BN_IDS.SnoopyDetective:
                    URLSTR = "https://links.example/banner1";
                    break;
                case BN_IDS.SnoopyDownHill:
                    URLSTR = "https://links.example/banner2";
                    break;
                case BN_IDS.SnoopyEscape:
                    URLSTR = "https://appstore.example/app/app3";
                    break;
                case BN_IDS.SnoopyOneStroke:
                    URLSTR = "https://appstore.example/app/app4";
                    break;
                case BN_IDS.SnoopyParking:
                    URLSTR = "https://appstore.example/app/app5";
                    break;
                case BN_IDS.SnoopyPingPong:
                   URLSTR = "https://appstore.example/app/app6";
                    break;
                case BN_IDS.SnoopySpot:
                    URLSTR = "https://appstore.example/app/app7";
                    break;
                default:
                    URLSTR = "https://links.example/banner1";
                    break;
            }
        }else{
            switch(nowIDS){
                case BN_IDS.SnoopyDetective:
                    URLSTR = "https://playstore.example/app/app1";
                    break;
                case BN_IDS.SnoopyDownHill:
                    URLSTR = "https://playstore.example/app/app2";
                    break;
                case BN_IDS.SnoopyEscape:
                    URLSTR = "https://playstore.example/app/app3";
                    break;
                case BN_IDS.SnoopyOneStroke:
                    URLSTR = "https://playstore.example/app/app4";
                    break;
                case BN_IDS.SnoopyParking:
                    URLSTR = "https://playstore.example/app/app5";
                    break;
                case BN_IDS.SnoopyPingPong:
                   URLSTR = "https://playstore.example/app/app6";
                    break;
                case BN_IDS.SnoopySpot:
                    URLSTR = "https://playstore.example/app/app7";
                    break;
                default:
                    URLSTR = "https://links.example/banner1";
                    break;
            }
        }
    }
}
