/*
 * Declares the help window's text box and close button and their first layout, which
 * ApplyPcdHelpBrand later moves and restyles; Dispose releases the components container when there
 * is one.
 */
namespace QSOMemoryBook
{
    partial class frmHamSpeak
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox rtbHamSpeak;
        private System.Windows.Forms.Button btnHamSpeakClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            rtbHamSpeak = new System.Windows.Forms.RichTextBox();
            btnHamSpeakClose = new System.Windows.Forms.Button();
            SuspendLayout();
            rtbHamSpeak.BackColor = System.Drawing.Color.Linen;
            rtbHamSpeak.DetectUrls = false;
            rtbHamSpeak.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            rtbHamSpeak.Location = new System.Drawing.Point(12, 12);
            rtbHamSpeak.Name = "rtbHamSpeak";
            rtbHamSpeak.ReadOnly = true;
            rtbHamSpeak.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            rtbHamSpeak.Size = new System.Drawing.Size(651, 623);
            rtbHamSpeak.TabIndex = 0;
            rtbHamSpeak.Text = "";
            btnHamSpeakClose.BackColor = System.Drawing.Color.Olive;
            btnHamSpeakClose.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnHamSpeakClose.ForeColor = System.Drawing.Color.Black;
            btnHamSpeakClose.Location = new System.Drawing.Point(588, 650);
            btnHamSpeakClose.Name = "btnHamSpeakClose";
            btnHamSpeakClose.Size = new System.Drawing.Size(75, 30);
            btnHamSpeakClose.TabIndex = 1;
            btnHamSpeakClose.Text = "CLOSE";
            btnHamSpeakClose.UseVisualStyleBackColor = false;
            btnHamSpeakClose.Click += new System.EventHandler(btnHamSpeakClose_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(684, 692);
            Controls.Add(btnHamSpeakClose);
            Controls.Add(rtbHamSpeak);
            Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ForeColor = System.Drawing.Color.WhiteSmoke;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmHamSpeak";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Ham Speak — Quick Search Phrases";
            ResumeLayout(false);
        }
    }
}
