// STAND-IN, not the real thing: the dyno box's firmware updater. The update protocol is the
// device's and is not in this source, so this form updates nothing; it says so, and has the
// members the graph window uses.
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationUpdater
{
    public class DeviceUpdater : Form
    {
        public DeviceUpdater()
        {
            Text = "Device Update";
            ClientSize = new Size(380, 110);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "The firmware update of the dyno box is not part of this program." });
        }

        /// <summary>
        /// Releases the serial port of the update; this stand-in opens none.
        /// </summary>
        public void Close_Serial()
        {
        }
    }
}
