using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// A paged horizontal scroll. Its direct children are the pages, left to right; a drag on its
    /// collider moves it in x, and on release it settles ("soft closing") with the nearest page at
    /// world x = 0. The page dots show the current page.
    /// </summary>
    public class SoftClosingScroll : MonoBehaviour
    {
        #region FIELDS

        /// <summary>
        /// The page dots, one per page in page order.
        /// </summary>
        [SerializeField]
        private List<tk2dSprite> _scrollPages = new List<tk2dSprite>();
        [SerializeField]
        private float _closingSpeed = 10f;

        private const float ActivePageAlpha = 1f;
        private const float InactivePageAlpha = 0.4f;
        private const float ClosedDistance = 0.01f;

        /// <summary>
        /// The camera that shows the scroll; a subclass may set it in OnStart. Without one the
        /// finger is read through Camera.main.
        /// </summary>
        protected tk2dCamera _camera;
        /// <summary>
        /// True from the first move of a drag until the scroll has settled.
        /// </summary>
        protected bool _isScrolling;

        private Camera _inputCamera;
        private bool _isPressed;
        private bool _isClosing;
        private float _pressPointerX;
        private float _pressScrollX;
        private float _closingX;
        private bool _isScrollActive = true;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Drags are ignored while false.
        /// </summary>
        public bool IsScrollActive
        {
            get { return _isScrollActive; }
            set { _isScrollActive = value; }
        }

        #endregion

        #region MONO

        private void Start()
        {
            OnStart();

            if (_camera != null)
            {
                _inputCamera = _camera.GetComponent<Camera>();
            }
            if (_inputCamera == null)
            {
                _inputCamera = Camera.main;
            }
        }

        private void Update()
        {
            if (_isClosing)
            {
                var x = Mathf.Lerp(transform.position.x, _closingX, _closingSpeed * Time.deltaTime);
                if (Mathf.Abs(x - _closingX) < ClosedDistance)
                {
                    x = _closingX;
                    _isClosing = false;
                }
                SetScrollX(x);

                if (!_isClosing)
                {
                    _isScrolling = false;
                    OnEndScroll();
                }
            }

            OnUpdate();
        }

        private void OnMouseDown()
        {
            if (!IsScrollActive)
            {
                return;
            }

            _isPressed = true;
            _isClosing = false;
            _pressPointerX = GetPointerX();
            _pressScrollX = transform.position.x;
        }

        private void OnMouseDrag()
        {
            if (!_isPressed || !IsScrollActive)
            {
                return;
            }

            var x = _pressScrollX + GetPointerX() - _pressPointerX;
            // The scroll stops where the first or the last page reaches the centre.
            x = Mathf.Clamp(x, -GetPageOffset(transform.childCount - 1), -GetPageOffset(0));
            if (x == transform.position.x)
            {
                return;
            }

            if (!_isScrolling)
            {
                _isScrolling = true;
                OnStartScroll();
            }
            SetScrollX(x);
        }

        private void OnMouseUp()
        {
            if (!_isPressed)
            {
                return;
            }

            _isPressed = false;
            if (_isScrolling)
            {
                _closingX = -GetPageOffset(GetNearestPage());
                _isClosing = true;
            }
        }

        #endregion

        #region METHOD

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStartScroll()
        {
        }

        protected virtual void OnEndScroll()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        /// <summary>
        /// Puts the page at the centre at once.
        /// </summary>
        protected void MoveToPos(int page)
        {
            _isPressed = false;
            _isClosing = false;
            _isScrolling = false;
            SetScrollX(-GetPageOffset(page));
        }

        /// <summary>
        /// Highlights the dot of the page; -1 highlights none.
        /// </summary>
        protected void UpdateScrollPages(int page)
        {
            for (int i = 0; i < _scrollPages.Count; i++)
            {
                _scrollPages[i].SetAlpha(i == page ? ActivePageAlpha : InactivePageAlpha);
            }
        }

        /// <summary>
        /// Shows or hides the page dots.
        /// </summary>
        protected void SetScrollPagesState(bool state)
        {
            _scrollPages.ForEach(a => a.gameObject.SetActive(state));
        }

        /// <summary>
        /// The page's x relative to the scroll.
        /// </summary>
        private float GetPageOffset(int page)
        {
            return transform.GetChild(page).position.x - transform.position.x;
        }

        private int GetNearestPage()
        {
            var nearest = 0;
            for (int i = 1; i < transform.childCount; i++)
            {
                if (Mathf.Abs(transform.GetChild(i).position.x) < Mathf.Abs(transform.GetChild(nearest).position.x))
                {
                    nearest = i;
                }
            }
            return nearest;
        }

        private float GetPointerX()
        {
            return _inputCamera.ScreenToWorldPoint(Input.mousePosition).x;
        }

        private void SetScrollX(float x)
        {
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }

        #endregion
    }
}
