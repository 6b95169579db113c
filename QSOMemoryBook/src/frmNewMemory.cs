/*
 * A modal prompt that only collects a callsign. The caller reads EnteredCallsign after ShowDialog
 * returns OK, which happens only when the box is not blank.
 */
namespace QSOMemoryBook;

public partial class frmNewMemory : Form
{
    public string EnteredCallsign => txtCallsign.Text.Trim().ToUpper();

    public frmNewMemory()
    {
        InitializeComponent();
    }

    public void FocusCallsignEntry()
    {
        txtCallsign.Select();
        txtCallsign.Focus();
    }

    private void btnLookup_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrWhiteSpace(txtCallsign.Text))
        {
            MessageBox.Show("Enter a callsign first.", "New QSO Memory");
            txtCallsign.Focus();
            return;
        }

        DialogResult = DialogResult.OK;
        Close();
    }
}
