/*
 * Drives Generale against a live broker. Connetti opens the form and presses the connect button.
 * Pub and mosquitto_sub run through Ui.Run as outside clients, and Node finds topic nodes by path
 * under the test's prefix. Results that arrive later are awaited with Ui.Pump, which keeps the
 * form's message loop running. Dispose closes the form and waits for the disconnect message, so no
 * link or message box is left open for the next test.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvreVia.Tests
{
    /// <summary>
    /// Connecting, receiving, the payload view and publishing against the mosquitto that .ci/run
    /// starts on 127.0.0.1:1883, the broker of the shipped XMLFile1.xml. Each test has topics of its
    /// own under a new prefix.
    /// </summary>
    public class MqttTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes or slashes, so the prefix is a single
        /// topic level that no other test or run publishes under.
        /// </summary>
        private readonly string prefix = "t" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Set by the first call to Connetti, and Dispose hands it to Ui.Close.
        /// </summary>
        private Generale generale;

        public MqttTests()
        {
            Ui.NewWorkingFolder();
        }

        public void Dispose()
        {
            Ui.Close(generale);
        }

        /// <summary>Connects to the chosen broker (-1: none); the test begins behind the licence check.</summary>
        private void Connetti(int broker)
        {
            // A second call in the same test reuses the form, so its combo box and state carry
            // over.
            generale = generale ?? Ui.ShownGenerale();
            Button button = Ui.Get<Button>(generale, "buttonConnDisc");
            // The button is enabled by hand because the licence check leaves it disabled, and an
            // index of -1 clears the broker selection.
            button.Enabled = true;
            Ui.Get<ComboBox>(generale, "comboBox1").SelectedIndex = broker;
            button.PerformClick();
        }

        private static void Pub(string topic, string payload, int qos = 0)
        {
            // With -s, mosquitto_pub reads the message from stdin, which Run fills with the
            // payload and then closes, so payloads with spaces or quotes need no command-line
            // quoting.
            Ui.Run("mosquitto_pub", $"-h 127.0.0.1 -q {qos} -t {topic} -s", payload);
        }

        private TreeNode Node(string path)
        {
            TreeNode node = Ui.Get<TreeView>(generale, "treeView1").Nodes[0];
            // Walks down one level per segment from the root, matching the full node text. The
            // tests give the inner levels as plain names and the last with its count, so
            // "casa/sala/temp (2)" matches the prefix, "casa", "sala", then "temp (2)". A missing
            // level makes node null, and ?. keeps it null to the end.
            foreach (string text in (prefix + "/" + path).Split('/'))
            {
                node = node?.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
            }
            return node;
        }

        [Fact]
        public void ConnettiAndDisconnetti()
        {
            Connetti(0);
            Button button = Ui.Get<Button>(generale, "buttonConnDisc");
            Panel panel = Ui.Get<Panel>(generale, "panel1");
            GroupBox scrivi = Ui.Get<GroupBox>(generale, "groupBoxScrivi");
            Assert.Equal("Disconnetti", button.Text);
            Assert.True(scrivi.Enabled);
            Ui.Pump(() => false, 500); // the messages retained on the broker come in first

            button.PerformClick();
            // Disconnecting shows a "Disconnesso!" message box, which Ui records and closes.
            Assert.True(Ui.Pump(() => Ui.Shown("Disconnesso!") && button.Text == "Connetti"));
            Assert.Equal(Color.Red, panel.BackColor);
            Assert.False(scrivi.Enabled);
        }

        [Fact]
        public void ConnettiWithoutBrokerOrToAClosedPortShowsTheError()
        {
            LanbefenXML xml = new LanbefenXML();
            xml.NewXml();
            // Adds an entry at index 1 pointing at port 1, where nothing listens. It is written
            // before Connetti first creates the form, so the combo box lists it.
            xml.ModificaXml(1, "Spento", "127.0.0.1", 1, false, "", "");
            // With -1 no broker is selected, and the connection is refused with a message.
            Connetti(-1);
            Assert.True(Ui.Pump(() => Ui.Shown("Seleziona un Broker valido.")));

            Connetti(1);
            Assert.True(Ui.Pump(() => Ui.Shown("Errore di connessione!")));
            // A failed connection leaves the button and the writing box as they were before
            // connecting.
            Assert.Equal("Connetti", Ui.Get<Button>(generale, "buttonConnDisc").Text);
            Assert.False(Ui.Get<GroupBox>(generale, "groupBoxScrivi").Enabled);
        }

        [Fact]
        public void MessagesBuildTheTreeWithCounts()
        {
            Connetti(0);
            Panel panel = Ui.Get<Panel>(generale, "panel1");
            bool offUiThread = false;
            // The |= keeps the flag set once any colour change of the activity bar runs off the UI
            // thread, where InvokeRequired is true.
            panel.BackColorChanged += (sender, e) => offUiThread |= panel.InvokeRequired;
            Pub(prefix + "/casa/sala/temp", "{\"t\":21}");
            Pub(prefix + "/casa/sala/temp", "{\"t\":22}");
            Pub(prefix + "/casa/cucina", "aperta");
            // Two messages on one topic make its count (2), and both topics are found under the
            // same "casa" node.
            Assert.True(Ui.Pump(() => Node("casa/sala/temp (2)") != null && Node("casa/cucina (1)") != null));
            Assert.True(Ui.Get<TreeView>(generale, "treeView1").Nodes[0].IsExpanded);
            Ui.Pump(() => false, 200); // the bar blinks back
            Assert.False(offUiThread);
        }

        [Fact]
        public void SelectedTopicShowsItsPayloadAndRefreshes()
        {
            Connetti(0);
            RichTextBox payload = Ui.Get<RichTextBox>(generale, "richTextBox1");
            Label status = Ui.Get<Label>(generale, "labelReciveStatus");
            TreeView tree = Ui.Get<TreeView>(generale, "treeView1");
            Pub(prefix + "/casa/sala/temp", "{\"t\":21}");
            Pub(prefix + "/casa/cucina", "aperta");
            Assert.True(Ui.Pump(() => Node("casa/sala/temp (1)") != null && Node("casa/cucina (1)") != null));

            tree.SelectedNode = Node("casa/sala/temp (1)");
            // A JSON payload is shown indented, and removing \r means only the line layout and
            // spacing are compared.
            Assert.Equal("{\n  \"t\": 21\n}", payload.Text.Replace("\r", ""));
            // Selecting a node shows "- - -" in the status line. A message that arrives on the
            // selected topic replaces it with its QoS and retain state, here QoS 1 and not
            // retained.
            Assert.Equal("- - -", status.Text);

            Pub(prefix + "/casa/sala/temp", "{\"t\":22}", 1);
            Assert.True(Ui.Pump(() => payload.Text.Contains("22")));
            Assert.StartsWith("Qos: 1 - Volatile - ", status.Text);

            tree.SelectedNode = Node("casa/cucina (1)");
            // A payload that is not JSON is shown as received.
            Assert.Equal("aperta", payload.Text);
        }

        [Fact]
        public void InviaPublishesWithQosAndRetain()
        {
            Connetti(0);
            TextBox topic = Ui.Get<TextBox>(generale, "textBoxTopic");
            RichTextBox payload = Ui.Get<RichTextBox>(generale, "richTextBox2");
            // Focusing the box first clears its placeholder, so the text set next is not replaced.
            // Moving focus to the payload box keeps that text because the box isn't empty.
            topic.Focus();
            topic.Text = prefix + "/luce";
            payload.Focus();
            payload.Text = "città";
            Ui.Get<NumericUpDown>(generale, "numericUpDown1").Value = 2;
            Ui.Get<CheckBox>(generale, "checkBoxRitieni").Checked = true;
            Ui.Get<Button>(generale, "buttonScrivi").PerformClick();

            Assert.True(Ui.Pump(() => Node("luce (1)") != null));
            // The subscriber starts after publishing yet still gets one message (-C 1, waiting at
            // most 5 s), because the message was retained. The -F format prints QoS, retain flag
            // and payload, so "2 1 città" shows QoS 2, retain on and the accented text read back
            // as UTF-8.
            Assert.Equal("2 1 città", Ui.Run("mosquitto_sub", $"-h 127.0.0.1 -q 2 -t {prefix}/luce -C 1 -W 5 -F \"%q %r %p\""));
            Ui.Get<TreeView>(generale, "treeView1").SelectedNode = Node("luce (1)");
            Assert.Equal("città", Ui.Get<RichTextBox>(generale, "richTextBox1").Text);
        }
    }
}
