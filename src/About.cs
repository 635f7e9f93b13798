/*
 * Shows an About dialog that, on load, reads this machine's computer ID, loads the Key.lic license
 * file from the folder named in Info, and fills in the product key and license type. The key read
 * from the file is validated first and then split into fields. All of those fields must match
 * Info's three product codes and version before the key is shown. The constructor sets the wait
 * cursor and the end of the Load handler restores the default cursor.
 */
using FoxLearn.License;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvreVia
{
    public class About : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox textBoxLanbefen;
        private TextBox textBox1;
        private TextBox textBoxId;
        private TextBox textBoxKey;
        private TextBox textBoxLicense;

        Info info = new Info();

        private IContainer components = null;

        public About()
        {
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
        }
        private void About_Load(object sender, EventArgs e)
        {

            textBoxId.Text = ComputerInfo.GetComputerId();

            KeyManager key = new KeyManager(textBoxId.Text);

            LicenseInfo prod = new LicenseInfo();

            int rispost = key.LoadSuretyFile(string.Format("{0}\\Key.lic", info.percorso), ref prod);

            string key1;

            key1 = prod.ProductKey;

                // If the key fails validation, no text box is changed, so the key and license
                // fields keep their "----" placeholders.
                if (key.ValidKey(ref key1))
                {
                    KeyValuesClass k = new KeyValuesClass();
                    if (key.DisassembleKey(key1, ref k))
                    {
                        if (k.Header == info.ProductCode1 && k.Footer == info.ProductCode2 && k.ProductCode == info.ProductCode3 && k.Version == info.Versione)
                        {
                            textBoxKey.Text = key1;

                            if (k.Type == LicenseType.TRIAL)
                            {
                                // Days left is the expiration date minus today's date, so a key
                                // expiring 10 days from today shows "Trial (-10 day/s)".
                                textBoxLicense.Text = string.Format("Trial (-{0} day/s)", (k.Expiration - DateTime.Now.Date).Days);
                            }
                            else
                            {
                                textBoxLicense.Text = "FULL";
                            }
                        }
                        else
                        {
                            // A key that decodes but carries other product codes or another
                            // version is shown as MISSING, and the key itself is not displayed.
                            textBoxLicense.Text = "MISSING";
                        }
                    }
                    else
                    {
                        textBoxLicense.Text = "ERROR";
                    }

                }
            Cursor.Current = Cursors.Default;
        }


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
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            textBoxLanbefen = new System.Windows.Forms.TextBox();
            textBox1 = new System.Windows.Forms.TextBox();
            textBoxId = new System.Windows.Forms.TextBox();
            textBoxKey = new System.Windows.Forms.TextBox();
            textBoxLicense = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(96, 16);
            label1.TabIndex = 0;
            label1.Text = "Product Name:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 65);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(72, 16);
            label2.TabIndex = 1;
            label2.Text = "Product ID:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 93);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(82, 16);
            label3.TabIndex = 2;
            label3.Text = "Product Key:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(12, 121);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(92, 16);
            label4.TabIndex = 3;
            label4.Text = "License Type:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(12, 37);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(55, 16);
            label5.TabIndex = 4;
            label5.Text = "Contact:";
            // 
            // textBoxLanbefen
            // 
            textBoxLanbefen.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxLanbefen.Location = new System.Drawing.Point(144, 10);
            textBoxLanbefen.Name = "textBoxLanbefen";
            textBoxLanbefen.ReadOnly = true;
            textBoxLanbefen.Size = new System.Drawing.Size(400, 15);
            textBoxLanbefen.TabIndex = 10;
            textBoxLanbefen.Text = "EvreVia - Diervsoft";
            // 
            // textBox1
            // 
            textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox1.Location = new System.Drawing.Point(144, 37);
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new System.Drawing.Size(400, 15);
            textBox1.TabIndex = 11;
            textBox1.Text = "info@vendor.example";
            // 
            // textBoxId
            // 
            textBoxId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxId.Location = new System.Drawing.Point(144, 66);
            textBoxId.Name = "textBoxId";
            textBoxId.ReadOnly = true;
            textBoxId.Size = new System.Drawing.Size(400, 15);
            textBoxId.TabIndex = 12;
            textBoxId.Text = "----";
            // 
            // textBoxKey
            // 
            textBoxKey.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxKey.Location = new System.Drawing.Point(144, 93);
            textBoxKey.Name = "textBoxKey";
            textBoxKey.ReadOnly = true;
            textBoxKey.Size = new System.Drawing.Size(400, 15);
            textBoxKey.TabIndex = 13;
            textBoxKey.Text = "----";
            // 
            // textBoxLicense
            // 
            textBoxLicense.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxLicense.Location = new System.Drawing.Point(144, 122);
            textBoxLicense.Name = "textBoxLicense";
            textBoxLicense.ReadOnly = true;
            textBoxLicense.Size = new System.Drawing.Size(400, 15);
            textBoxLicense.TabIndex = 14;
            textBoxLicense.Text = "----";
            // 
            // About
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(555, 147);
            Controls.Add(textBoxLicense);
            Controls.Add(textBoxKey);
            Controls.Add(textBoxId);
            Controls.Add(textBox1);
            Controls.Add(textBoxLanbefen);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "About";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "About";
            Load += new System.EventHandler(About_Load);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
