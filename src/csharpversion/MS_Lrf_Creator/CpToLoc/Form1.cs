/*
 * A small dialog whose OK button sits below the text box and is the accept button, so Enter or a
 * click closes it with DialogResult.OK.
 */
using System.Windows.Forms;

namespace CpToLoc
{
    public class Form1 : Form
    {
        public TextBox textBox1 = new TextBox();

        public Form1()
        {
            Button button1 = new Button { Text = "OK", DialogResult = DialogResult.OK, Top = textBox1.Bottom };
            Controls.Add(textBox1);
            Controls.Add(button1);
            AcceptButton = button1;
        }
    }
}
