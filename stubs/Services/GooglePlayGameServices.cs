// Stand-in for the Google Play Games sign-in wrapper: the player is never signed in.
public class GooglePlayGameServices
{
	public static GooglePlayGameServices google_instance = new GooglePlayGameServices();

	public bool IsuserSignedIn()
	{
		return false;
	}
}
