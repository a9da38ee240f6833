/*
 * Event argument types: two carry the FreqRecord that a station selection or edit refers to, and
 * the third carries no data and only signals that groups changed.
 */
using System;

namespace SDRSharp.FreqMgr
{
    internal sealed class StationSelectedEventArgs : EventArgs
    {
        private readonly FreqRecord _fr;

        internal StationSelectedEventArgs(FreqRecord rec)
        {
            _fr = rec;
        }

        internal FreqRecord Record => _fr;
    }

    internal sealed class StationEditedEventArgs : EventArgs
    {
        private readonly FreqRecord _fr;

        internal StationEditedEventArgs(FreqRecord rec)
        {
            _fr = rec;
        }

        internal FreqRecord Record => _fr;
    }

    internal sealed class GroupsUpdatedEventArgs : EventArgs
    {
    }
}
