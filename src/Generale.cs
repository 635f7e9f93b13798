/*
 * Runs a desktop MQTT client window. Once the license check at load passes, the user picks a
 * broker from the list read by lanbefenXML, connects, and subscribes to every topic. Each incoming
 * message is marshalled to the UI thread and added to a tree whose levels are the '/'-separated
 * parts of its topic, with a message count on the last level. The latest payload and count for
 * each topic live in three parallel lists. Selecting a node turns its path back into a topic key
 * that looks up and shows that payload, indented when it parses as JSON. The write group publishes
 * a typed topic and payload with a chosen QoS and retain flag, and is enabled only after a
 * successful connection.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows.Forms;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace EvreVia
{
    public partial class Generale : Form
    {
        /// <summary>
        /// Source of the broker list. AddBroker and buttonConnDisc_Click both call LeggiXml and
        /// rely on it returning entries in the same order.
        /// </summary>
        private LanbefenXML lanbefenXML = new LanbefenXML();
        /// <summary>
        /// Null until the first connection attempt, which is why Generale_FormClosing checks it
        /// before use.
        /// </summary>
        private MqttClient client;
        /// <summary>
        /// Set to the designer's "Topic" node on each connection; addNode starts every topic path
        /// from it.
        /// </summary>
        public TreeNode root;
        /// <summary>
        /// These three lists are parallel: the same index describes one topic. After "casa/temp"
        /// arrives twice, bufferTopic[i] is "casa/temp", bufferCount[i] is 2 and bufferPayload[i]
        /// holds the second payload.
        /// </summary>
        private List<string> bufferTopic = new List<string>();//salvataggio Topic
        private List<string> bufferPayload = new List<string>();  //salvataggio Payload
        private List<int> bufferCount = new List<int>();//Conteggio Messaggi
        private List<ListaBroker> brokers = new List<ListaBroker>();
        /// <summary>
        /// Supplies the license file folder and the product codes that programIsValidate compares
        /// against.
        /// </summary>
        private Info info=new Info();
        private Random rnd = new Random();
        private string clientId="Tep_Prova";


        /// <summary>
        /// The grey colour marks the placeholder texts. The Enter and Leave handlers and
        /// buttonScrivi_Click test that colour to tell a placeholder from typed text.
        /// </summary>
        public Generale()
        {
            InitializeComponent();
            textBoxTopic.Text = "Topic";
            textBoxTopic.ForeColor = System.Drawing.Color.Gray;
            richTextBox2.Text = "Payload";
            richTextBox2.ForeColor = System.Drawing.Color.Gray;
            AddBroker();
        }
        /// <summary>
        /// The button text doubles as the connection state. "Connetti" means not connected, and any
        /// other text makes the click disconnect.
        /// </summary>
        private void buttonConnDisc_Click(object sender, EventArgs e)
        {
            if (buttonConnDisc.Text == "Connetti")
            {
                // Each entry is a string array: [0] is the name shown in comboBox1, [1] the host,
                // [2] the port, [3] the secure flag, and [4] and [5] the user name and password
                // passed to Connect.
                List<string[]> temp = lanbefenXML.LeggiXml();
                int ind = comboBox1.SelectedIndex;

                // SelectedIndex is -1 when no broker is chosen, for example right after AddBroker
                // has cleared and refilled the combo.
                if (temp.Count>0 && ind!=-1)
                {
                    // The port and secure flag are stored as text and parsed here, so "1883"
                    // becomes 1883 and "True" becomes true.
                    client = new MqttClient(temp[ind][1], Convert.ToInt32(temp[ind][2]), Convert.ToBoolean(temp[ind][3]), MqttSslProtocols.TLSv1_2, null, null);
                  // Both handlers are attached before Connect, so no message or close that follows
                  // the connection is missed.
                  client.MqttMsgPublishReceived += Client_MqttMsgPublishReceived;
                    client.ConnectionClosed += Client_ConnectionClosed;
                    clientId = Environment.MachineName + rnd.Next(1, 99).ToString()+Guid.NewGuid().ToString();
                    root = treeView1.Nodes[0];
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // Connects with a clean session and a 60-second keep-alive.
                        client.Connect(clientId,temp[ind][4],temp[ind][5],true, 60);
                        // "#" matches every topic, so every message on the broker is requested at
                        // QoS 2 and reaches Client_MqttMsgPublishReceived.
                        client.Subscribe(new string[] { "#" }, new byte[] { 2 });
                        // The UI switches to the connected state only after both Connect and
                        // Subscribe succeed; on an exception it stays disconnected.
                        panel1.BackColor = System.Drawing.Color.LimeGreen;
                        buttonConnDisc.Text = "Disconnetti";
                        groupBoxScrivi.Enabled = true;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Errore di connessione!", "EvreVia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    MessageBox.Show("Seleziona un Broker valido.", "EvreVia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // The button text is not reset here; it goes back to "Connetti" in
                // Client_ConnectionClosed.
                client.Disconnect();
            }
        }

        /// <summary>
        /// Raised on the client's thread. Each control change is applied through Invoke when
        /// InvokeRequired reports a foreign thread. Errors from these updates are swallowed, and
        /// the message box is shown in either case.
        /// </summary>
        private void Client_ConnectionClosed(object sender, EventArgs e)//Disconnessione
        {
           
            try
            {
                if(groupBoxScrivi.InvokeRequired == true)
                {
                    Action act0 = () =>
                    {
                        groupBoxScrivi.Enabled = false;
                    };
                    groupBoxScrivi.Invoke(act0);
                }
                if(panel1.InvokeRequired== true)
                {
                    Action act0 = () =>
                    {
                        panel1.BackColor = System.Drawing.Color.Red;
                    };
                    panel1.Invoke(act0);
                }
                if(buttonConnDisc.InvokeRequired == true)
                {
                    Action act0 = () =>
                    {
                        buttonConnDisc.Text = "Connetti";
                    };
                    buttonConnDisc.Invoke(act0);
                }
                
            }
            catch (Exception)
            {
            }
            MessageBox.Show("Disconnesso!", "EvreVia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)//Ricezione Payloadss
        {
           
            try
            {
                byte[] messageBytes = e.Message;
                // Payload bytes are decoded as UTF-8; byte sequences that are not valid UTF-8
                // become replacement characters.
                string payload = System.Text.Encoding.UTF8.GetString(messageBytes);
                string topicName = e.Topic;

                // The root node is keyed "TOPIC" and child nodes have no key. Keys match in any case,
                // so this check passes for every incoming topic but "topic".
                if (treeView1.Nodes.ContainsKey(topicName) == false)
                {
                    if(treeView1.InvokeRequired==true)
                    {
                        Action act1=() =>
                        {
                            // DateTime.Now is read when the UI thread runs the action, and this
                            // timestamp is shown as the receive time.
                            addNode(topicName, payload,e.QosLevel,e.Retain,DateTime.Now);
                        };
                        treeView1.Invoke(act1);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // PanelBlink changes a control, so it runs on the UI thread through Invoke.
            panel1.Invoke((Action)PanelBlink);
        }

        /// <summary>
        /// Walks the topic levels from root, reusing a child whose text without its count matches
        /// and creating any missing one. It then updates the buffers and the count on the last
        /// node. The first "casa/temp" message creates "casa" and "temp", and "temp" becomes "temp
        /// (1)"; the next one turns it into "temp (2)". A leading or trailing '/' yields an empty
        /// level, which becomes a node with empty text.
        /// </summary>
        private void addNode(string values, string pay, byte qos, bool retain,DateTime data)//Aggiunta Nodi
        {
          
            TreeNode currentNode = root;
            string[] arrStr = values.Split('/');
           
            foreach (string str in arrStr)
            {
                bool isNotInChild = true;
                foreach (TreeNode childNode in currentNode.Nodes)
                {
                    // Node texts carry a " (n)" suffix after the first message, so the match is
                    // made on the text without it.
                    string subStr = System.Text.RegularExpressions.Regex.Replace(childNode.Text, " \\([0-9]{1,}\\)$", "");
                    if (subStr == str)
                    {
                        currentNode = childNode;
                        isNotInChild = false;
                    }
                }

                if (isNotInChild)
                {
                    TreeNode newChild = new TreeNode(str);
                    currentNode.Nodes.Add(newChild);
                    currentNode = newChild;

                }
                // Every node on the path flashes. Blink returns at its first await, so the loop
                // does not wait for the flash to end.
                Blink(currentNode);
            }

            // Topics are matched as exact, case-sensitive strings.
            if (!bufferTopic.Contains(values))//Se non contenuto
            {
                bufferTopic.Add(values ); //aggiunta Topic in buffer
                bufferPayload.Add(pay);//aggiunta Payload in buffer
                bufferCount.Add(1);//aggiunta Count in buffer
                currentNode.Text = currentNode.Text + " (1)"; //aggiunta in albero messaggio hanno valore 1
                // Only the first topic ever buffered expands the whole tree.
                if (bufferTopic.Count == 1)
                {
                    treeView1.ExpandAll();
                }
            }
            else //Se già contenuto
            {
                int i = bufferTopic.IndexOf(values);//Trova Index
                bufferPayload[i] = pay;             //Aggiorna Payload
                bufferCount[i] = bufferCount[i] + 1;//Incrementa Count
                // The pattern leaves out the leading space, so the space is kept: "temp (1)"
                // becomes "temp (2)".
                string newText = System.Text.RegularExpressions.Regex.Replace(currentNode.Text, "\\([0-9]{1,}\\)$", "(" + bufferCount[i].ToString() + ")");//Sostituisce il numero di messaggi
                currentNode.Text = newText;                                                                                    //con un regex
            }
            string nomeTopic = GetStringSelected();//Prende il Topic Correntemente selezionato
            // The display and status line refresh only when the message's topic is the topic of
            // the selected node.
            if (values == nomeTopic)//se lo stesso dentro bufferTopic
            {
                UpdatePayload(nomeTopic);//Update Payload
                labelReciveStatus.Text="Qos: "+qos.ToString()+" - "+(retain==true? "Ritentivo" : "Volatile")+" - "+ data.ToLongDateString()+" "+data.ToLongTimeString();
            }
        }

        /// <summary>
        /// Clears the previous topic's display. UpdatePayload then shows the buffered payload, but
        /// the status line stays "- - -" until the next message for this topic arrives.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            labelReciveStatus.Text = "- - -";
            richTextBox1.Text = "";
            string nomeTopic = GetStringSelected();
            UpdatePayload(nomeTopic); //Update Payload se contenuto in bufferTopic

        }
        /// <summary>
        /// The await resumes on the UI thread, so the colour is restored on the thread that owns
        /// the tree.
        /// </summary>
        private async void Blink(TreeNode nodo)
        {
           
            nodo.BackColor = System.Drawing.Color.Red;
            await Task.Delay(500);
            nodo.BackColor = System.Drawing.Color.Transparent;
            
        }
        /// <summary>
        /// A 50 ms flash for each received message, ending on LimeGreen, the connected colour.
        /// </summary>
        private async void PanelBlink()
        {
            panel1.BackColor = System.Drawing.Color.Lime;
            await Task.Delay(50);
            panel1.BackColor = System.Drawing.Color.LimeGreen;
        }

        /// <summary>
        /// A sky-blue flash after each publish, ending on the connected colour.
        /// </summary>
        private async void PanelBlink2()
        {
            panel1.BackColor = System.Drawing.Color.SkyBlue;
            await Task.Delay(50);
            panel1.BackColor = System.Drawing.Color.LimeGreen;
        }

        private async void TextBoxBlink()
        {
            richTextBox1.ForeColor = System.Drawing.Color.Blue;
            await Task.Delay(500);
            richTextBox1.ForeColor = System.Drawing.Color.Black;
        }


        /// <summary>
        /// Looks up the topic by exact key and does nothing when it is absent. JsonNode.ToString
        /// prints objects and arrays indented. Text that fails to parse, including an empty
        /// payload, and text that parses to JSON null (whose ToString call throws) are shown raw.
        /// </summary>
        public void UpdatePayload(string stringa)
        {
            int i = bufferTopic.IndexOf(stringa);
            if (i != -1)
            {
                try
                {
                    richTextBox1.Text = (JsonNode.Parse(bufferPayload[i]).ToString());//JSON:Se è JSON viene formattato
                }
                catch (Exception)
                {
                    richTextBox1.Text = bufferPayload[i];//Se no viene lasciato così
                }
                TextBoxBlink();
            }
        }

        /// <summary>
        /// FullPath joins node texts with the tree's "/" PathSeparator. Removing the first 6
        /// characters drops "Topic/", so "Topic/casa/temp (3)" becomes "casa/temp". No selection,
        /// or a node whose text is exactly "Topic", gives "".
        /// </summary>
        public string GetStringSelected()
        {
            TreeNode selectedNode = treeView1.SelectedNode;
            if (selectedNode != null)
            {
                string nodes = selectedNode.FullPath;
                if(selectedNode.Text!="Topic")
                {
                    string stringa = nodes.Remove(0, 6);
                    string[] parts = stringa.Split('/');
                    for (int k = 0; k < parts.Length; k++)
                    {
                        // Each node text may carry a " (n)" count suffix, which is dropped.
                        // "temp (5)" becomes "temp", which gives the key used in bufferTopic.
                        parts[k] = System.Text.RegularExpressions.Regex.Replace(parts[k], " \\([0-9]{1,}\\)$", "");
                    }
                    return string.Join("/", parts);
                }
            }
            return "";
        }

        private void buttonCopia_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects an empty text, so an empty box copies nothing.
            if (richTextBox1.Text != "")
            {
                Clipboard.SetText(richTextBox1.Text);
            }
        }

        /// <summary>
        /// Disconnects only when a client exists and is still connected.
        /// </summary>
        private void Generale_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (client != null)
            {
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }
        }

        private void buttonEspandi_Click(object sender, EventArgs e)
        {
            treeView1.ExpandAll();
        }

        private void buttonComprimi_Click(object sender, EventArgs e)
        {
            treeView1.CollapseAll();
        }

        /// <summary>
        /// The placeholder is cleared only while it is still the text; typed text is kept.
        /// </summary>
        private void textBoxTopic_Enter(object sender, EventArgs e)
        {
            if(textBoxTopic.Text=="Topic")
            {
                textBoxTopic.ForeColor = System.Drawing.Color.Black;
                textBoxTopic.Text = "";
            }
        }

        /// <summary>
        /// An emptied box gets the grey placeholder back.
        /// </summary>
        private void textBoxTopic_Leave(object sender, EventArgs e)
        {
            if(textBoxTopic.Text=="")
            {
                textBoxTopic.Text = "Topic";
                textBoxTopic.ForeColor = System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// Same placeholder handling as textBoxTopic, for the payload box.
        /// </summary>
        private void richTextBox2_Enter(object sender, EventArgs e)
        {
            if (richTextBox2.Text == "Payload")
            {
                richTextBox2.ForeColor = System.Drawing.Color.Black;
                richTextBox2.Text = "";
            }
        }

        private void richTextBox2_Leave(object sender, EventArgs e)
        {
            if (richTextBox2.Text == "")
            {
                richTextBox2.Text = "Payload";
                richTextBox2.ForeColor = System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// numericUpDown1 ranges from 0 to 2, so qos is a valid MQTT level. A grey topic box still
        /// holds its placeholder and publishes nothing.
        /// </summary>
        private void buttonScrivi_Click(object sender, EventArgs e)
        {
            byte qos = (byte)numericUpDown1.Value;//QoS
            if (textBoxTopic.Text != "" && textBoxTopic.ForeColor != System.Drawing.Color.Gray && qos >= 0 && qos <= 2)
            {
                string topicToWrite = textBoxTopic.Text;  //Prende Topic

                clientId = Environment.MachineName + rnd.Next(1, 99).ToString() + Guid.NewGuid().ToString();//genera un clientID
                // The payload is sent as UTF-8. The grey "Payload" placeholder is sent as an empty
                // payload.
                client.Publish(topicToWrite,System.Text.Encoding.UTF8.GetBytes(richTextBox2.ForeColor == System.Drawing.Color.Gray ? "" : richTextBox2.Text),qos,checkBoxRitieni.Checked);
                PanelBlink2();
            }
        }

        /// <summary>
        /// Copies the topic key of the selected node, not its display text with the count; the root
        /// copies nothing.
        /// </summary>
        private void toolStripMenuItemCopia_Click(object sender, EventArgs e)
        {
            string nomeTopic = GetStringSelected();
            if (nomeTopic != "")
            {
                Clipboard.SetText(nomeTopic);
            }
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Right)) //tasto destro
            {
                // Selecting the clicked node first makes the context menu's Copia act on that node
                // rather than on the previous selection.
                treeView1.SelectedNode = e.Node;
                contextMenuStrip1.Show(Control.MousePosition);
            }
        }

        private void buttonNewBroker_Click(object sender, EventArgs e)
        {
            ListaBroker listaBroker = new ListaBroker();
            // ShowDialog blocks until the broker editor closes, so AddBroker reads the list after
            // any change made there.
            listaBroker.ShowDialog();
            AddBroker();
        }
        /// <summary>
        /// Reloads the combo from the XML each time. The item order must stay aligned with
        /// LeggiXml, because buttonConnDisc_Click indexes into it by SelectedIndex.
        /// </summary>
        public void AddBroker()
        {
            comboBox1.Items.Clear();
            List<string[]> temp = lanbefenXML.LeggiXml();
            foreach (string[] element in temp)
            {
                comboBox1.Items.Add(element[0]);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (About aboutForm = new About())
            {
                aboutForm.ShowDialog();
            }
        }

        /// <summary>
        /// The designer leaves buttonConnDisc disabled; only a valid license enables it.
        /// </summary>
        private void Generale_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (programIsValidate())
            {
                buttonConnDisc.Enabled = true;
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Licenza mancante o scaduta!\n", "Licenza", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Loads Key.lic from info.percorso with a key manager built from this computer's id. The
        /// product key must be valid, must decode, and its header, footer, product code and version
        /// must all equal the values in info. A trial is valid only while whole days remain:
        /// expiring tomorrow gives 1 and passes, expiring today gives 0 and fails.
        /// </summary>
        public bool programIsValidate()
        {
            FoxLearn.License.KeyManager key = new FoxLearn.License.KeyManager(FoxLearn.License.ComputerInfo.GetComputerId());
            FoxLearn.License.LicenseInfo license = new FoxLearn.License.LicenseInfo();

            int value = key.LoadSuretyFile($@"{info.percorso}\Key.lic", ref license);
            string a = license.ProductKey;
            if (key.ValidKey(ref a))
            {
                FoxLearn.License.KeyValuesClass productInfo = new FoxLearn.License.KeyValuesClass();//decript key
                if (key.DisassembleKey(a, ref productInfo))//interrogo key
                {
                    if (info.ProductCode1 == productInfo.Header && info.ProductCode2 == productInfo.Footer && info.ProductCode3 == productInfo.ProductCode && info.Versione == productInfo.Version)
                    {
                        if (productInfo.Type == FoxLearn.License.LicenseType.TRIAL)//Controllo se trial scaduta
                        {
                            int t = Convert.ToInt32((productInfo.Expiration - DateTime.Now.Date).Days);
                            if (t > 0)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the license window modally and disposes it when it closes.
        /// </summary>
        private void licenzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (License licenza = new License())
            {
                licenza.ShowDialog();
            }
        }
    }
}
