////////////////////////////////////////////////////////////////////////
//
//      straightforward UI class that provides a real time display
//      for signal strength
//
////////////////////////////////////////////////////////////////////////
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SDRSharp.Radio;
using System.Diagnostics;

namespace SDRSharp.FreqMgr
{
    /// <summary>
    /// Draws a fixed-size signal meter: a 130-pixel bar covering -130 to 0 dB with tick marks and a
    /// dB legend, a vertical target marker, the current reading as text, and optional "T" and "W"
    /// indicators. Setting Value, TargetDb, NotBusyTimerEnabled, WatchdogEnabled or Enabled stores
    /// the new state and invalidates the control, and OnPaint redraws everything from the stored
    /// fields. The pens and brushes are created lazily by UiEnabled or UiDisabled, which the
    /// Enabled setter picks between, so the palette shows whether the control is active. Size is
    /// pinned to 198x25 in both the constructor and OnSizeChanged because the drawing uses
    /// hard-coded pixel positions.
    /// </summary>
    public class SignalStrengthIndicator : UserControl
    {
        #region class variables
        /// <summary>
        /// Bar length in pixels, one pixel per dB, so the full bar spans -130 dB to 0 dB.
        /// </summary>
        private const int BarBackGroundWidth = 130;
        private IContainer components = null;
        /// <summary>
        /// Filled bar length in pixels, not a dB value: Value -80 is stored as 130 - 80 = 50.
        /// </summary>
        private float _barWidth;
        private Pen _borderPen;
        private Pen _tickPen;
        private Brush _barBackBrush;    // progress bar background
        private Brush _barValueBrush;   // progress bar foreground
        private Brush _legendBrush;
        private Brush _targetValueHitBrush;
        private Brush _targetValueMissedBrush;
        /// <summary>
        /// Target level in dB, expected to be zero or negative; OnPaint uses only its magnitude.
        /// </summary>
        private int _targetDb;
        private bool _notBusyTimerEnabled = false;
        private bool _watchdogEnabled = false;
        #endregion

        #region housekeeping
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region system provided code - cleaned up
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // SignalStrengthIndicator
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            Margin = new Padding(0);
            Name = "SignalStrengthIndicator";
            Size = new Size(198, 25);
            ResumeLayout(false);
        }

        #endregion

