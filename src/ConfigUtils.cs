/*
 * Parses a "a,b" text pair into two integers and returns null instead of throwing on malformed
 * input.
 */
using System;

namespace SDRSharp.FreqMgr
{
    internal sealed class ConfigUtils
    {
        public int[] ExtractValues(string dataPair)
        {
            try
            {
                string[] splitPair = dataPair.Split(',');
                // Fields after the second are ignored: "3,4,5" gives {3,4}.
                return new[] { Int32.Parse(splitPair[0]), Int32.Parse(splitPair[1]) };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
