namespace EvreVia
{
    partial class Generale
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Topic");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Generale));
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.buttonConnDisc = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.licenzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonNewBroker = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.groupBoxScrivi = new System.Windows.Forms.GroupBox();
            this.buttonScrivi = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxRitieni = new System.Windows.Forms.CheckBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.textBoxTopic = new System.Windows.Forms.TextBox();
            this.buttonCopia = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEspandi = new System.Windows.Forms.Button();
            this.buttonComprimi = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCopia = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBuffer = new System.Windows.Forms.ToolStripMenuItem();
            this.labelReciveStatus = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.groupBoxScrivi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(65, 36);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(244, 24);
            this.comboBox1.TabIndex = 0;
            // 
            // buttonConnDisc
            // 
            this.buttonConnDisc.Enabled = false;
            this.buttonConnDisc.Location = new System.Drawing.Point(12, 66);
            this.buttonConnDisc.Name = "buttonConnDisc";
            this.buttonConnDisc.Size = new System.Drawing.Size(450, 23);
            this.buttonConnDisc.TabIndex = 1;
            this.buttonConnDisc.Text = "Connetti";
            this.buttonConnDisc.UseVisualStyleBackColor = true;
            this.buttonConnDisc.Click += new System.EventHandler(this.buttonConnDisc_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.licenzaToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(846, 28);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // licenzaToolStripMenuItem
            // 
            this.licenzaToolStripMenuItem.Name = "licenzaToolStripMenuItem";
            this.licenzaToolStripMenuItem.Size = new System.Drawing.Size(72, 24);
            this.licenzaToolStripMenuItem.Text = "Licenza";
            this.licenzaToolStripMenuItem.Click += new System.EventHandler(this.licenzaToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(64, 24);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Broker:";
            // 
            // buttonNewBroker
            // 
            this.buttonNewBroker.Location = new System.Drawing.Point(315, 36);
            this.buttonNewBroker.Name = "buttonNewBroker";
            this.buttonNewBroker.Size = new System.Drawing.Size(147, 24);
            this.buttonNewBroker.TabIndex = 4;
            this.buttonNewBroker.Text = "Gestisci";
            this.buttonNewBroker.UseVisualStyleBackColor = true;
            this.buttonNewBroker.Click += new System.EventHandler(this.buttonNewBroker_Click);
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(474, 36);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "TOPIC";
            treeNode1.Text = "Topic";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeView1.PathSeparator = "/";
            this.treeView1.Size = new System.Drawing.Size(360, 471);
            this.treeView1.TabIndex = 5;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(12, 250);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(450, 232);
            this.richTextBox1.TabIndex = 6;
            this.richTextBox1.Text = "";
            // 
            // groupBoxScrivi
            // 
            this.groupBoxScrivi.Controls.Add(this.buttonScrivi);
            this.groupBoxScrivi.Controls.Add(this.label2);
            this.groupBoxScrivi.Controls.Add(this.checkBoxRitieni);
            this.groupBoxScrivi.Controls.Add(this.numericUpDown1);
            this.groupBoxScrivi.Controls.Add(this.richTextBox2);
            this.groupBoxScrivi.Controls.Add(this.textBoxTopic);
            this.groupBoxScrivi.Enabled = false;
            this.groupBoxScrivi.Location = new System.Drawing.Point(12, 95);
            this.groupBoxScrivi.Name = "groupBoxScrivi";
            this.groupBoxScrivi.Size = new System.Drawing.Size(450, 149);
            this.groupBoxScrivi.TabIndex = 7;
            this.groupBoxScrivi.TabStop = false;
            this.groupBoxScrivi.Text = "Scrivi";
            // 
            // buttonScrivi
            // 
            this.buttonScrivi.Location = new System.Drawing.Point(375, 49);
            this.buttonScrivi.Name = "buttonScrivi";
            this.buttonScrivi.Size = new System.Drawing.Size(69, 88);
            this.buttonScrivi.TabIndex = 13;
            this.buttonScrivi.Text = "Invia";
            this.buttonScrivi.UseVisualStyleBackColor = true;
            this.buttonScrivi.Click += new System.EventHandler(this.buttonScrivi_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 121);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 16);
            this.label2.TabIndex = 12;
            this.label2.Text = "QoS:";
            // 
            // checkBoxRitieni
            // 
            this.checkBoxRitieni.AutoSize = true;
            this.checkBoxRitieni.Location = new System.Drawing.Point(303, 117);
            this.checkBoxRitieni.Name = "checkBoxRitieni";
            this.checkBoxRitieni.Size = new System.Drawing.Size(66, 20);
            this.checkBoxRitieni.TabIndex = 12;
            this.checkBoxRitieni.Text = "Ritieni";
            this.checkBoxRitieni.UseVisualStyleBackColor = true;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(53, 118);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(66, 22);
            this.numericUpDown1.TabIndex = 12;
            // 
            // richTextBox2
            // 
            this.richTextBox2.Location = new System.Drawing.Point(6, 49);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.Size = new System.Drawing.Size(363, 65);
            this.richTextBox2.TabIndex = 12;
            this.richTextBox2.Text = "";
            this.richTextBox2.Enter += new System.EventHandler(this.richTextBox2_Enter);
            this.richTextBox2.Leave += new System.EventHandler(this.richTextBox2_Leave);
            // 
            // textBoxTopic
            // 
            this.textBoxTopic.Location = new System.Drawing.Point(6, 21);
            this.textBoxTopic.Name = "textBoxTopic";
            this.textBoxTopic.Size = new System.Drawing.Size(438, 22);
            this.textBoxTopic.TabIndex = 0;
            this.textBoxTopic.Enter += new System.EventHandler(this.textBoxTopic_Enter);
            this.textBoxTopic.Leave += new System.EventHandler(this.textBoxTopic_Leave);
            // 
            // buttonCopia
            // 
            this.buttonCopia.Location = new System.Drawing.Point(12, 513);
            this.buttonCopia.Name = "buttonCopia";
            this.buttonCopia.Size = new System.Drawing.Size(450, 29);
            this.buttonCopia.TabIndex = 8;
            this.buttonCopia.Text = "Copia Testo";
            this.buttonCopia.UseVisualStyleBackColor = true;
            this.buttonCopia.Click += new System.EventHandler(this.buttonCopia_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Red;
            this.panel1.Location = new System.Drawing.Point(12, 548);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(822, 10);
            this.panel1.TabIndex = 9;
            // 
            // buttonEspandi
            // 
            this.buttonEspandi.Location = new System.Drawing.Point(474, 513);
            this.buttonEspandi.Name = "buttonEspandi";
            this.buttonEspandi.Size = new System.Drawing.Size(183, 29);
            this.buttonEspandi.TabIndex = 10;
            this.buttonEspandi.Text = "Espandi Tutto";
            this.buttonEspandi.UseVisualStyleBackColor = true;
            this.buttonEspandi.Click += new System.EventHandler(this.buttonEspandi_Click);
            // 
            // buttonComprimi
            // 
            this.buttonComprimi.Location = new System.Drawing.Point(663, 515);
            this.buttonComprimi.Name = "buttonComprimi";
            this.buttonComprimi.Size = new System.Drawing.Size(171, 24);
            this.buttonComprimi.TabIndex = 11;
            this.buttonComprimi.Text = "Comprimi Tutto";
            this.buttonComprimi.UseVisualStyleBackColor = true;
            this.buttonComprimi.Click += new System.EventHandler(this.buttonComprimi_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopia,
            this.toolStripMenuItemBuffer});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(145, 52);
            // 
            // toolStripMenuItemCopia
            // 
            this.toolStripMenuItemCopia.Name = "toolStripMenuItemCopia";
            this.toolStripMenuItemCopia.Size = new System.Drawing.Size(144, 24);
            this.toolStripMenuItemCopia.Text = "Copia";
            this.toolStripMenuItemCopia.Click += new System.EventHandler(this.toolStripMenuItemCopia_Click);
            // 
            // toolStripMenuItemBuffer
            // 
            this.toolStripMenuItemBuffer.Name = "toolStripMenuItemBuffer";
            this.toolStripMenuItemBuffer.Size = new System.Drawing.Size(144, 24);
            this.toolStripMenuItemBuffer.Text = "Bufferizza";
            // 
            // labelReciveStatus
            // 
            this.labelReciveStatus.AutoSize = true;
            this.labelReciveStatus.Location = new System.Drawing.Point(12, 485);
            this.labelReciveStatus.Name = "labelReciveStatus";
            this.labelReciveStatus.Size = new System.Drawing.Size(14, 16);
            this.labelReciveStatus.TabIndex = 13;
            this.labelReciveStatus.Text = " -";
            // 
            // Generale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 562);
            this.Controls.Add(this.labelReciveStatus);
            this.Controls.Add(this.buttonComprimi);
            this.Controls.Add(this.buttonEspandi);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.buttonConnDisc);
            this.Controls.Add(this.groupBoxScrivi);
            this.Controls.Add(this.buttonCopia);
            this.Controls.Add(this.buttonNewBroker);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.richTextBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Generale";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EvreVia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Generale_FormClosing);
            this.Load += new System.EventHandler(this.Generale_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBoxScrivi.ResumeLayout(false);
            this.groupBoxScrivi.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button buttonConnDisc;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem licenzaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonNewBroker;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.GroupBox groupBoxScrivi;
        private System.Windows.Forms.Button buttonCopia;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonEspandi;
        private System.Windows.Forms.Button buttonComprimi;
        private System.Windows.Forms.Button buttonScrivi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxRitieni;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.TextBox textBoxTopic;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopia;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBuffer;
        private System.Windows.Forms.Label labelReciveStatus;
    }
}
