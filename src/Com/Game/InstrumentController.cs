using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    /// <summary>
    /// The panel of the Game level. In phases one and three its slots hold one tool per instrument
    /// the parts need, with a count of the parts still to work on; in phase two they hold the new
    /// part of each composite part.
    /// </summary>
    public class InstrumentController : MonoBehaviour
    {
        private const string SoundKeyPrefix = "Audio.Instruments.";

        #region Data
        [SerializeField]
        private List<InstrumentWp> _panelWps = new List<InstrumentWp>();

        /// <summary>
        /// The tool prefabs, one per instrument; the panel holds copies of them.
        /// </summary>
        [SerializeField]
        private List<Instrument> _instruments = new List<Instrument>();

        private Dictionary<Enums.Instruments, int> _instrumentsCount = new Dictionary<Enums.Instruments, int>();
        #endregion

        #region Phases
        public void InitializePhaseOne(List<AbstractBrokenPart> parts)
        {
            FillInstruments(parts);
        }

        public void InitializePhaseTwo(List<AbstractBrokenPart> parts)
        {
            ClearPanel();
            // Each composite part gets its own id, given to its new part too, so a new part fits
            // only the part it belongs to.
            for (int i = 0; i < parts.Count; i++)
            {
                parts[i].SetPhaseTwoInstrument(i + 1);
                var panelPart = parts[i].GetPanelPart();
                if (panelPart == null)
                {
                    Debug.LogWarning("Missing panel part on " + parts[i].name);
                    continue;
                }
                var newPart = Instantiate(panelPart) as GameObject;
                newPart.GetComponent<Instrument_NewPart>().SetInstumentID(parts[i].GetPhaseTwoInstrument());
                AddToPanel(newPart);
            }
        }

        public void InitializePhaseThree(List<AbstractBrokenPart> parts)
        {
            FillInstruments(parts);
        }

        private void FillInstruments(List<AbstractBrokenPart> parts)
        {
            ClearPanel();
            foreach (var instrument in parts.Select(a => a.GetInstrument()).Where(a => a != Enums.Instruments.none).Distinct())
            {
                var prefab = GetInstrumentPrefab(instrument);
                if (prefab == null)
                {
                    Debug.LogWarning("Missing instrument prefab " + instrument);
                    continue;
                }
                var current = instrument;
                _instrumentsCount[instrument] = parts.Count(a => a.GetInstrument() == current);
                AddToPanel(Instantiate(prefab) as GameObject);
            }
        }

        private void ClearPanel()
        {
            _instrumentsCount.Clear();
            foreach (var wp in _panelWps.Where(a => a.Item != null))
            {
                Destroy(wp.Item);
                wp.Item = null;
            }
        }

        private void AddToPanel(GameObject item)
        {
            var wp = _panelWps.FirstOrDefault(a => a.Item == null);
            if (wp == null)
            {
                Debug.LogWarning("No free panel slot for " + item.name);
                Destroy(item);
                return;
            }
            item.SetActive(true);
            wp.Item = item;
            item.transform.parent = wp.Wp;
            item.transform.localPosition = Vector3.zero;

            var instrument = item.GetComponent<AbstractInstrument>();
            instrument.SetStartPanelWp(wp);
            instrument.SetInstrumentEnable();
            instrument._isStarted = true;
        }
        #endregion

        #region Panel
        /// <summary>
        /// One part less needs this tool. The tool leaves the panel once it is back in its slot
        /// with no part left for it (see Update).
        /// </summary>
        public void MinusOneInstrument(Enums.Instruments instrument)
        {
            int count;
            if (_instrumentsCount.TryGetValue(instrument, out count) && count > 0)
            {
                _instrumentsCount[instrument] = count - 1;
            }
        }

        /// <summary>
        /// Frees the slot; the items below it move up a slot each.
        /// </summary>
        public void RemoveInstrumentFromPanel(InstrumentWp wp)
        {
            if (wp == null)
            {
                return;
            }
            wp.Item = null;
            for (int i = 1; i < _panelWps.Count; i++)
            {
                if (_panelWps[i].Item != null && _panelWps[i - 1].Item == null)
                {
                    _panelWps[i].Item.GetComponent<AbstractInstrument>().GoToNewPanelPW(_panelWps[i - 1]);
                }
            }
        }

        /// <summary>
        /// A tool's drag is off after an action on a part or after a shading tool is released.
        /// Once it is back in its slot and no finger is down, it is made usable again while parts
        /// still need it, and otherwise it leaves the panel.
        /// </summary>
        private void Update()
        {
            if (Input.touchCount > 0)
            {
                return;
            }
            foreach (var wp in _panelWps)
            {
                var instrument = wp.Item == null ? null : wp.Item.GetComponent<Instrument>();
                if (instrument == null || instrument.GetDragAvalibal() || instrument.transform.localPosition.magnitude > .01f)
                {
                    continue;
                }
                if (IsNeeded(instrument))
                {
                    instrument.SetDragEnablePublic(true);
                    instrument.collider.enabled = true;
                }
                else
                {
                    RemoveInstrumentFromPanel(wp);
                    Destroy(instrument.gameObject);
                    return;
                }
            }
        }

        private bool IsNeeded(Instrument instrument)
        {
            int count;
            return _instrumentsCount.TryGetValue(instrument.InstrumentId, out count) && count > 0;
        }

        /// <summary>
        /// The first item of the panel: a tool still needed, or a new part.
        /// </summary>
        public AbstractInstrument GetFirstPanelPart()
        {
            foreach (var wp in _panelWps.Where(a => a.Item != null))
            {
                var item = wp.Item.GetComponent<AbstractInstrument>();
                var instrument = item as Instrument;
                if (item != null && (instrument == null || IsNeeded(instrument)))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The tool the tutorial hand shows: the first tool still needed in phase one, else null.
        /// </summary>
        public AbstractDragItem GetTutorPanelPart()
        {
            if (SceneManager<GameController>.Instance.GetCurrentGamePhase() != Enums.GamePhase.one)
            {
                return null;
            }
            return GetFirstPanelPart() as Instrument;
        }

        /// <summary>
        /// The tool prefab of that instrument, also what a hint shows; null if the panel has none.
        /// </summary>
        public GameObject GetInstrumentPrefab(Enums.Instruments instrument)
        {
            var prefab = _instruments.FirstOrDefault(a => a != null && a.InstrumentId == instrument);
            return prefab == null ? null : prefab.gameObject;
        }

        /// <summary>
        /// The language file's key of the tool's name, said on the tool's first drag.
        /// </summary>
        public string GetSoundKey(Enums.Instruments instrument)
        {
            return SoundKeyPrefix + instrument;
        }
        #endregion
    }
}
