/*
 * Serializable record pairing a column name with its index and width.
 */
using System;

namespace SDRSharp.FreqMgr
{
    [Serializable]
    internal class ColInfo
    {
        private const string Copyright = "Copyright © Sample Author 2012-2014";
        internal string Name { get; set; }
        internal int Index { get; set; }
        internal int Width { get; set; }
    }
}
