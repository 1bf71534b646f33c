/*
 * Button that asks InAppController to restore earlier purchases when pressed.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Services.InApp
{
    public class InAppRestorePurchasesButton : AbstractButton
    {
        protected override void ButtonPressed()
        {
            InAppController.RestorePurchases();
        }
    }
}
