/*
 * Edits the broker records that LanbefenXML stores, each a row of six strings: name, address,
 * port, secure flag, user and password. The list box shows the first string of each row in
 * LeggiXml order, and selecting an entry fills the fields from its row. Nuovo, Salva and Elimina
 * each change the stored rows through LanbefenXML and then rebuild the list with CaricaLista, so
 * list positions and row indexes stay in step.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvreVia
{
    public class ListaBroker : Form
    {
        private ListBox listBoxBroker;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox textBoxNome;
        private TextBox textBoxIndirizzo;
        private NumericUpDown numericUpDownPorta;
        private CheckBox checkBoxSecure;
        private TextBox textBoxUser;
        private TextBox textBoxPassword;
        private Button buttonNuovo;
        private Button buttonSalva;
        private Button buttonElimina;

        private LanbefenXML lanbefenXML = new LanbefenXML();

        private IContainer components = null;

        public ListaBroker()
        {
            InitializeComponent();
            CaricaLista();
        }

        /// <summary>
        /// The list keeps LeggiXml's order, so its index is the one ModificaXml and RemoveXml take.
        /// </summary>
        private void CaricaLista()
        {
            // Clearing leaves no selection, which is why Nuovo and Salva set SelectedIndex again
            // after this call, while Elimina leaves the form with none.
            listBoxBroker.Items.Clear();
            foreach (string[] element in lanbefenXML.LeggiXml())
            {
                listBoxBroker.Items.Add(element[0]);
            }
        }

        private void listBoxBroker_SelectedIndexChanged(object sender, EventArgs e)
        {
            int ind = listBoxBroker.SelectedIndex;
            if (ind != -1)
            {
                // The rows are read afresh, so the fields show the stored record and discard any
                // unsaved edits to the previous one.
                string[] broker = lanbefenXML.LeggiXml()[ind];
                textBoxNome.Text = broker[0];
                textBoxIndirizzo.Text = broker[1];
                // Port and flag are stored as text. A non-numeric port or a flag other than
                // True/False throws here, and so does a port outside the control's 0 to 65535
                // range.
                numericUpDownPorta.Value = Convert.ToInt32(broker[2]);
                checkBoxSecure.Checked = Convert.ToBoolean(broker[3]);
                textBoxUser.Text = broker[4];
                textBoxPassword.Text = broker[5];
            }
        }

        private void buttonNuovo_Click(object sender, EventArgs e)
        {
            lanbefenXML.NewXml();
            CaricaLista();
            // The new row is taken to be the last one; setting SelectedIndex fires
            // SelectedIndexChanged, which loads it into the fields.
            listBoxBroker.SelectedIndex = listBoxBroker.Items.Count - 1;
        }

        private void buttonSalva_Click(object sender, EventArgs e)
        {
            int ind = listBoxBroker.SelectedIndex;
            if (ind != -1)
            {
                // The cast is safe in range because the control caps the value at 65535.
                lanbefenXML.ModificaXml(ind, textBoxNome.Text, textBoxIndirizzo.Text, (int)numericUpDownPorta.Value, checkBoxSecure.Checked, textBoxUser.Text, textBoxPassword.Text);
                CaricaLista();
                // Re-selecting after the rebuild fires SelectedIndexChanged again, so the fields
                // show the row as it was saved.
                listBoxBroker.SelectedIndex = ind;
            }
        }

        private void buttonElimina_Click(object sender, EventArgs e)
        {
            // RemoveXml throws on an index outside the list, so nothing is removed without a selection.
            int ind = listBoxBroker.SelectedIndex;
            if (ind != -1)
            {
                lanbefenXML.RemoveXml(ind);
                // No entry is selected afterwards, and the fields keep the removed broker's values
                // until another entry is picked.
                CaricaLista();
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
            listBoxBroker = new System.Windows.Forms.ListBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            textBoxNome = new System.Windows.Forms.TextBox();
            textBoxIndirizzo = new System.Windows.Forms.TextBox();
            numericUpDownPorta = new System.Windows.Forms.NumericUpDown();
            checkBoxSecure = new System.Windows.Forms.CheckBox();
            textBoxUser = new System.Windows.Forms.TextBox();
            textBoxPassword = new System.Windows.Forms.TextBox();
            buttonNuovo = new System.Windows.Forms.Button();
            buttonSalva = new System.Windows.Forms.Button();
            buttonElimina = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownPorta)).BeginInit();
            SuspendLayout();
            // 
            // listBoxBroker
            // 
            listBoxBroker.ItemHeight = 16;
            listBoxBroker.Location = new System.Drawing.Point(12, 12);
            listBoxBroker.Name = "listBoxBroker";
            listBoxBroker.Size = new System.Drawing.Size(200, 196);
            listBoxBroker.TabIndex = 0;
            listBoxBroker.SelectedIndexChanged += new System.EventHandler(listBoxBroker_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(224, 15);
            label1.Name = "label1";
            label1.Text = "Nome:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(224, 43);
            label2.Name = "label2";
            label2.Text = "Indirizzo:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(224, 71);
            label3.Name = "label3";
            label3.Text = "Porta:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(224, 127);
            label4.Name = "label4";
            label4.Text = "User:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(224, 155);
            label5.Name = "label5";
            label5.Text = "Password:";
            // 
            // textBoxNome
            // 
            textBoxNome.Location = new System.Drawing.Point(310, 12);
            textBoxNome.Name = "textBoxNome";
            textBoxNome.Size = new System.Drawing.Size(240, 22);
            textBoxNome.TabIndex = 1;
            // 
            // textBoxIndirizzo
            // 
            textBoxIndirizzo.Location = new System.Drawing.Point(310, 40);
            textBoxIndirizzo.Name = "textBoxIndirizzo";
            textBoxIndirizzo.Size = new System.Drawing.Size(240, 22);
            textBoxIndirizzo.TabIndex = 2;
            // 
            // numericUpDownPorta
            // 
            numericUpDownPorta.Location = new System.Drawing.Point(310, 68);
            numericUpDownPorta.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            numericUpDownPorta.Name = "numericUpDownPorta";
            numericUpDownPorta.Size = new System.Drawing.Size(100, 22);
            numericUpDownPorta.TabIndex = 3;
            // 
            // checkBoxSecure
            // 
            checkBoxSecure.AutoSize = true;
            checkBoxSecure.Location = new System.Drawing.Point(310, 96);
            checkBoxSecure.Name = "checkBoxSecure";
            checkBoxSecure.TabIndex = 4;
            checkBoxSecure.Text = "Secure";
            checkBoxSecure.UseVisualStyleBackColor = true;
            // 
            // textBoxUser
            // 
            textBoxUser.Location = new System.Drawing.Point(310, 124);
            textBoxUser.Name = "textBoxUser";
            textBoxUser.Size = new System.Drawing.Size(240, 22);
            textBoxUser.TabIndex = 5;
            // 
            // textBoxPassword
            // 
            textBoxPassword.Location = new System.Drawing.Point(310, 152);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.Size = new System.Drawing.Size(240, 22);
            textBoxPassword.TabIndex = 6;
            textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonNuovo
            // 
            buttonNuovo.Location = new System.Drawing.Point(12, 214);
            buttonNuovo.Name = "buttonNuovo";
            buttonNuovo.Size = new System.Drawing.Size(200, 27);
            buttonNuovo.TabIndex = 7;
            buttonNuovo.Text = "Nuovo";
            buttonNuovo.UseVisualStyleBackColor = true;
            buttonNuovo.Click += new System.EventHandler(buttonNuovo_Click);
            // 
            // buttonSalva
            // 
            buttonSalva.Location = new System.Drawing.Point(310, 214);
            buttonSalva.Name = "buttonSalva";
            buttonSalva.Size = new System.Drawing.Size(117, 27);
            buttonSalva.TabIndex = 8;
            buttonSalva.Text = "Salva";
            buttonSalva.UseVisualStyleBackColor = true;
            buttonSalva.Click += new System.EventHandler(buttonSalva_Click);
            // 
            // buttonElimina
            // 
            buttonElimina.Location = new System.Drawing.Point(433, 214);
            buttonElimina.Name = "buttonElimina";
            buttonElimina.Size = new System.Drawing.Size(117, 27);
            buttonElimina.TabIndex = 9;
            buttonElimina.Text = "Elimina";
            buttonElimina.UseVisualStyleBackColor = true;
            buttonElimina.Click += new System.EventHandler(buttonElimina_Click);
            // 
            // ListaBroker
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(562, 253);
            Controls.Add(buttonElimina);
            Controls.Add(buttonSalva);
            Controls.Add(buttonNuovo);
            Controls.Add(textBoxPassword);
            Controls.Add(textBoxUser);
            Controls.Add(checkBoxSecure);
            Controls.Add(numericUpDownPorta);
            Controls.Add(textBoxIndirizzo);
            Controls.Add(textBoxNome);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(listBoxBroker);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ListaBroker";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Broker";
            ((System.ComponentModel.ISupportInitialize)(numericUpDownPorta)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
