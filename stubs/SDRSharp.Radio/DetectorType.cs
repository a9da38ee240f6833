// Stand-in for the host's SDRSharp.Radio library: the radio's demodulator modes.
namespace SDRSharp.Radio
{
    public enum DetectorType
    {
        NFM,
        WFM,
        AM,
        DSB,
        LSB,
        USB,
        CW,
        RAW
    }
}
