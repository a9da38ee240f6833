namespace SDRSharp.FreqMgr
{
    /// <summary>
    /// One station, as a row of the Data table holds it.
    /// </summary>
    internal sealed class FreqRecord
    {
        internal int Id { get; set; }
        internal long Frequency { get; set; }
        internal long Center { get; set; }
        internal string Description { get; set; }
        internal string Mode { get; set; }
        internal string Protocol { get; set; }
        internal string Callsign { get; set; }
        internal string Service { get; set; }
        internal int ShiftEnabled { get; set; }
        internal long Shift { get; set; }
        internal string FilterType { get; set; }
        internal int FilterBandwidth { get; set; }
        internal int FilterOrder { get; set; }
        internal int SquelchEnabled { get; set; }
        internal int Squelch { get; set; }
        internal int CwShift { get; set; }
        internal string Notes { get; set; }
        internal string Date { get; set; }
        internal bool Flagged { get; set; }
        internal bool Locked { get; set; }

        /// <summary>
        /// The radio's mode names, for the Edit dialog's mode list.
        /// </summary>
        internal string[] ModesList { get; set; }
    }
}
