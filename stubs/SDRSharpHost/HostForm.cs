// Stand-in for the SDR# host program, not the host itself. Its window implements ISharpControl over
// a plain radio state and raises PropertyChanged when a value changes. Its spectrum is a noise floor
// plus the signals listed in its signals box, each frequency:level in dB over a small width. It loads
// the plugin, shows the plugin's panel, and calls the plugin's Close when it closes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SDRSharp.Common;
using SDRSharp.FreqMgr;
using SDRSharp.Radio;

namespace SDRSharpHost
{
    public sealed class HostForm : Form, ISharpControl
    {
        private const float NoiseFloorDb = -110f;
        private const int SignalHalfWidthHz = 2500;

        private readonly ISharpPlugin _plugin = new FreqMgrPlugin();
        private readonly TextBox _frequencyBox = new TextBox { Name = "frequencyBox", Width = 120 };
        private readonly Button _tuneButton = new Button { Name = "tuneButton", Text = "Tune" };
        private readonly ComboBox _modeList = new ComboBox { Name = "modeList", DropDownStyle = ComboBoxStyle.DropDownList, Width = 70 };
        private readonly TextBox _signalsBox = new TextBox { Name = "signalsBox", Width = 300 };
        private readonly Label _radioLine = new Label { Name = "radioLine", AutoSize = true, MaximumSize = new System.Drawing.Size(760, 0) };
        private List<KeyValuePair<long, float>> _signals = new List<KeyValuePair<long, float>>();

        private long _frequency = 145000000;
        private long _centerFrequency = 145000000;
        private DetectorType _detectorType = DetectorType.NFM;
        private int _filterType;
        private int _filterBandwidth = 10000;
        private int _filterOrder = 10;
        private bool _squelchEnabled;
        private int _squelchThreshold = 50;
        private bool _frequencyShiftEnabled;
        private long _frequencyShift;
        private int _cwShift = 600;
        private bool _audioIsMuted;

        public event PropertyChangedEventHandler PropertyChanged;

        public HostForm(string signals)
        {
            Text = "SDR# host stand-in";
            Width = 800;
            Height = 400;
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 75 };
            bar.Controls.Add(new Label { Text = "Frequency", AutoSize = true });
            bar.Controls.Add(_frequencyBox);
            bar.Controls.Add(_tuneButton);
            bar.Controls.Add(_modeList);
            bar.Controls.Add(new Label { Text = "Signals", AutoSize = true });
            bar.Controls.Add(_signalsBox);
            bar.Controls.Add(_radioLine);
            _modeList.Items.AddRange(Enum.GetNames(typeof(DetectorType)));
            _tuneButton.Click += (s, e) =>
            {
                long frequency;
                if (long.TryParse(_frequencyBox.Text, NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out frequency)) Frequency = frequency;
            };
            AcceptButton = _tuneButton;
            _modeList.SelectedIndexChanged += (s, e) => DetectorType = (DetectorType)Enum.Parse(typeof(DetectorType), _modeList.Text);
            _signalsBox.TextChanged += (s, e) => ReadSignals();
            _signalsBox.Text = signals;
            StepSize = 12500;

            _plugin.Initialize(this);
            _plugin.GuiControl.Dock = DockStyle.Left;
            Controls.Add(_plugin.GuiControl);
            Controls.Add(bar);
            FormClosing += (s, e) => _plugin.Close();
            ShowRadioState();
        }

        public long Frequency
        {
            get { return _frequency; }
            set
            {
                // Like a real tuner, the spectrum follows a frequency outside it.
                if (Math.Abs(value - _centerFrequency) > RFBandwidth / 2) CenterFrequency = value;
                Set(ref _frequency, value);
            }
        }

        public long CenterFrequency { get { return _centerFrequency; } set { Set(ref _centerFrequency, value); } }
        public DetectorType DetectorType { get { return _detectorType; } set { Set(ref _detectorType, value); } }
        public int FilterType { get { return _filterType; } set { Set(ref _filterType, value); } }
        public int FilterBandwidth { get { return _filterBandwidth; } set { Set(ref _filterBandwidth, value); } }
        public int FilterOrder { get { return _filterOrder; } set { Set(ref _filterOrder, value); } }
        public bool SquelchEnabled { get { return _squelchEnabled; } set { Set(ref _squelchEnabled, value); } }
        public int SquelchThreshold { get { return _squelchThreshold; } set { Set(ref _squelchThreshold, value); } }
        public bool FrequencyShiftEnabled { get { return _frequencyShiftEnabled; } set { Set(ref _frequencyShiftEnabled, value); } }
        public long FrequencyShift { get { return _frequencyShift; } set { Set(ref _frequencyShift, value); } }
        public int CWShift { get { return _cwShift; } set { Set(ref _cwShift, value); } }
        public bool AudioIsMuted { get { return _audioIsMuted; } set { Set(ref _audioIsMuted, value); } }
        public int StepSize { get; set; }
        /// <summary>
        /// This stub always reports 1,024,000 Hz, whereas SDR# reports the bandwidth of the
        /// device's current sample rate.
        /// </summary>
        public int RFBandwidth => 1024000;
        public int FFTResolution => 2048;

        /// <summary>
        /// This stub builds the spectrum from the signals box, unlike SDR#, which copies its live
        /// FFT. Each bin gets the highest level of any signal within 2,500 Hz of the bin's centre,
        /// else -110 dB. For example, with 2,048 bins each bin is 500 Hz wide. With the centre at
        /// 145,000,000, a signal at 145,500,000 lifts the ten bins whose centres run from
        /// 145,497,750 to 145,502,250.
        /// </summary>
        public void GetSpectrumSnapshot(float[] destArray)
        {
            var binHz = (double)RFBandwidth / destArray.Length;
            var start = _centerFrequency - RFBandwidth / 2;
            for (var i = 0; i < destArray.Length; i++)
            {
                var binFrequency = start + (i + 0.5) * binHz;
                destArray[i] = _signals.Where(s => Math.Abs(s.Key - binFrequency) <= SignalHalfWidthHz)
                                       .Select(s => s.Value).DefaultIfEmpty(NoiseFloorDb).Max();
            }
        }

        /// <summary>
        /// Entries that are not frequency:level are left out.
        /// </summary>
        private void ReadSignals()
        {
            var signals = new List<KeyValuePair<long, float>>();
            foreach (var parts in _signalsBox.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(':')))
            {
                long frequency;
                float level;
                if (parts.Length == 2 && long.TryParse(parts[0], out frequency) && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out level))
                {
                    signals.Add(new KeyValuePair<long, float>(frequency, level));
                }
            }
            _signals = signals;
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            ShowRadioState();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void ShowRadioState()
        {
            _modeList.SelectedItem = _detectorType.ToString();
            _radioLine.Text = string.Format(CultureInfo.InvariantCulture,
                "Radio: {0:N0} Hz, centre {1:N0}, {2}, filter type {3}, bandwidth {4}, order {5}, squelch {6} {7}, shift {8} {9}, CW shift {10}, step {11}, {12}",
                _frequency, _centerFrequency, _detectorType, _filterType, _filterBandwidth, _filterOrder,
                _squelchEnabled ? "on" : "off", _squelchThreshold, _frequencyShiftEnabled ? "on" : "off", _frequencyShift,
                _cwShift, StepSize, _audioIsMuted ? "muted" : "not muted");
        }
    }
}
