/*
 * Opens fixed external web pages through Application.OpenURL. Each static method passes one stored
 * address, except the rating method, which builds its address from the package name, so callers
 * need no instance. The addresses live in public static fields that any code may reassign, and
 * every method reads its field at the moment it is called.
 */
using UnityEngine;

public class AGameUtils : MonoBehaviour
{
	/// <summary>
	/// Used only by rateUsLink, which reads it at call time, so reassigning it changes the rating
	/// page that opens.
	/// </summary>
	public static string PACKAGE_NAME = "com.simulator.impossible.tracks.horse.cart.animal.transport";

	public static string MORE_APPS_URL 	= "https://play.google.com/store/apps/developer?id=Sample+Studio";

	public static string app_1_URL          = "https://play.google.com/store/apps/details?id=com.simulator.gyroscopic.bus.driving.transport.service";
	public static string app_2_URL          = "https://play.google.com/store/apps/details?id=com.simulator.lifesaving.rescue.duty.flood.relief.rescue.mission";
	public static string app_3_URL          = "https://play.google.com/store/apps/details?id=com.simulator.us.army.special.forces.frontline.igi.commando.ops";   
	public static string app_4_URL          = "https://play.google.com/store/apps/details?id=com.simulator.police.horse.street.crime.game.crime.simulator";  
	/// <summary>
	/// Holds the same address as app_3_URL, so advertisement_URL_Open and app_3 open the same page.
	/// </summary>
	public static string  advertisement_URL = "https://play.google.com/store/apps/details?id=com.simulator.us.army.special.forces.frontline.igi.commando.ops";   
    
    public static string privacy_policy_URL = "https://samplestudio.example/Privacy-Policy/";
    public static string facebook_URL       = "https://web.facebook.com/Sample-Studio-Page/";

    public static void rateUsLink()
	{
		// Concatenates the package name into a store details address and appends a fixed English
		// language parameter.
		string url = "https://play.google.com/store/apps/details?id=" +PACKAGE_NAME+"&hl=en";
		Application.OpenURL(url);
	}
	
	public static void moreAppsLink()
	{
		Application.OpenURL(MORE_APPS_URL);
	}

	public static void app_1()
	{
	    Application.OpenURL(app_1_URL);
	}

	public static void app_2()
	{
	    Application.OpenURL(app_2_URL);
	}

	public static void app_3()
	{
	    Application.OpenURL(app_3_URL);
	}

	public static void app_4()
	{
	    Application.OpenURL(app_4_URL);
	}

    public static void privacy_policy()
	{
	    Application.OpenURL(privacy_policy_URL);
	}

    public static void facebook_open()
	{
	    Application.OpenURL(facebook_URL); 
	}
    
    public static void advertisement_URL_Open()
    {
        Application.OpenURL(advertisement_URL);
    }
}
