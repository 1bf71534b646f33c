/*
 * Holds one public static string with an app store page address.
 */
namespace Assets.Scripts.Com
{
    public class ServicesID
    {
        public static string GooglePlayAppUrl = "https://play.google.com/store/apps/details?id=com.example.app";
    }
}
