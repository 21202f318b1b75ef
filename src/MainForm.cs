/*
 * Lets the user pick a file and type a masked password, then passes both, with a direction, to
 * Encryption.Encrypt. The abc and table arrays are filled once when the form is built and reused
 * by every run.
 */
using System;
using System.Windows.Forms;

namespace Mega_Encryption
{
    class MainForm : Form
    {
        /// <summary>
        /// Both stay null until LoadElements fills them through ref in the constructor.
        /// </summary>
        byte[] abc;
        byte[,] table;
        TextBox path = new TextBox { Width = 250 };
        TextBox password = new TextBox { Width = 250, PasswordChar = '*' };

        public MainForm()
        {
            // Runs first so the arrays are ready before any button click reaches Run.
            Encryption.LoadElements(ref abc, ref table);
            Text = "Mega Encryption";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.Add(new Label { Text = "File:", AutoSize = true });
            panel.Controls.Add(path);
            panel.Controls.Add(NewButton("Browse...", Browse));
            panel.Controls.Add(new Label { Text = "Password:", AutoSize = true });
            panel.Controls.Add(password);
            panel.Controls.Add(NewButton("Encrypt", (s, e) => Run(Encryption_State.Encrypt)));
            panel.Controls.Add(NewButton("Decrypt", (s, e) => Run(Encryption_State.Decrypt)));
            Controls.Add(panel);
        }
        static Button NewButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text };
            button.Click += click;
            return button;
        }
        void Browse(object sender, EventArgs e)
        {
            // Cancelling keeps the current path, and the dialog is disposed either way.
            using (OpenFileDialog ofd = new OpenFileDialog())
                if (ofd.ShowDialog() == DialogResult.OK)
                    path.Text = ofd.FileName;
        }
        /// <summary>
        /// Reads both boxes at click time, so later edits are used.
        /// </summary>
        void Run(Encryption_State state)
        {
            Encryption.Encrypt(path.Text, password.Text, abc, table, state);
        }
    }
}
