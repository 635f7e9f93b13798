/*
 * Shows this computer's id and takes a product key for it. On OK, a KeyManager built from that id
 * checks the key. An accepted key goes into Key.lic in the folder info.percorso names, and the
 * user is asked to restart. A refused key only shows an error and leaves the dialog open.
 */
using FoxLearn.License;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace EvreVia
{
    public class License : Form
    {
        private Label label1;
        private Label label2;
        private TextBox textBoxId;
        private TextBox textBoxKey;
        private Button buttonOK;

        Info info = new Info();

        private IContainer components = null;

        public License()
        {
            InitializeComponent();
            // The box is read-only, so the id handed to KeyManager on OK is this computed one.
            textBoxId.Text = ComputerInfo.GetComputerId();
        }

        /// <summary>
        /// Only a key that KeyManager accepts is saved, where About and programIsValidate read it.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            KeyManager key = new KeyManager(textBoxId.Text);
            string productKey = textBoxKey.Text;
            // ValidKey takes the key by ref, so the saved value is productKey as ValidKey leaves
            // it, not necessarily the typed text.
            if (key.ValidKey(ref productKey))
            {
                LicenseInfo prod = new LicenseInfo();
                prod.ProductKey = productKey;
                // CreateDirectory does nothing when the folder already exists, so this only
                // matters for the first save.
                Directory.CreateDirectory(info.percorso);
                key.SaveSuretyFile(string.Format("{0}\\Key.lic", info.percorso), prod);
                MessageBox.Show("Licenza registrata. Riavviare il programma.", "Licenza", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            else
            {
                MessageBox.Show("Product Key non valida!", "Licenza", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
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
            textBoxId = new System.Windows.Forms.TextBox();
            textBoxKey = new System.Windows.Forms.TextBox();
            buttonOK = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Text = "Product ID:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 37);
            label2.Name = "label2";
            label2.Text = "Product Key:";
            // 
            // textBoxId
            // 
            textBoxId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxId.Location = new System.Drawing.Point(144, 10);
            textBoxId.Name = "textBoxId";
            textBoxId.ReadOnly = true;
            textBoxId.Size = new System.Drawing.Size(400, 15);
            textBoxId.TabIndex = 10;
            // 
            // textBoxKey
            // 
            textBoxKey.Location = new System.Drawing.Point(144, 34);
            textBoxKey.Name = "textBoxKey";
            textBoxKey.Size = new System.Drawing.Size(400, 22);
            textBoxKey.TabIndex = 0;
            // 
            // buttonOK
            // 
            buttonOK.Location = new System.Drawing.Point(444, 62);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(100, 27);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // License
            // 
            AcceptButton = buttonOK;
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(555, 98);
            Controls.Add(buttonOK);
            Controls.Add(textBoxKey);
            Controls.Add(textBoxId);
            Controls.Add(label2);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "License";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Licenza";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
