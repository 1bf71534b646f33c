/*
 * Parental check popup: Show draws three random answer buttons and shows their localized names as
 * the question, each press appends the pressed button's number, and after three presses a match
 * closes the window with success while a miss asks a new question. Closing plays the shrink tween
 * and then tells ParentalControl the window is hidden.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using SmartLocalization;

namespace Assets.Scripts.Com.Services
{
    public class ParentalControlWindow : MonoBehaviour
    {
        #region Unity Proeprties
        [SerializeField]
        private tk2dTextMesh _questionLabel;
        [SerializeField]
        private tk2dTextMesh _answerLabel;
        [SerializeField]
        private GameObject _cross;
        [SerializeField]
        private tk2dSprite _shadow;
        [SerializeField]
        private Collider _collider;
        #endregion

        #region Private Properties
        private Action _callback;

        /// <summary>
        /// Each entry ties an answer button to its number and to the localization key of the name
        /// shown in questions.
        /// </summary>
        [SerializeField]
        private List<ParentControlButtonsData> _buttons = new List<ParentControlButtonsData>();

        private List<int> _answer = new List<int>();
        private List<int> _answerUser = new List<int>();
        #endregion

        #region Public Methods
        public void Show(Action callback)
        {
            _callback = callback;
            GetNewQuestion();
            _collider.enabled = true;
            _shadow.SetAlpha(0.2f, 0.8f);
            LeanTween.scale(gameObject, Vector3.one, 0.2f);
            LeanTween.scale(_cross, Vector3.one, 0.2f);
        }
        #endregion

        #region Private Methods
        private void GetNewQuestion()
        {
            // Draws from a copy, so the removals leave _buttons whole.
            var list = new List<ParentControlButtonsData>(_buttons);
            _answerLabel.text = string.Empty;
            _answer.Clear();
            _answerUser.Clear();
            string q = string.Empty;
            for (int i = 0; i < 3; i++)
            {
                if (q.Length > 0) q += ", ";
                var item = list.RemoveRandomItem();
                _answer.Add(item.ButtonNumber);
                q += LanguageManager.Instance.GetTextValue(item.LocalizatonKey);
            }
            _questionLabel.text = q;
        }

        public void InputNumber(ParentControlCompareButton pressedButton)
        {
            // The pressed button must appear in _buttons; its entry supplies the number shown and
            // recorded.
            var item = _buttons.FirstOrDefault(a => a.Button == pressedButton);
            _answerLabel.text += item.ButtonNumber;
            _answerUser.Add(item.ButtonNumber);
            // The third press decides; a wrong answer resets both lists through GetNewQuestion, so
            // input never exceeds three.
            if (_answerUser.Count == 3)
            {
                if (CompareAnwers()) { ParentControlComplite(state: true); }
                else GetNewQuestion();
            }
        }

        private bool CompareAnwers()
        {
            int i = 0;
            // Order matters: with question numbers 3, 1, 4 the input 1, 3, 4 fails at the first
            // element. Only called once three inputs exist, so the index stays in range.
            foreach (var a in _answer)
            {
                if (a != _answerUser[i++])
                    return false;
            }
            return true;
        }
        #endregion

        #region Public Methods
        public void ParentControlComplite(bool state)
        {
            _shadow.SetAlpha(0.2f, 0f);
            LeanTween.scale(_cross, Vector3.zero, 0.2f);
            // The callback, the collider disable and Closed all wait for the window's 0.2-second
            // shrink to finish; the callback runs only when state is true.
            LeanTween.scale(gameObject, Vector3.zero, 0.2f).setOnComplete(()=>
                {
                    if (state) _callback();
                    _collider.enabled = false;
                    ParentalControl.Instance.Closed();
                });
        }
        #endregion
    }

    [Serializable]
    public class ParentControlButtonsData
    {
        public int ButtonNumber;
        public string LocalizatonKey;
        public ParentControlCompareButton Button;
    }
}
