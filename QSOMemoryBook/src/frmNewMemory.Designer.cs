namespace QSOMemoryBook;

partial class frmNewMemory
{
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Label lblCallsignPrompt;
    private System.Windows.Forms.TextBox txtCallsign;
    private System.Windows.Forms.Button btnLookup;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        lblCallsignPrompt = new Label();
        txtCallsign = new TextBox();
        btnLookup = new Button();
        SuspendLayout();

        lblCallsignPrompt.AutoSize = true;
        lblCallsignPrompt.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblCallsignPrompt.Location = new Point(30, 31);
        lblCallsignPrompt.Name = "lblCallsignPrompt";
        lblCallsignPrompt.Size = new Size(56, 17);
        lblCallsignPrompt.TabIndex = 0;
        lblCallsignPrompt.Text = "Callsign:";

        txtCallsign.CharacterCasing = CharacterCasing.Upper;
        txtCallsign.Location = new Point(92, 30);
        txtCallsign.Name = "txtCallsign";
        txtCallsign.Size = new Size(200, 23);
        txtCallsign.TabIndex = 1;

        btnLookup.BackColor = Color.LightGray;
        btnLookup.Location = new Point(115, 79);
        btnLookup.Name = "btnLookup";
        btnLookup.Size = new Size(100, 30);
        btnLookup.TabIndex = 2;
        btnLookup.Text = "LOOKUP";
        btnLookup.UseVisualStyleBackColor = false;
        btnLookup.Click += btnLookup_Click;

        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.DarkGray;
        ClientSize = new Size(384, 121);
        Controls.Add(btnLookup);
        Controls.Add(txtCallsign);
        Controls.Add(lblCallsignPrompt);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmNewMemory";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "New QSO Memory";

        ResumeLayout(false);
        PerformLayout();
    }
}
