/*
 * Reads and edits the list of broker connections kept in XMLFile1.xml in the current working
 * directory. Each method loads the whole file, changes it in memory and saves it back, so no state
 * is kept between calls. A broker is identified by its zero-based position among the root's broker
 * children. When the root element is named settings, this is the same order in which LeggiXml
 * returns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;

namespace EvreVia
{ 
    public class LanbefenXML
    {
        /// <summary>
        /// Attributes are assigned by position, not by name, so each broker's attributes must be in
        /// the order Nome, Indirizzo, Porta, Secure, User, Password, as NewXml writes them. If no
        /// broker has the given index, nothing is changed but the file is still saved.
        /// </summary>
        public void ModificaXml(int index, string nome, string broker, int porta, bool secure, string user, string password)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Environment.CurrentDirectory + @"\XMLFile1.xml");

            XmlNode root = doc.DocumentElement;
            XmlNodeList list = root.SelectNodes("broker");

            int i = 0;

            foreach (XmlNode node in list)
            {
                if (i == index)
                {
                    node.Attributes[0].Value = nome;
                    node.Attributes[1].Value = broker;
                    node.Attributes[2].Value = porta.ToString();
                    node.Attributes[3].Value = secure.ToString();
                    node.Attributes[4].Value = user;
                    node.Attributes[5].Value = password;
                }
                i++;
            }
            doc.Save(Environment.CurrentDirectory + @"\XMLFile1.xml");
        }

        public void NewXml()
        {
            XDocument doc = XDocument.Load(Environment.CurrentDirectory + @"\XMLFile1.xml");
            // The first descendant is the document's root element, so the new broker is appended
            // as its last child.
            XElement root = doc.Descendants().First();

            XElement newnode = new XElement("broker",
                                new XAttribute("Nome", "Nuova Connessione"),
                                new XAttribute("Indirizzo", ""),
                                new XAttribute("Porta", "1883"),
                                new XAttribute("Secure", "false"),
                                new XAttribute("User", ""),
                                new XAttribute("Password", ""));
            root.Add(newnode);
            doc.Save(Environment.CurrentDirectory + @"\XMLFile1.xml");
        }

        public void RemoveXml(int index)
        {

            XmlDocument xml = new XmlDocument();
            xml.Load(Environment.CurrentDirectory + @"\XMLFile1.xml");

            XmlNode root = xml.DocumentElement;
            XmlNodeList list = root.SelectNodes("broker");

            // index counts broker children from zero, in document order.
            root.RemoveChild(list[index]);

            xml.Save(Environment.CurrentDirectory + @"\XMLFile1.xml");

        }

        public List<string[]> LeggiXml()
        {
            XDocument doc = XDocument.Load(Environment.CurrentDirectory + @"\XMLFile1.xml");

            List<string[]> returnList = new List<string[]>();
            foreach (XElement el in doc.Elements("settings"))
            {
                foreach (XElement el1 in el.Elements("broker"))
                {
                    // A broker missing any of these six attributes makes Attribute return null,
                    // and reading Value then throws.
                    string[] array = { el1.Attribute("Nome").Value, el1.Attribute("Indirizzo").Value, el1.Attribute("Porta").Value, el1.Attribute("Secure").Value, el1.Attribute("User").Value, el1.Attribute("Password").Value };
                    returnList.Add(array);
                }
            }
            return returnList;
        }

    }
}
