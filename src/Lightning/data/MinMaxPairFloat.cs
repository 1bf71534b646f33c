using System;

namespace Assets.Scripts.Lightning.data
{
    /// <summary>
    /// A min/max pair for Random.Range, set in the Inspector.
    /// </summary>
    [Serializable]
    public class MinMaxPairFloat
    {
        public float Min;
        public float Max;
    }
}
