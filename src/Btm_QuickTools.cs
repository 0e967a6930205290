/*
 * Scene helper that requests rotation ads for its own page type and starts Facebook login. An
 * instance set to the menu page requests its ad as soon as it starts, and onClickThis does the
 * same for any page type. FBLogin asks for read permissions once the Facebook SDK is initialised,
 * and HandleFBLoginResult reports the outcome.
 */
using UnityEngine;

using Facebook.Unity;
using System.Collections.Generic;

public class Btm_QuickTools : MonoBehaviour
{
    public AdsPageType thisPageType = AdsPageType.menu;

	// Use this for initialization
	void Start () 
    {
        if(thisPageType== AdsPageType.menu)
        {
            onClickThis();
        }
	}

    /// <summary>
    /// Static level number passed with each rotation-ad request; it advances after each lc request,
    /// so successive lc requests use 0, 1, 2 and so on.
    /// </summary>
    public static int dummyLevelNumber = 0;
	public void onClickThis () 
    {
         GameConfigs2018.mee.showRotationAds(dummyLevelNumber, thisPageType, false);
        if(thisPageType== AdsPageType.lc)
        {
            dummyLevelNumber++;
        }

    }

    public void FBLogindummy () 
    {
		FB.LogInWithReadPermissions();
    }





    /// <summary>
    /// Set when login is attempted before Facebook is initialised and cleared again when a login
    /// returns an error.
    /// </summary>
    bool loginToFB;
    public void FBLogin()
    {
        Debug.Log("--- loginToFB=" + loginToFB);

        if (!FB.IsInitialized)
        {
                loginToFB = true;
                Debug.LogError("------------------- FB Init call");
                Btm_Utils2018.jarToast("Facebook not initialized");
            return;
        }
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(perms, HandleFBLoginResult);
    }

    protected void HandleFBLoginResult(IResult result)
    {
        Debug.Log("*************** HandleFBLoginResult=" + result);
        if (!string.IsNullOrEmpty(result.Error))
        {
            Btm_Utils2018.jarToast("FB Error..!");
            Debug.Log("--- HideNow call 4444444");
            loginToFB = false;
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled in FB");
        }
        else
        {
            Debug.Log("Logged in FB Done");
        }
    }
}
