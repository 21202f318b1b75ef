/*
 * Produces a new file by adding a repeating password byte to each file byte modulo 256, or by
 * subtracting it back, and saves the result wherever the user chooses. LoadElements must run first
 * to build the alphabet and addition table that Encrypt looks values up in. Encrypt reports
 * success or any exception in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace Mega_Encryption
{
    class Encryption
    {
        public static void LoadElements(ref byte[] abc, ref byte[,] table)
        {
            // Each index holds its own byte value, so looking a byte up in abc returns its value.
            abc = new byte[256];
            for (int i = 0; i < 256; i++)
                abc[i] = Convert.ToByte(i);
            table = new byte[256, 256];
            for (int i = 0; i < 256; i++)
            {
                for (int j = 0; j < 256; j++)
                    table[i, j] = abc[(i + j) % 256];
            }
        }
        public static void Encrypt(string path, string psw, byte[] abc, byte[,] table, Encryption_State e)
        {
            try
            {
                byte[] inf, pass, key, cod;
                inf = File.ReadAllBytes(path);
                pass = Encoding.ASCII.GetBytes(psw);
                cod = new byte[inf.Length];
                key = new byte[inf.Length];
                // The password bytes repeat across the whole file length. An empty password makes
                // the modulo throw, and the catch reports it. Encoding.ASCII turns non-ASCII
                // characters into '?' bytes.
                for (int i = 0; i < inf.Length; i++)
                    key[i] = pass[i % pass.Length];
                if (e == Encryption_State.Encrypt)
                {
                    for (int i = 0; i < inf.Length; i++)
                    {
                        byte v = inf[i],
                             k = key[i];
                        int V = -1, K = -1;
                        for (int j = 0; j < 256; j++)
                            if (abc[j] == v)
                            {
                                V = j;
                                break;
                            }
                        for (int j = 0; j < 256; j++)
                            if (abc[j] == k)
                            {
                                K = j;
                                break;
                            }
                        // The key byte picks the row and the data byte picks the column, so key
                        // 200 on data byte 100 gives 44.
                        cod[i] = table[K, V];
                    }
                }
                else if (e == Encryption_State.Decrypt)
                {
                    for (int i = 0; i < inf.Length; i++)
                    {
                        byte v = inf[i],
                             k = key[i];
                        int V = -1, K = -1;
                        for (int j = 0; j < 256; j++)
                            if (abc[j] == k)
                            {
                                K = j;
                                break;
                            }
                        // Searching row K for the stored byte undoes the addition: in row 200, the
                        // value 44 sits at column 100, which gives back the original byte.
                        for (int j = 0; j < 256; j++)
                            if (table[K, j] == v)
                            {
                                V = j;
                                break;
                            }
                        cod[i] = abc[V];
                    }
                }
                string extension = Path.GetExtension(path);
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    // The filter keeps the source file's extension for the output.
                    sfd.Filter = "Files (*" + extension + ") | *" + extension;
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        // Nothing is written if the dialog is cancelled.
                        File.WriteAllBytes(sfd.FileName, cod);
                        MessageBox.Show("File regenerated successfully", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\nTry again...", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
