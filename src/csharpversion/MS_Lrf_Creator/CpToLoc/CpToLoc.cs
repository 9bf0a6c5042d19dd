/*
 * Treats a chosen directory as a book device: books are copied into and deleted from that folder,
 * and the device counts as connected whenever the folder exists. Either initialize overload sets
 * the path, records the current connection state and creates a native window whose device-change
 * messages trigger a recheck that raises onConnect on a missing-to-present transition.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IDevice;

namespace CpToLoc
{
    public class CpToLoc:IDevice.IDevice
    {

        #region Private Declarations
        private class DeviceDetection : NativeWindow
        {
            private const int WM_DEVICECHANGE = 0x0219;
            private const int DBT_DEVICEARRIVAL = 0x8000;
            private const int DBT_DEVTYP_VOLUME = 0x00000002;
            public event EventHandler onChange;

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_DEVICECHANGE)
                {
                    // Raised for every device-change message of any kind; the handler's directory
                    // check decides whether anything actually connected.
                    onChange(this, null);
                }
                base.WndProc(ref m);
            }
        }

        private bool deviceWasConnected;
        private string destPath;
        private DeviceDetection dD;
        #endregion


        public string Name
        {
            get
            {
                return "Copy to location";
            }
        }

        public string Settings
        {
            get
            {
                return destPath;
            }
        }

        public bool IsConnected
        {
            get
            {
                return Directory.Exists(destPath);
            }
        }

        public event EventHandler onConnect;

        public CpToLoc()
        {
        }

        public void addBook(string bookName, string filePath)
        {
            // Overwrite is enabled, so adding the same bookName again replaces the earlier copy.
            File.Copy(filePath,Path.Combine(destPath,bookName),true);
        }

        public void deleteBook(string bookName)
        {
            File.Delete(Path.Combine(destPath,bookName));
        }

        public void initialize()
        {
            Form1 form1 = new Form1();
            if (form1.ShowDialog() == DialogResult.OK)
            {
                // On cancel destPath keeps its prior value, which on a fresh instance is null.
                destPath = form1.textBox1.Text;
            }
            // Captured before the handler is attached so the first message compares against the
            // state at initialization.
            deviceWasConnected = IsConnected;
            dD = new DeviceDetection();
            dD.CreateHandle(new CreateParams() { Caption = Name });
            dD.onChange += new EventHandler(dD_onChange);
        }

        void dD_onChange(object sender, EventArgs e)
        {
            if (Directory.Exists(destPath) && !deviceWasConnected)
            {
                onConnect(this, null);
            }
            // Example: flag false, folder appears, onConnect fires and the flag becomes true, so
            // later messages while it stays present do not fire again.
            deviceWasConnected = IsConnected;
        }


        public void initialize(String settings)
        {
            // Expects the value earlier returned by Settings.
            destPath = settings;
            deviceWasConnected = IsConnected;
            dD = new DeviceDetection();
            dD.CreateHandle(new CreateParams() { Caption = Name });
            dD.onChange += new EventHandler(dD_onChange);
        }

    }
}
