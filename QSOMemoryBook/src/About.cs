/*
 * A small fixed dialog built in code, like frmEvaluation: the product name, the version of this
 * assembly and a button that closes it. frmBrowse and frmMain show it from their ABOUT tabs.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace QSOMemoryBook;

internal sealed class About : Form
{
    internal About()
    {
        var version = Assembly.GetExecutingAssembly().GetName().Version;

        Text = "About QSO Memory Book";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ClientSize = new Size(400, 200);
        BackColor = Color.FromArgb(42, 35, 27);
        ForeColor = Color.White;
        Font = new Font("Segoe UI", 10f);

        var title = new Label { Text = "QSO MEMORY BOOK", AutoSize = false, Bounds = new Rectangle(20, 24, 360, 40), TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 18f, FontStyle.Bold), ForeColor = Color.Gold };
        var versionLabel = new Label { Text = $"Version {version?.Major}.{version?.Minor}", AutoSize = false, Bounds = new Rectangle(20, 72, 360, 30), TextAlign = ContentAlignment.MiddleCenter };
        var okBtn = new Button { Text = "OK", Bounds = new Rectangle(150, 136, 100, 36), DialogResult = DialogResult.OK };
        Controls.AddRange(new Control[] { title, versionLabel, okBtn });
        AcceptButton = okBtn;
        CancelButton = okBtn;
    }
}