        #region drawing code
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);

                // The brushes do not exist until UiEnabled or UiDisabled has run, so the first
                // paint creates the enabled palette and returns; the Invalidate inside UiEnabled
                // requests a second paint that draws the meter.
                if (_barBackBrush == null)
                {
                    UiEnabled();
                    return;
                }
                // The bar starts 8 px from the left edge and is 6 px high; the ticks below it (y
                // 12 to 14) and the legend at y 16 use the same 8 px offset.
                var barOutlineRect = new Rectangle(8, 6, BarBackGroundWidth, 6);

                e.Graphics.FillRectangle(_barBackBrush, barOutlineRect);
                // paint the bar value
                e.Graphics.FillRectangle(_barValueBrush, 8, 6, _barWidth, 6);
                e.Graphics.DrawRectangle(_borderPen, barOutlineRect);

                // for tick marks, we use BarBackGroundWidth as a multiplier for the x value, and are
                // resigned to the fact that a width change will result in a misplaced tick

                e.Graphics.DrawLine(_tickPen, 8, 12, 8, 14);
                // With BarBackGroundWidth at 130, each tick is 10 px (10 dB) after the previous
                // one, for 14 ticks from x 8 to x 138; the integer multiply happens before the
                // divide, so no fraction is lost.
                e.Graphics.DrawLine(_tickPen, 8 + (10 * BarBackGroundWidth / 130), 12, 8 + (10 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (20 * BarBackGroundWidth / 130), 12, 8 + (20 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (30 * BarBackGroundWidth / 130), 12, 8 + (30 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (40 * BarBackGroundWidth / 130), 12, 8 + (40 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (50 * BarBackGroundWidth / 130), 12, 8 + (50 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (60 * BarBackGroundWidth / 130), 12, 8 + (60 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (70 * BarBackGroundWidth / 130), 12, 8 + (70 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (80 * BarBackGroundWidth / 130), 12, 8 + (80 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (90 * BarBackGroundWidth / 130), 12, 8 + (90 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (100 * BarBackGroundWidth / 130), 12, 8 + (100 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (110 * BarBackGroundWidth / 130), 12, 8 + (110 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (120 * BarBackGroundWidth / 130), 12, 8 + (120 * BarBackGroundWidth / 130), 14);
                e.Graphics.DrawLine(_tickPen, 8 + (130 * BarBackGroundWidth / 130), 12, 8 + (130 * BarBackGroundWidth / 130), 14);

                // legend
                using (var fsize = new Font(Font.Name, 7f, FontStyle.Regular, GraphicsUnit.Pixel))
                {
                    var legendlocation = new PointF(0, 16);
                    e.Graphics.DrawString("-130", fsize, _legendBrush, legendlocation);
                    // Evaluates to x 28, the tick for -110 dB; the other labels are placed at
                    // hand-picked x positions, with "-130" starting at x 0 so it sits centred
                    // under the first tick.
                    legendlocation = new PointF(8 + (20 * BarBackGroundWidth / 130), 16);
                    e.Graphics.DrawString("-100", fsize, _legendBrush, legendlocation);
                    legendlocation = new PointF(51, 16);
                    e.Graphics.DrawString("-80", fsize, _legendBrush, legendlocation);
                    legendlocation = new PointF(71, 16);
                    e.Graphics.DrawString("-60", fsize, _legendBrush, legendlocation);
                    legendlocation = new PointF(92, 16);
                    e.Graphics.DrawString("-40", fsize, _legendBrush, legendlocation);
                    legendlocation = new PointF(111, 16);
                    e.Graphics.DrawString("-20", fsize, _legendBrush, legendlocation);
                    legendlocation = new PointF(135, 16);
                    e.Graphics.DrawString("0", fsize, _legendBrush, legendlocation);
                }
                // plot target line location
                var targetlocation = BarBackGroundWidth - Math.Abs(_targetDb);   // we want the length without the sign
                // Target x is worked out like the bar width: TargetDb -60 gives 130 - 60 = 70,
                // drawn as a 2 px line at x 78 in the hit colour once _barWidth reaches 70, which
                // happens when Value is -60 or higher.
                if (_barWidth >= targetlocation)
                    e.Graphics.FillRectangle(_targetValueHitBrush, targetlocation + 8, 0, 2, 19);
                else
                    e.Graphics.FillRectangle(_targetValueMissedBrush, targetlocation + 8, 0, 2, 19);

                // A disabled control still shows the scale and target marker, but no reading text
                // or indicators.
                if (!Enabled) return;
                // Zero width means Value was zero or positive, or exactly -130; widths below zero
                // come from readings under -130 dB.
                if (_barWidth <= 0)
                    // if we're less than the scale, don't put up anything
                    return;

                // paint the signal strength value
                using (var f1 = new Font(Font.Name, 8f, FontStyle.Regular, GraphicsUnit.Point))
                {
                    // Turns the width back into dB for display: width 50 gives -(130 - 50) = -80,
                    // printed invariant-culture to the right of the bar.
                    e.Graphics.DrawString((-(BarBackGroundWidth - _barWidth)).ToString(CultureInfo.InvariantCulture), f1, SystemBrushes.ControlText, new PointF(138, 2));
                }
                //paint the message - if certain options are enabled
                if (NotBusyTimerEnabled)
                {
                    using (var f2 = new Font(Font.Name, 8f, FontStyle.Regular, GraphicsUnit.Pixel))
                    {
                        e.Graphics.DrawString("T", f2, SystemBrushes.ControlText, new PointF(170, 5));
                    }
                }
                if (WatchdogEnabled)
                {
                    using (var f3 = new Font(Font.Name, 8f, FontStyle.Regular, GraphicsUnit.Pixel))
                    {
                        e.Graphics.DrawString("W", f3, SystemBrushes.ControlText, new PointF(180, 5));
                    }
                }
            }
            catch (Exception)
            {
                // Paint errors are swallowed here and only break into an attached debugger, so one
                // bad paint does not bring down the host form.
                Debugger.Break();
            }
        }

        /// <summary>
        /// The size set here matches the layout OnPaint assumes; OnSizeChanged keeps it that way.
        /// </summary>
        public SignalStrengthIndicator()
        {
            InitializeComponent();
            Width = 198;
            Height = 25;
        }

        /// <summary>
        /// Hides Control.Enabled rather than overriding it, so the palette swap runs only when the
        /// property is set through a SignalStrengthIndicator reference.
        /// </summary>
        public bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                if (value)
                    UiEnabled();
                else
                    UiDisabled();
            }
        }

        /// <summary>
        /// Builds the active palette and invalidates the control; OnPaint also calls it the first
        /// time it runs without brushes.
        /// </summary>
        private void UiEnabled()
        {
            _borderPen = new Pen(new SolidBrush(SystemColors.ControlDarkDark));
            _tickPen = new Pen(new SolidBrush(SystemColors.ControlText));
            _barBackBrush = new SolidBrush(SystemColors.AppWorkspace);   // progress bar background
            _targetValueMissedBrush = new SolidBrush(SystemColors.WindowText);
            _legendBrush = new SolidBrush(SystemColors.ControlText);
            // The bar colour and the target-hit colour are read from the "freqMgrScanSSBarColor"
            // and "freqMgrScanSSTargetMetColor" settings, with SystemColors.Info and Color.Red as
            // fallbacks.
            _barValueBrush = new SolidBrush(Utils.GetColorSetting("freqMgrScanSSBarColor", SystemColors.Info));
            _targetValueHitBrush = new SolidBrush(Utils.GetColorSetting("freqMgrScanSSTargetMetColor", Color.Red));
            Invalidate();
        }

        /// <summary>
        /// Greys out the border, ticks, legend and both target colours, so the marker looks the
        /// same whether or not the target is met.
        /// </summary>
        private void UiDisabled()
        {
            _borderPen = new Pen(new SolidBrush(SystemColors.ControlLight));
            _tickPen = new Pen(new SolidBrush(SystemColors.ControlLight));
            _barBackBrush = new SolidBrush(SystemColors.Control);   // progress bar background
            _barValueBrush = new SolidBrush(SystemColors.Info);       // progress bar foreground
            _targetValueHitBrush = new SolidBrush(SystemColors.ControlDark);
            _targetValueMissedBrush = new SolidBrush(SystemColors.ControlDark);
            _legendBrush = new SolidBrush(SystemColors.ControlLight);
            Invalidate();
        }
        /*
         * This control is odd in that as recevied signal gets "better" the Value go goes up to 0,
         * but the width of the status bar goes from 0 to x
         * signal degrades as _barWidth goes down and Value goes down.
         */
        public float Value
        {
            // Returns the bar width in pixels, not the dB value that was set: setting -80 and
            // reading back gives 50.
            get { return _barWidth; }
            set
            {
                try
                {
                    // Negative dB maps to width 130 - |value|, e.g. -45 gives 85; zero and
                    // positive readings count as no signal. Readings below -130 give a negative
                    // width, and OnPaint then skips the reading text.
                    if (value < 0)
                        _barWidth = BarBackGroundWidth - Math.Abs(value);
                    else _barWidth = 0;  //no signal
                    Invalidate();
                }
                catch (Exception)
                {
                    Debugger.Break();
                }
            }
        }

        public int TargetDb
        {
            get { return _targetDb; }
            set
            {
                // Stored as given; OnPaint applies Math.Abs, so +60 and -60 put the marker in the
                // same place.
                _targetDb = value;  // the line on the slide
                Invalidate();
            }

        }

        /// <summary>
        /// When set, OnPaint draws a "T" at x 170, but only while the control is enabled and the
        /// bar width is above zero.
        /// </summary>
        public bool NotBusyTimerEnabled
        {
            get { return _notBusyTimerEnabled; }
            set
            {
                _notBusyTimerEnabled = value;
                Invalidate();
            }
        }
        /// <summary>
        /// When set, OnPaint draws a "W" at x 180, under the same conditions as the "T" indicator.
        /// </summary>
        public bool WatchdogEnabled
        {
            get { return _watchdogEnabled; }
            set
            {
                _watchdogEnabled = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Occurs when size of control changes, so we resize it back to defaults
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Resetting Width and Height raises OnSizeChanged again, but the size is already
            // 198x25 on that call, so the reset does not loop. Any resize from a layout or the
            // designer is undone.
            Width = 198;
            Height = 25;
        }
        #endregion
    }
}
