namespace QSOMemoryBook;

partial class frmRegistration
{
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.Label lblCallsign;
    private System.Windows.Forms.TextBox txtCallsign;
    private System.Windows.Forms.Label lblKey;
    private System.Windows.Forms.TextBox txtRegistrationKey;
    private System.Windows.Forms.Button btnRegister;
    private System.Windows.Forms.Button btnCancel;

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
        this.lblTitle = new System.Windows.Forms.Label();
        this.lblCallsign = new System.Windows.Forms.Label();
        this.txtCallsign = new System.Windows.Forms.TextBox();
        this.lblKey = new System.Windows.Forms.Label();
        this.txtRegistrationKey = new System.Windows.Forms.TextBox();
        this.btnRegister = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();

        // lblTitle
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.lblTitle.Location = new System.Drawing.Point(137, 20);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new System.Drawing.Size(205, 17);
        this.lblTitle.TabIndex = 0;
        this.lblTitle.Text = "QSO Memory Book Registration";

        // lblCallsign
        this.lblCallsign.AutoSize = true;
        this.lblCallsign.Location = new System.Drawing.Point(81, 84);
        this.lblCallsign.Name = "lblCallsign";
        this.lblCallsign.Size = new System.Drawing.Size(52, 15);
        this.lblCallsign.TabIndex = 1;
        this.lblCallsign.Text = "Callsign:";

        // txtCallsign
        this.txtCallsign.BackColor = System.Drawing.Color.LavenderBlush;
        this.txtCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        this.txtCallsign.Location = new System.Drawing.Point(137, 82);
        this.txtCallsign.Name = "txtCallsign";
        this.txtCallsign.Size = new System.Drawing.Size(100, 23);
        this.txtCallsign.TabIndex = 2;

        // lblKey
        this.lblKey.AutoSize = true;
        this.lblKey.Location = new System.Drawing.Point(38, 120);
        this.lblKey.Name = "lblKey";
        this.lblKey.Size = new System.Drawing.Size(95, 15);
        this.lblKey.TabIndex = 3;
        this.lblKey.Text = "Registration Key:";

        // txtRegistrationKey
        this.txtRegistrationKey.BackColor = System.Drawing.Color.LavenderBlush;
        this.txtRegistrationKey.Location = new System.Drawing.Point(137, 120);
        this.txtRegistrationKey.Multiline = true;
        this.txtRegistrationKey.Name = "txtRegistrationKey";
        this.txtRegistrationKey.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.txtRegistrationKey.Size = new System.Drawing.Size(242, 109);
        this.txtRegistrationKey.TabIndex = 4;

        // btnRegister
        this.btnRegister.BackColor = System.Drawing.Color.DarkSeaGreen;
        this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnRegister.Location = new System.Drawing.Point(137, 235);
        this.btnRegister.Name = "btnRegister";
        this.btnRegister.Size = new System.Drawing.Size(75, 23);
        this.btnRegister.TabIndex = 5;
        this.btnRegister.Text = "REGISTER";
        this.btnRegister.UseVisualStyleBackColor = false;
        this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);

        // btnCancel
        this.btnCancel.BackColor = System.Drawing.Color.OrangeRed;
        this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnCancel.Location = new System.Drawing.Point(304, 235);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 6;
        this.btnCancel.Text = "CANCEL";
        this.btnCancel.UseVisualStyleBackColor = false;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

        // frmRegistration
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.OldLace;
        this.ClientSize = new System.Drawing.Size(454, 289);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnRegister);
        this.Controls.Add(this.txtRegistrationKey);
        this.Controls.Add(this.lblKey);
        this.Controls.Add(this.txtCallsign);
        this.Controls.Add(this.lblCallsign);
        this.Controls.Add(this.lblTitle);
        this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmRegistration";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "QSO Memory Book Registration";

        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
