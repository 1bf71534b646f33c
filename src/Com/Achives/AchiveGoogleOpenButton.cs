/*
 * Button component whose start-up and press handlers do nothing.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Achives
{
    public class AchiveGoogleOpenButton : AbstractButton
    {
        void Start()
        {

        }

        protected override void ButtonPressed()
        {
        }
    }
}
