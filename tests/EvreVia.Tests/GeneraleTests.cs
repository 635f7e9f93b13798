/*
 * Drives the main Generale window without a broker. Each test starts in a fresh working folder and
 * opens the form past its licence warning through Ui. It then clicks buttons or menu items that it
 * finds by their private field names. Tree adds the topic nodes that received messages would
 * build, so copying, expanding and collapsing can be checked offline.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvreVia.Tests
{
    public class GeneraleTests
    {
        public GeneraleTests()
        {
            // xUnit makes a new instance for each test, so every test edits its own copy of the
            // broker list and sees only its own message boxes.
            Ui.NewWorkingFolder();
        }

        /// <summary>Adds "casa (1)/sala (2)" under Topic, as received messages build it.</summary>
        private static TreeView Tree(Generale generale)
        {
            TreeView tree = Ui.Get<TreeView>(generale, "treeView1");
            // Nodes[0] is the root that topics hang under, and the counts in brackets are part of
            // each node's text.
            tree.Nodes[0].Nodes.Add("casa (1)").Nodes.Add("sala (2)");
            return tree;
        }

        [Fact]
        public void StartListsTheBrokersAndRefusesWithoutLicence()
        {
            using (Generale generale = Ui.ShownGenerale())
            {
                // The combo box lists only the broker held in the fresh copy of XMLFile1.xml.
                Assert.Equal(new object[] { "Locale" }, Ui.Get<ComboBox>(generale, "comboBox1").Items.Cast<object>());
                Assert.False(Ui.Get<Button>(generale, "buttonConnDisc").Enabled);
                // With no licence the connect button stays disabled and the check reports false.
                Assert.False(generale.programIsValidate());
            }
        }

        [Fact]
        public void CopiaTestoAndCopiaCopyPayloadAndTopic()
        {
            using (Generale generale = Ui.ShownGenerale())
            {
                Ui.Get<Button>(generale, "buttonCopia").PerformClick(); // an empty box copies nothing
                Ui.Get<RichTextBox>(generale, "richTextBox1").Text = "{\"t\": 21}";
                Ui.Get<Button>(generale, "buttonCopia").PerformClick();
                Assert.Equal("{\"t\": 21}", Clipboard.GetText());

                TreeView tree = Tree(generale);
                // With "sala (2)" selected, the copy gives the path below the root with the counts
                // dropped, so "casa (1)" and "sala (2)" become "casa/sala".
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                Ui.Get<ToolStripMenuItem>(generale, "toolStripMenuItemCopia").PerformClick();
                Assert.Equal("casa/sala", Clipboard.GetText());
                // With the root selected, the test only requires that the clipboard still reads
                // casa/sala after the click.
                tree.SelectedNode = tree.Nodes[0];
                Ui.Get<ToolStripMenuItem>(generale, "toolStripMenuItemCopia").PerformClick();
                Assert.Equal("casa/sala", Clipboard.GetText());
            }
        }

        [Fact]
        public void EspandiAndComprimiTutto()
        {
            using (Generale generale = Ui.ShownGenerale())
            {
                TreeView tree = Tree(generale);
                // Expanding must reach the second level and not only the root, and collapsing must
                // undo both levels.
                Ui.Get<Button>(generale, "buttonEspandi").PerformClick();
                Assert.True(tree.Nodes[0].IsExpanded);
                Assert.True(tree.Nodes[0].Nodes[0].IsExpanded);
                Ui.Get<Button>(generale, "buttonComprimi").PerformClick();
                Assert.False(tree.Nodes[0].IsExpanded);
                Assert.False(tree.Nodes[0].Nodes[0].IsExpanded);
            }
        }

        [Fact]
        public void PlaceholdersClearOnFocusAndComeBackWhenLeftEmpty()
        {
            using (Generale generale = Ui.ShownGenerale())
            {
                // Disabled controls can't take focus, and no connection is made here, so the
                // writing box is enabled by hand.
                Ui.Get<GroupBox>(generale, "groupBoxScrivi").Enabled = true;
                TextBox topic = Ui.Get<TextBox>(generale, "textBoxTopic");
                RichTextBox payload = Ui.Get<RichTextBox>(generale, "richTextBox2");

                // Focusing the topic box clears its gray "Topic" placeholder and turns the text
                // black. Moving focus to the payload box leaves the payload empty and brings the
                // placeholder back to the empty topic box.
                topic.Focus();
                Assert.Equal("", topic.Text);
                Assert.Equal(Color.Black, topic.ForeColor);
                payload.Focus();
                Assert.Equal("Topic", topic.Text);
                Assert.Equal(Color.Gray, topic.ForeColor);
                Assert.Equal("", payload.Text);

                // Typed text stays when focus leaves, because only an empty box gets its
                // placeholder back. The topic box still shows its placeholder, so focusing it
                // clears it again.
                payload.Text = "21";
                topic.Focus();
                Assert.Equal("21", payload.Text);
                Assert.Equal("", topic.Text);
            }
        }
    }
}
