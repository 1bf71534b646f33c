using System;
using UnityEngine;

namespace Assets.Scripts.Com.Game
{
    /// <summary>
    /// A slot of the tools panel: its place and the tool or new part it holds.
    /// </summary>
    [Serializable]
    public class InstrumentWp
    {
        public Transform Wp;
        public GameObject Item;
    }
}
