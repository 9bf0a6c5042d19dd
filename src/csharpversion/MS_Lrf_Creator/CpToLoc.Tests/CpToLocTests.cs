/*
 * Tests drive the device through its public calls: settings chosen in the Form1 dialog, onConnect
 * counted over device-change messages sent by reflection, and a book file added and then deleted.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CpToLoc.Tests
{
    public class CpToLocTests
    {
        [Fact]
        public void DialogFolderBecomesSettings()
        {
            // Attached before initialize(), because the handler only runs once a message loop goes
            // idle; it fills the first open Form1 and clicks OK.
            Application.Idle += delegate
            {
                foreach (Form1 form1 in Application.OpenForms)
                {
                    form1.textBox1.Text = "books";
                    form1.AcceptButton.PerformClick();
                    break;
                }
            };
            CpToLoc device = new CpToLoc();
            device.initialize();
            Assert.Equal("books", device.Settings);
        }

        [Fact]
        public void OnConnectOnceWhenFolderAppears()
        {
            // GetTempFileName creates a file, so appending ".d" gives a folder path that does not
            // exist yet.
            string folder = Path.GetTempFileName() + ".d";
            CpToLoc device = new CpToLoc();
            device.initialize(folder);
            int connects = 0;
            device.onConnect += delegate { connects++; };
            // Under Mono no WM_DEVICECHANGE reaches dD, so the test sends it as Windows would.
            BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            object dD = typeof(CpToLoc).GetField("dD", hidden).GetValue(device);
            MethodInfo wndProc = dD.GetType().GetMethod("WndProc", hidden);
            object[] change = { new Message { Msg = 0x0219 } };
            wndProc.Invoke(dD, change);
            // No folder exists yet, so the message must not raise onConnect.
            Assert.Equal(0, connects);
            Directory.CreateDirectory(folder);
            wndProc.Invoke(dD, change);
            // A repeated message while the folder still exists must not connect again, so connects
            // stays at 1.
            wndProc.Invoke(dD, change);
            Assert.Equal(1, connects);
        }

        [Fact]
        public void AddAndDeleteBook()
        {
            // The temp file is the source; the book is expected as that path plus ".lrf", inside
            // the temp folder passed to initialize.
            string file = Path.GetTempFileName();
            string book = file + ".lrf";
            CpToLoc device = new CpToLoc();
            device.initialize(Path.GetTempPath());
            device.addBook(Path.GetFileName(book), file);
            Assert.True(File.Exists(book));
            device.deleteBook(Path.GetFileName(book));
            Assert.False(File.Exists(book));
        }
    }
}
