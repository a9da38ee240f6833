/*
 * Switches double buffering on or off for a grid by setting its non-public DoubleBuffered property
 * through reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SDRSharp.FreqMgr
{
    public static class ExtensionMethods
    {
        public static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            // The property is not public, so a lookup without NonPublic would return null.
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
