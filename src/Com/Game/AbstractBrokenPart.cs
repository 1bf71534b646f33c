/*
 * Base class for draggable broken parts. Its public methods forward to protected virtual hooks
 * that return neutral defaults (false, none, null or 0) until a subclass overrides them, so
 * callers can treat every part the same way. Deactivate turns off the collider and pays a reward
 * of one currency unit, which flies from the part to the battery target and is also counted on the
 * game controller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    public abstract class AbstractBrokenPart : AbstractDragItem
    {
        [SerializeField] 
        private List<Transform> _changeParent = new List<Transform>();

        protected Enums.BrokenPartType _partType;
        protected GameController _gameController;

        /// <summary>
        /// Moves the listed transforms to this part's parent before the subclass hook runs, so they
        /// stop following the part's own transform.
        /// </summary>
        void Start()
        {
            _changeParent.ForEach(a => a.parent = transform.parent);

            OnStart();
        }

        protected virtual void OnStart() { }


        public void InitPartType()
        {
            SetPartType();
        }

        public void SetGameController(GameController gameController)
        {
            _gameController = gameController;
        }

        public void Action(GameObject instrument)
        {
            InstrumentAction(instrument);
        }

        /// <summary>
        /// Two overloads let callers compare by enum or by raw int id. The base versions return
        /// false, so each subclass decides which form it supports.
        /// </summary>
        public bool CompareInstrument(Enums.Instruments instrument)
        {
            return Compare(instrument);
        }

        public bool CompareInstrument(int instrument)
        {
            return Compare(instrument);
        }

        public Enums.Instruments GetInstrument()
        {
            return RequestInstrument();
        }

        public Enums.BrokenPartType GetPartType()
        {
            return _partType;
        }
        public GameObject GetPanelPart()
        {
            return PanelPart();
        }
        public void SetPhaseTwoInstrument(int id)
        {
            SetPhaseTwoInstrumentID(id);
        }

        public int GetPhaseTwoInstrument()
        {
            return GetPhaseTwoInstrumentID();
        }

        public GameObject GetHelpInstrument()
        {
           return GetHelpInstrumentPrefab();
           
        }

        

        #region Virtual methods

        protected virtual void SetPartType()
        {

        }

        protected virtual void InstrumentAction(GameObject instrument)
        {

        }
        protected virtual void SetPhaseTwoInstrumentID(int id)
        {

        }

        public virtual void CheckEnergyAccruement()
        {

        }
        protected virtual bool Compare(Enums.Instruments instrument)
        {
            return false;
        }

        protected virtual bool Compare(int instrument)
        {
            return false;
        }

        protected virtual Enums.Instruments RequestInstrument()
        {
            return Enums.Instruments.none;
        }

        protected virtual GameObject PanelPart()
        {
            return null;
        }

        protected virtual int GetPhaseTwoInstrumentID()
        {
            return 0;
        }

        protected virtual GameObject GetHelpInstrumentPrefab()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Turning off the collider stops further interaction with the part before the reward is
        /// granted.
        /// </summary>
        protected void Deactivate()
        {
            collider.enabled = false;
            AddReward();
        }

        public Vector3 GetPosition()
        {
            return transform.position;
        }

        protected void AddReward()
        {
            // Requires an object tagged BatteryEndofPath in the scene, since its position is read
            // directly as the currency's destination.
            CurrencyController.AddCurrency(1, transform.position, GameObject.FindGameObjectWithTag("BatteryEndofPath").transform.position);
            SceneManager<GameController>.Instance.CurrencyCount++;
        }

    }
}
