namespace Assets.Scripts.Com.Game
{
    /// <summary>
    /// The clip of each tool in the "Instruments" scene sound: the clips follow the order of
    /// Enums.Instruments without none, so screwdriver 0, brush 1, sponge 2.
    /// </summary>
    public static class InstrumentsSoundDictionary
    {
        public static int GetSoundIdByInstrument(Enums.Instruments instrument)
        {
            return (int)instrument - 1;
        }
    }
}
