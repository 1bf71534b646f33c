/*
 * Holds the title, body text and button labels of a native popup window as public fields that the
 * constructor sets.
 */
namespace Assets.Scripts.Com.Services
{
    public class NativeWindowLabels
    {
        public string Title;
        public string ContentText;
        public string[] Buttons;

        public NativeWindowLabels(string title, string contentText, string[] buttons)
        {
            Title = title;
            ContentText = contentText;
            Buttons = buttons;
        }
    }
}
