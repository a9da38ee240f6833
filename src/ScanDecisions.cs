/*
 * Shows a rolling log of scanner decisions. AddDecision stores its values in _args and blocks
 * while Invoke runs UpdateListBox on the form's thread, which reads them back. The list keeps at
 * most 100 rows and puts a dashed separator before each new frequency. Ctrl+C copies the selected
 * rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SDRSharp.FreqMgr
{
    internal sealed class UpdateListBoxEventArgs : EventArgs
    {
        public Int64 Freq { get; set; }
        public String Decision { get; set; }
        public Boolean NewFreq { get; set; }
    }

    public partial class ScanDecisions : Form
    {
        /// <summary>
        /// Carries one decision from the AddDecision caller to UpdateListBox. Only the most recent
        /// values are held.
        /// </summary>
        private UpdateListBoxEventArgs _args;

        public ScanDecisions()
        {
            InitializeComponent();
            Load += ScanDecisionsLoad;
        }

        private void ScanDecisionsLoad(object sender, EventArgs e)
        {
        }

        public void AddDecision(Int64 freq, String decision, Boolean newFreq)
        {
            _args = new UpdateListBoxEventArgs
                        {
                            Freq = freq,
                            Decision = decision,
                            NewFreq = newFreq
                        };

            // Invoke needs the form's window handle to exist, so the form must be shown before
            // decisions are added.
            Invoke(new MethodInvoker(UpdateListBox));
        }

        private void UpdateListBox()
        {
            try
            {
                lb.SuspendLayout();

                if (_args.NewFreq)
                {
                    lb.Items.Add(@"---------------------------------------------------------");
                }

                lb.Items.Add(_args.Freq.ToString(Common.NumericFormat) + "\t" + _args.Decision);

                // Trims the oldest rows. For example, 100 rows plus a separator and a decision
                // make 102, so two rows are removed from the top.
                while (lb.Items.Count > 100)
                {
                    lb.Items.RemoveAt(0);
                }

                // Selecting the last row scrolls it into view, and clearing the selection then
                // removes the highlight while the view stays at the bottom.
                lb.SelectedIndex = lb.Items.Count - 1;
                lb.ClearSelected();

                lb.ResumeLayout();
            }
            catch
            {
                //ignore NULL listView exceptions during close
            }
        }

        private void ClearButtonClick(object sender, EventArgs e)
        {
            lb.Items.Clear();
        }

        private void CloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        private void LbKeyDown(object sender, KeyEventArgs e)
        {
            // With no line selected there is nothing to copy, and the clipboard refuses empty text.
            if (e.KeyCode != Keys.C || e.Modifiers != Keys.Control || lb.SelectedItems.Count == 0)
            {
                return;
            }
            // Each selected row is followed by "\n", so the copied text ends with a newline.
            var str = lb.SelectedItems.Cast<object>()
                .Aggregate("", (current, o) => current + (o + "\n"));

            BeginInvoke(new Action(() =>
            Clipboard.SetText(str)));
        }
    }
}
