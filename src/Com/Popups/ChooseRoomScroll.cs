/*
 * Runs the room-preview carousel on top of SoftClosingScroll, through that base class's start, end
 * and update hooks. It broadcasts scroll start and end through the static OnScroll event, which
 * ChooseRoomButton uses to ignore taps while moving. While scrolling, it scales each preview by
 * its distance from world x = 0. On stop, it enables only the centred preview's collider.
 * ParentalControl's show and hide event pauses and resumes scrolling. ShowElements picks the
 * starting room and grows the previews; HideElements disables input and shrinks them.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Com.Rooms;
using UnityEngine;
using System.Linq;

namespace Assets.Scripts.Com.Popups
{
    public class ChooseRoomScroll : SoftClosingScroll
    {
        #region FIELDS

        /// <summary>
        /// Previews range from 0.8 scale at the sides to full scale when centred.
        /// </summary>
        private const float ChooseRoomPreviewMinScale = 0.8f;
        private const float ChooseRoomPreviewMaxScale = 1f;

        [SerializeField]
        private List<Transform> _levelPreviews = new List<Transform>();
        [SerializeField]
        private List<ChooseRoomButton> _buttons = new List<ChooseRoomButton>();

        #endregion


        #region EVENTS

        /// <summary>
        /// The empty delegate lets OnScroll be invoked with no subscribers.
        /// </summary>
        public static event Action<bool> OnScroll = delegate { };

        #endregion

        #region MONO

        private void OnEnable()
        {
            ParentalControl.OnShowHide += SetSctollState;
        }

        private void OnDisable()
        {
            ParentalControl.OnShowHide -= SetSctollState;
        }

        /// <summary>
        /// A shown parental-control screen (true) pauses scrolling, and hiding it (false) resumes.
        /// </summary>
        private void SetSctollState(bool state)
        {
            IsScrollActive = !state;
        }
        #endregion

        #region METHOD

        protected override void OnStart()
        {
            _camera = GameObject.FindGameObjectWithTag("PopupsCamera").GetComponent<tk2dCamera>();
        }

        protected override void OnStartScroll()
        {
            OnScroll(true);
        }

        protected override void OnEndScroll()
        {
            OnScroll(false);

            if (IsScrollActive)
            {
                _levelPreviews.ForEach(a => a.collider.enabled = false);
                // The preview within 0.1 units of world x = 0 is taken as the selected one; after
                // every collider is turned off, only this one is re-enabled and set to full scale.
                var centeredRoom = _levelPreviews.FirstOrDefault(a => Mathf.Abs(a.position.x) < 0.1f);
                centeredRoom.collider.enabled = true;
                centeredRoom.localScale = new Vector3(ChooseRoomPreviewMaxScale, ChooseRoomPreviewMaxScale, centeredRoom.localScale.z);
                // The page indicator gets the index found with the same 0.1 unit test.
                UpdateScrollPages(_levelPreviews.FindIndex(a => Mathf.Abs(a.position.x) < 0.1f));
            }
        }

        protected override void OnUpdate()
        {
            foreach (Transform t in _levelPreviews)
            {
                if (Mathf.Abs(t.position.x) < 9f && _isScrolling)
                {
                    // The scale falls by 0.02 per unit of distance. At x = 5 it is 0.9, and at x =
                    // 8.9 it is about 0.82, clamped to [0.8, 1]. Previews 9 or more units away are
                    // not updated and keep their last scale.
                    var scale = Mathf.Clamp(-0.02f * Mathf.Abs(t.position.x) + 1f, ChooseRoomPreviewMinScale, ChooseRoomPreviewMaxScale);
                    t.localScale = new Vector3(scale,scale, t.localScale.z);
                }
            }
        }

        public void ShowElements()
        {
            IsScrollActive = true;
            
            LevelId activeLevel;

            // LevelId.Logo means that no banner request is pending. A pending request is used and
            // then reset, so it applies to a single opening only.
            if (NextRoomBannerButton.Level != LevelId.Logo)
            {
                activeLevel = NextRoomBannerButton.Level;

                NextRoomBannerButton.Level = LevelId.Logo;
            }
            else
            {
                activeLevel = LevelChanger.GetCurrentLevelData().Level;
            }

            // FindIndex gives -1 when no button matches the level, and the clamp turns that into
            // 0, the first room.
            int selectedRoom = Mathf.Clamp(_buttons.FindIndex(a => a.GetLevel() == activeLevel), 0, _buttons.Count - 1);

            MoveToPos(selectedRoom);
            UpdateScrollPages(selectedRoom);

            // All previews start at zero scale. The loop below then tweens the selected one to 1
            // and the others to 0.8 over 0.2 s.
            _levelPreviews.ForEach(a => { a.localScale = Vector3.zero; });
            
            SetScrollPagesState(true);
            _levelPreviews[selectedRoom].collider.enabled = true;

            for (int i = 0; i < _levelPreviews.Count; i++)
            {
                var scale = i == selectedRoom ? ChooseRoomPreviewMaxScale : ChooseRoomPreviewMinScale;

                LeanTween.scale(_levelPreviews[i].gameObject, new Vector3(scale, scale, 1f), 0.2f);
            }
        }

        /// <summary>
        /// Mirrors ShowElements: it stops scrolling, makes every preview untappable, hides the page
        /// indicator and shrinks the previews to zero over 0.2 s.
        /// </summary>
        public void HideElements()
        {
            IsScrollActive = false;

            _levelPreviews.ForEach(a =>
            {
                a.collider.enabled = false;
            });

            SetScrollPagesState(false);

            foreach (Transform t in _levelPreviews)
            {
                LeanTween.scale(t.gameObject, new Vector3(0f, 0f, 1f), 0.2f);
            }
        }

        #endregion
    }
}
