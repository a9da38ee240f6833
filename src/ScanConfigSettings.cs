/*
 * Plain settings object for the scanner. ScannerConfig loads its dialog controls from an instance
 * and writes the edited values back into that same instance.
 */
using System;

namespace SDRSharp.FreqMgr
{
    public class ScanConfigSettings
    {
        private const String Copyright = "Copyright \u00a9 Sam Example 2012-2014";

        public Boolean MuteAudio { get; set; }
        public Boolean EnableWatchdog { get; set; }
        public Int32 WatchdogSkipSeconds { get; set; }
        public Boolean WatchdogLockFreqs { get; set; }
        public Int32 RadioSettleMs { get; set; }
        public Int32 AddDelayMs { get; set; }
        public Boolean ShowScanDecisions { get; set; }
        public Boolean SnapToStepSize { get; set; }
        public Boolean UpdateDateTime { get; set; }
        public Boolean AfrUseStepSize { get; set; }
        /// <summary>
        /// Shown on a 0..100 slider. A value outside that range makes the ScannerConfig constructor
        /// throw.
        /// </summary>
        public Int32 AfrWatchPct { get; set; }
    }
}
