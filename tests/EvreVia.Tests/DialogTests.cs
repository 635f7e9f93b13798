/*
 * xUnit tests that open the program's dialogs, mostly from a shown Generale window, and work their
 * controls by name. They check what the controls display and what ends up stored afterwards. xUnit
 * makes a new instance for each test, so the constructor's call runs before every one. The licence
 * test expects every key to be refused, which is what the stub KeyManager's ValidKey does.
 */
using FoxLearn.License;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvreVia.Tests
{
    public class DialogTests
    {
        public DialogTests()
        {
            Ui.NewWorkingFolder();
        }

        private static void Menu(Generale generale, string item)
        {
            Ui.Get<ToolStripMenuItem>(generale, item).PerformClick();
        }

        [Fact]
        public void AboutShowsThisComputerAndNoLicence()
        {
            using (Generale generale = Ui.ShownGenerale())
            {
                Ui.WithDialog<About>(() => Menu(generale, "aboutToolStripMenuItem"), about =>
                {
                    // About must show the same computer id that License puts in its box, and
                    // "----" for both key and licence.
                    Assert.Equal(ComputerInfo.GetComputerId(), Ui.Get<TextBox>(about, "textBoxId").Text);
                    Assert.Equal("----", Ui.Get<TextBox>(about, "textBoxKey").Text);
                    Assert.Equal("----", Ui.Get<TextBox>(about, "textBoxLicense").Text);
                });
            }
        }

        [Fact]
        public void LicenzaRefusesTypedAndEmptyKeysAndSavesNothing()
        {
            // The path is built the same way buttonOK_Click builds it, so the last assertion
            // checks the very file an accepted key would create.
            string saved = string.Format("{0}\\Key.lic", new Info().percorso);
            using (Generale generale = Ui.ShownGenerale())
            {
                Ui.WithDialog<License>(() => Menu(generale, "licenzaToolStripMenuItem"), licenza =>
                {
                    Assert.Equal(ComputerInfo.GetComputerId(), Ui.Get<TextBox>(licenza, "textBoxId").Text);
                    // The stub's ValidKey returns false for every key, so both the well-formed key
                    // and the empty one must reach the error box, and SaveSuretyFile is never
                    // called.
                    foreach (string key in new[] { "AB12C-DE34F-GH56I-JK78L", "" })
                    {
                        Ui.Get<TextBox>(licenza, "textBoxKey").Text = key;
                        Ui.Get<Button>(licenza, "buttonOK").PerformClick();
                        Assert.True(Ui.Pump(() => Ui.Shown("Product Key non valida!")));
                    }
                });
            }
            Assert.False(File.Exists(saved));
        }

        [Fact]
        public void GestisciAddsEditsAndRemovesBrokers()
        {
            Generale generale = Ui.ShownGenerale();
            Ui.WithDialog<ListaBroker>(() => Ui.Get<Button>(generale, "buttonNewBroker").PerformClick(), lista =>
            {
                ListBox list = Ui.Get<ListBox>(lista, "listBoxBroker");
                Ui.Get<Button>(lista, "buttonNuovo").PerformClick();
                Ui.Get<Button>(lista, "buttonNuovo").PerformClick();
                // Locale is present before the dialog opens, and each Nuovo click adds a Nuova
                // Connessione after it.
                Assert.Equal(new object[] { "Locale", "Nuova Connessione", "Nuova Connessione" }, list.Items.Cast<object>());

                list.SelectedIndex = 1;
                // Index 1 is the first new record, whose stored defaults are port 1883 and an
                // empty address.
                Assert.Equal(1883, Ui.Get<NumericUpDown>(lista, "numericUpDownPorta").Value);
                Assert.Equal("", Ui.Get<TextBox>(lista, "textBoxIndirizzo").Text);
                Ui.Get<TextBox>(lista, "textBoxNome").Text = "Casa";
                Ui.Get<TextBox>(lista, "textBoxIndirizzo").Text = "127.0.0.1";
                Ui.Get<Button>(lista, "buttonSalva").PerformClick();

                list.SelectedIndex = 2;
                // Index 2 is the second new record, so only Locale and the edited Casa remain.
                Ui.Get<Button>(lista, "buttonElimina").PerformClick();
            });
            // Port and flag are stored as the strings "1883" and "False", the forms ListaBroker
            // parses with Convert.ToInt32 and Convert.ToBoolean.
            Assert.Equal(new[] { "Casa", "127.0.0.1", "1883", "False", "", "" }, new LanbefenXML().LeggiXml()[1]);
            // Generale's combo box must list the edited brokers once the dialog has closed.
            Assert.Equal(new object[] { "Locale", "Casa" }, Ui.Get<ComboBox>(generale, "comboBox1").Items.Cast<object>());

            Ui.Get<Button>(generale, "buttonConnDisc").Enabled = true;
            Ui.Get<ComboBox>(generale, "comboBox1").SelectedIndex = 1;
            Ui.Get<Button>(generale, "buttonConnDisc").PerformClick();
            Assert.Equal("Disconnetti", Ui.Get<Button>(generale, "buttonConnDisc").Text);
            Ui.Close(generale);
        }

        [Fact]
        public void SalvaAndEliminaWithoutSelectionChangeNothing()
        {
            // The file is read before the dialog opens, so the final comparison catches any write
            // either handler makes.
            string before = File.ReadAllText("XMLFile1.xml");
            using (ListaBroker lista = new ListaBroker())
            {
                lista.Show();
                // A freshly shown ListaBroker has no selection, so both handlers see SelectedIndex
                // -1 and return without touching the records.
                Ui.Get<Button>(lista, "buttonSalva").PerformClick();
                Ui.Get<Button>(lista, "buttonElimina").PerformClick();
                Assert.Single(Ui.Get<ListBox>(lista, "listBoxBroker").Items);
            }
            Assert.Equal(before, File.ReadAllText("XMLFile1.xml"));
        }
    }
}
