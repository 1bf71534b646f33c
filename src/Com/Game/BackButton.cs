/*
 * Returns from the game to the back level. It reacts both to its on-screen button and to the
 * Android back key, and listens to the back key only while the button is enabled.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class BackButton : AbstractButton
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            AndroidBackButton.OnClick += ButtonAction;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            AndroidBackButton.OnClick -= ButtonAction;
        }

        protected override void ButtonAction()
        {
            LoadRoom();
        }

        /// <summary>
        /// Static, so other code can trigger the same exit. Whether an ad shows during the load is
        /// read from the advertisement controller.
        /// </summary>
        public static void LoadRoom()
        {
			SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(GlobalConsts.LevelForBackFromGame,
					                                       true, SingletonMonoBehaviour<AdvertismentController>.Instance.IsShowAdOnLoad);
        }

    }
}
