/*
 * Makes the achievement popup's close button; a tap forwards to
 * AchievementReceivedController.Close.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Rooms
{
    public class AchievementReceivedClose : AbstractButton
    {
        #region FIELDS
        
        [SerializeField]
        private AchievementReceivedController _controller;
        
        #endregion
        
        #region METHOD
        
        protected override void ButtonAction()
        {
            _controller.Close();
        }
        
        #endregion
    }
}
