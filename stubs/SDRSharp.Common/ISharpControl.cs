// Stand-in for the host's SDRSharp.Common library: the radio as the host hands it to a plugin.
// PropertyChanged names the property whose value changed.
using System.ComponentModel;
using SDRSharp.Radio;

namespace SDRSharp.Common
{
    public interface ISharpControl : INotifyPropertyChanged
    {
        long Frequency { get; set; }
        long CenterFrequency { get; set; }
        DetectorType DetectorType { get; set; }
        int FilterType { get; set; }
        int FilterBandwidth { get; set; }
        int FilterOrder { get; set; }
        bool SquelchEnabled { get; set; }
        int SquelchThreshold { get; set; }
        bool FrequencyShiftEnabled { get; set; }
        long FrequencyShift { get; set; }
        int CWShift { get; set; }
        int StepSize { get; }
        bool AudioIsMuted { get; set; }

        /// <summary>Width in Hz of the spectrum, centred on CenterFrequency.</summary>
        int RFBandwidth { get; }

        int FFTResolution { get; }

        /// <summary>Fills destArray with the spectrum's levels in dB, spread evenly over RFBandwidth.</summary>
        void GetSpectrumSnapshot(float[] destArray);
    }
}
