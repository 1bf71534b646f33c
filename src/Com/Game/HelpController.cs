/*
 * Places a hint bubble over a broken part, shows a copy of that part's help instrument inside it,
 * and destroys itself when HelpHide is called.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public class HelpController : MonoBehaviour
    {
        private const int BubleUpID = 13;
        private const int BubleBottomID = 14;

        public static event Action<AbstractBrokenPart> OnHelpUsed;

        #region Data
        [SerializeField]
        private tk2dSprite _bubleSprite;
        [SerializeField]
        private Transform _bubleUpWP;
        [SerializeField]
        private Transform _bubleBottomWP;
        #endregion

        /// <summary>
        /// A null part leaves the bubble unplaced. OnHelpUsed listeners hear first. The bubble is
        /// then put 10 units lower on z than the part, and mirrored when it sits right of x 1.72.
        /// Parts above y 0 get the bottom sprite and waypoint, others the up ones. All child
        /// colliders, including the help instrument's, are destroyed so the bubble takes no input.
        /// </summary>
        public void HelpShow(AbstractBrokenPart brokenPart)
        {
            if (brokenPart != null)
            {
                if (OnHelpUsed != null)
                {
                    OnHelpUsed(brokenPart);
                }
                var brokenPos = brokenPart.GetPosition();
                transform.position = new Vector3(brokenPos.x, brokenPos.y, brokenPos.z - 10);
                var oldScale = _bubleSprite.transform.localScale;
                if (transform.position.x > 1.72f)
                {
                    _bubleSprite.transform.localScale = new Vector3(-oldScale.x, oldScale.y, oldScale.z);
                }
                var helpInstrument = Instantiate(brokenPart.GetHelpInstrument()) as GameObject;
                helpInstrument.transform.parent = transform;

                if (brokenPos.y > 0)
                {
                    _bubleSprite.SetSprite(BubleBottomID);
                    helpInstrument.transform.position = _bubleBottomWP.position;
                }
                else
                {
                    _bubleSprite.SetSprite(BubleUpID);
                    helpInstrument.transform.position = _bubleUpWP.position;
                }

                gameObject.GetComponentsInChildren<Collider>().ToList().ForEach(a => Destroy(a));
            }
        }

        public void HelpHide()
        {
            Destroy(gameObject);
        }
    }
}
