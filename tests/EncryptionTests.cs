/*
 * Tests Encryption.Encrypt end to end. Each test prepares a file in a temporary folder and runs
 * with a fixed password while a timer answers the Save As window and closes any other window. It
 * then checks that window's title and the bytes written.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Mega_Encryption
{
    public class EncryptionTests
    {
        static readonly byte[] plain = { 0, 10, 200, 250, 255, 7 };
        const string psw = "kEy";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own empty random
        /// folder.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        static byte[] Shift(byte[] bytes)
        {
            // Adds the password character at position i modulo its length, wrapping past 255. For
            // example, byte 250 at index 3 gets 'k' (107), giving 357, which is stored as 101.
            return bytes.Select((b, i) => (byte)(b + psw[i % psw.Length])).ToArray();
        }

        static string Run(string input, string output, Encryption_State state)
        {
            byte[] abc = null;
            byte[,] table = null;
            Encryption.LoadElements(ref abc, ref table);
            string caption = null;
            // Polls every 100 ms through this thread's message loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.Text == "Save As")
                    {
                        form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = output;
                        form.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    }
                    else
                    {
                        // The title of the last window closed is the one returned, and it stays
                        // null if no such window appeared.
                        caption = form.Text;
                        form.Close();
                    }
                }
            };
            timer.Start();
            Encryption.Encrypt(input, psw, abc, table, state);
            timer.Stop();
            return caption;
        }

        [Fact]
        public void EncryptSavesBytesShiftedByPassword()
        {
            string input = Path.Combine(dir, "plain.bin"), output = Path.Combine(dir, "coded.bin");
            File.WriteAllBytes(input, plain);
            Assert.Equal("Information", Run(input, output, Encryption_State.Encrypt));
            Assert.Equal(Shift(plain), File.ReadAllBytes(output));
        }

        [Fact]
        public void DecryptRestoresOriginalBytes()
        {
            string input = Path.Combine(dir, "coded.bin"), output = Path.Combine(dir, "plain.bin");
            File.WriteAllBytes(input, Shift(plain));
            Assert.Equal("Information", Run(input, output, Encryption_State.Decrypt));
            Assert.Equal(plain, File.ReadAllBytes(output));
        }

        [Fact]
        public void UnreadableFileWarnsAndWritesNothing()
        {
            Assert.Equal("Warning", Run(Path.Combine(dir, "missing.bin"), Path.Combine(dir, "out.bin"), Encryption_State.Encrypt));
            // Nothing was written to this test's folder beforehand, so any file here would have
            // come from the failed run.
            Assert.Empty(Directory.GetFiles(dir));
        }
    }
}
