using UnityEngine;

public class chartboostshow : MonoBehaviour
{

    void Awake()
    {

        // Is the user allowing ads?

        if (PlayerPrefs.HasKey("RemoveAdds"))
        {
            // There is already an entry
        }
        else
        {
            // There is not already an entry, so set it to 0
            PlayerPrefs.SetInt("RemoveAdds", 0);
        }




        // Display ads, if the user allows them

        if (PlayerPrefs.GetInt("RemoveAdds") == 1)
        {
            // The user doesn't want ads
        }
        else
        {
            // The user does want ads - so display the ads!

            // However, obviously we first need to check if the device has an internet connection

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // Problem - there is no internet connection on this device

            }
            else
            {

                // start ads!

                // Initialize Chartboost
                ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);

                // Cache interstitial
                ChartboostAndroid.cacheInterstitial("default");

            }



        }

    }

    // Use this for initialization
    void Start()
    {


        if (PlayerPrefs.GetInt("RemoveAdds") == 1)
        {
            // The user doesn't want ads

        }
        else
        {

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
              // No Internet! Not. So. Good.
            }
            else
            {

                // Show the ad on load!
                ChartboostAndroid.showInterstitial("default");

            }

        }

    }

}
