// Stands in for SmartLocalization's culture info: the language code of a language that ships.
namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;

        public SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }
    }
}
