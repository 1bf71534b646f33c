/*
 * Shows an achievement award popup. Init instantiates the award prefab under the item parent and
 * starts ShowAchievement. That coroutine animates the background, plays a sound, enables tapping
 * after about 0.7 s and closes itself after a further 10 s. Close can come from that timer or from
 * the close button. It shrinks the background, raises the static OnAchievementReceivedClosed when
 * the shrink ends and destroys the popup 0.5 s later. RoomSceneManager waits on that event before
 * continuing its start-up.
 */
using System;
using System.Collections;
using Assets.Scripts.Com.Achives;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms
{
    public class AchievementReceivedController : MonoBehaviour
    {
        #region FIELDS
        
        /// <summary>
        /// The empty delegate lets the event be raised with no subscribers.
        /// </summary>
        public static event Action OnAchievementReceivedClosed = delegate { };

        [SerializeField]
        private GameObject _bg;
        [SerializeField]
        private GameObject _congratText;
        [SerializeField]
        private tk2dSprite _shadow;
        [SerializeField]
        private ParticleSystem _starParticles;
        [SerializeField]
        private Transform _itemParent;
        [SerializeField]
        private GameObject _stars;
        [SerializeField]
        private Collider _collider;
        
        #endregion
        
        #region MEHTOD
        
        public void Init(AchievementData achievementData)
        {
            // The stars are shown only for achievements flagged as items.
            _stars.SetActive(achievementData.IsItem);

            // The prefab is loaded from Resources by the data's path, then placed at the parent's
            // origin at unit scale.
            var achiveObj = Instantiate(Resources.Load(achievementData.PathAchievementPrefab)) as GameObject;
            achiveObj.transform.parent = _itemParent;
            achiveObj.transform.localPosition = Vector3.zero;
            achiveObj.transform.localScale = Vector3.one;

            StartCoroutine(ShowAchievement());
        }

        private IEnumerator ShowAchievement()
        {
            _starParticles.Play();
            _shadow.SetAlpha(0.2f, 0.5f);
            LeanTween.scale(_bg, Vector3.one, 0.5f);
            yield return new WaitForSeconds(0.2f);

            SceneSoundManager.PlayLocalizableSound("Audio.Achievement.Received");
            LeanTween.scale(_congratText, Vector3.one, 0.5f);
            yield return new WaitForSeconds(0.5f);
            
            // Tapping to close becomes possible only after the 0.2 s and 0.5 s intro waits.
            _collider.enabled = true;
            
            yield return new WaitForSeconds(10f);

            Close();
        }

        public void Close()
        {
            // Stops the pending auto-close and blocks further taps, so a close runs only once.
            StopAllCoroutines();
            _collider.enabled = false;
            _shadow.SetAlpha(0.5f, 0f);
            // The closed event fires when this 0.45 s tween completes, before the Destroy
            // scheduled for 0.5 s.
            LeanTween.scale(_bg, Vector3.zero, 0.45f).setEase(LeanTweenType.easeInBack).setOnComplete(OnClosedHandler);
            _starParticles.Stop();
            Destroy(gameObject, 0.5f);
        }

        private void OnClosedHandler()
        {
            OnAchievementReceivedClosed();
        }
        
        #endregion
    }
}
