/*
 * Reads and edits XML configuration files in three ways. The first keeps one streaming
 * XmlTextReader, which apriXML opens and chiudiXML closes. LeggiXML(elemento), both LeggiXMLToInt
 * overloads and ProssimoXMLToInt continue from wherever that reader stopped, so their order of
 * calls decides what they find. The second uses methods that take a path and open their own
 * reader, including M_LeggiXML, which flattens a whole file into a small BMatrice table. The third
 * loads the file into an XmlDocument and reads, rewrites, inserts or deletes nodes by XPath.
 * Failures are mostly reported by setting errore to -1 or returning an empty, zero or -1 result,
 * not by throwing.
 */
using System;
using System.IO;
using System.Xml;

namespace VALVAZO
{
    public class ConfigXml
    {
        /// <summary>
        /// Shared cursor for the streaming methods. Its position carries over from one call to the
        /// next until apriXML replaces it.
        /// </summary>
        private XmlTextReader reader;
        public int errore;
        /// <summary>
        /// 300 rows by 4 columns. M_LeggiXML writes columns 0 to 2, and a file needing more than
        /// 300 rows makes Write_M throw, which M_LeggiXML reports as errore -1.
        /// </summary>
        public BMatrice Matrice = new BMatrice(300, 4);
        private string str_elemento = "";
        private string str_errore = "";
        private string pathxml = "";

        public ConfigXml() { }

        public string ritorna()
        {
            return (str_elemento);
        }

        public int Rerrore()
        {
            return (errore);
        }
        public int apriXML(string args)
        {
            // Closes any earlier reader first. With no reader yet, chiudiXML sets errore to -1,
            // which the next line resets so only an open failure is reported.
            chiudiXML();
            errore = 0;
            try
            {
                reader = new System.Xml.XmlTextReader(args);
                // A null resolver stops external DTDs and entities from being fetched.
                reader.XmlResolver = null;
                pathxml = args;
            }
            catch
            {
                errore = -1;
            }

            return (errore);
        }

        public int M_LeggiXML(string pathxlm)
        {

            int i = 0;
            XmlTextReader lettore;

            errore = 0;
            // Clears the table so rows from an earlier file do not survive a shorter one.
            Matrice.ClearMatrice();
            try
            {
                lettore = new System.Xml.XmlTextReader(pathxlm);
                lettore.XmlResolver = null;
            }
            catch
            {
                errore = -1;
                return (errore);
            }
            try
            {
                // Element rows hold the name and "INIT" until text replaces it. End tags are
                // written at row i without advancing, so the next start tag overwrites them.
                // Example: <a><b>5</b></a> gives row 0 (a, INIT), row 1 (b, 5), row 2 (a, END),
                // and returns 2.
                while (lettore.Read())
                {

                    switch (lettore.NodeType)
                    {
                        case XmlNodeType.Element:
                            Matrice.Write_M(i, 0, lettore.Name);
                            Matrice.Write_M(i, 1, "INIT");
                            i++;
                            break;
                        case XmlNodeType.Text:
                            Matrice.Write_M(i - 1, 1, lettore.Value);
                            break;
                        case XmlNodeType.EndElement:
                            Matrice.Write_M(i, 0, lettore.Name);
                            Matrice.Write_M(i, 1, "END");
                            break;
                        case XmlNodeType.Comment:
                            // Comments before the first element are dropped because there is no
                            // row to attach them to.
                            if (i > 0)
                                Matrice.Write_M(i - 1, 2, lettore.Value);
                            break;
                    }
                }
            }
            catch
            {
                errore = -1;
                // On any read or table error the returned row count is 0.
                i = 0;
            }
            lettore.Close();
            return (i);
        }

        public string LeggiXML(string elemento)
        {
            bool trovato;

            trovato = false;
            str_elemento = "";
            // Moves to the next content node. That node is passed by the first Read and never
            // compared.
            reader.IsStartElement();
            try
            {
                while (reader.Read())
                {

                    switch (reader.NodeType)
                    {
                        // The result is the last text met before the next end tag. With
                        // <x><y>v</y></x>, searching x returns "v" at the end tag of y. If the
                        // element is not found, "" is returned.
                        case XmlNodeType.Element:
                            if (reader.Name == elemento)
                                trovato = true;

                            break;
                        case XmlNodeType.Text:
                            if (trovato)
                            {
                                str_elemento = reader.Value;
                                reader.MoveToNextAttribute();
                            }
                            break;

                        case XmlNodeType.EndElement:
                            if (trovato)
                                return (str_elemento);
                            trovato = false;
                            break;
                    }
                }
            }
            catch
            {
                errore = -1;
            }

            return (str_elemento);
        }

        public string LeggiXML(string Path,string elemento)
        {
            bool trovato;
            
            
            // Opening by path replaces the shared reader, and it is closed again before returning,
            // so later streaming calls need a fresh apriXML.
            apriXML(Path);

            trovato = false;
            str_elemento = "";
            try
            {
                while (reader.Read())
                {

                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (reader.Name == elemento)
                                trovato = true;

                            break;
                        case XmlNodeType.Text:
                            if (trovato)
                            {
                                str_elemento = reader.Value;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            if (trovato)
                            {
                                chiudiXML();
                            return(str_elemento);
                            }
                            trovato = false;
                            break;
                    }
                }
            }
            catch
            {
                errore = -1;
            }

            chiudiXML();

            return (str_elemento);
        }

        public int LeggiXMLToInt(string nodo,string elemento)
        {
            bool trovato;
            bool fnodo;

            int ids;

            trovato = false;
            fnodo = false;
            ids = 0;
            while (reader.Read())
            {

                switch (reader.NodeType)
                {
                    // The two flags are set independently and never cleared by end tags. Once nodo
                    // has been seen anywhere, the next elemento with text is read, whichever comes
                    // first.
                    case XmlNodeType.Element:
                        if (reader.Name == nodo)
                            fnodo = true;

                        if (reader.Name == elemento)
                            trovato = true;
                        break;
                    case XmlNodeType.Text:
                        if (trovato & fnodo)
                        {
                            try
                            {
                                // A non-integer text gives 0, as does reaching the end of the
                                // stream, so 0 cannot be told apart from a real zero.
                                ids = reader.ReadContentAsInt();
                                reader.MoveToNextAttribute();
                                fnodo   = false;
                                trovato = false;
                            }
                            catch
                            {
                                ids = 0;
                            }
                            return(ids);
                        }
                        break;

                    case XmlNodeType.EndElement:
                        break;
                }
            }
            return (0);
        }
        /// <summary>
        /// Continues from the reader's current position. The flag is cleared at every end tag, so
        /// only an element whose own text follows its start tag matches. A non-integer text throws
        /// out of this method.
        /// </summary>
        public int ProssimoXMLToInt(string elemento)
        {
            bool found;
            int ii;

            found   = false;
            while (reader.Read())
            {
   
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == elemento)
                            found = true;
                        break;
                    case XmlNodeType.Text:
                        if (found)
                        {
                            ii = reader.ReadContentAsInt();
                            reader.MoveToNextAttribute();
                            return (ii);
                        }
                        break;

                    case XmlNodeType.EndElement:
                        found     = false;
                        break;
                }
            }
            return (0);
        }

        public string LeggiXMLNodo(string path, string nodo,string elemento)
        {
            string str;
            bool found;
            bool fnodo;

            str = "";
            found = false;
            fnodo = false;
            try
            {
                if (apriXML(path) == 0)
                {
                    while (reader.Read())
                    {

                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // elemento is tested before fnodo is set, so it only counts when
                                // it appears after a nodo start tag, never on the same tag.
                                if (fnodo)
                                    if (reader.Name == elemento)
                                        found = true;

                                if (reader.Name == nodo)
                                    fnodo = true;

                                break;
                            case XmlNodeType.Text:
                                if (found & fnodo)
                                {
                                    try
                                    {
                                        str = reader.Value;
                                        reader.MoveToNextAttribute();
                                    }
                                    catch
                                    {
                                        str = "";
                                    }
                                }
                                break;

                            case XmlNodeType.EndElement:
                                // Returns at the first end tag after the matching text. Open
                                // failures, a missing match and any exception all give "".
                                if (found & fnodo)
                                {
                                    fnodo = false;
                                    found = false;
                                    chiudiXML();
                                    return (str);
                                }
                                break;
                        }
                    }
                }
                chiudiXML ();
            }
            catch
            {
                str = "";
            }
            return (str);
        }

        public string LeggiXMLDir(string s, string element)
        {
            string str1 = "";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                // Loads the whole file. element is an XPath expression.
                xmlDoc.Load(s);

                XmlNodeList nodeList;

                nodeList = xmlDoc.SelectNodes(element);

                // With several matches only the last node's text is kept. No match gives "", while
                // a load or XPath error gives null.
                foreach (XmlNode node in nodeList)
                {
                    str1 = node.InnerText;
                }
            }
            catch
            {
                return null;
            }
            return str1;
        }

        public int scriviXML(string pathxlm, string element, string s)
        {

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(pathxlm);

                XmlNodeList nodeList;
                

                // Every matching node gets the same text, and the file is saved even when nothing
                // matched. The exception text is kept in str_errore.
                nodeList = xmlDoc.SelectNodes(element);

                foreach (XmlNode node in nodeList)
                {
                    node.InnerText = s;
                }
                xmlDoc.Save(pathxlm);
            }
            catch (Exception E)
            {
                str_errore = E.ToString();
                return -1;
            }
            return 0;
        }

        //mantis mantis 10420 ------------------------------
        public void InsertNodo(string pathxlm, string element, string s)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(pathxlm);
            XmlNode root = doc.DocumentElement;
            XmlElement newnode = doc.CreateElement(element);
            newnode.InnerText = s;
            // The new element is appended as the last child of the root. Any load, name or save
            // error throws to the caller.
            root.AppendChild(newnode);
            doc.Save(pathxlm);
        }

        public void DeleteNode(string pathxlm, string node)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(pathxlm);
            // Only the first match is removed, and the file is rewritten even if none matched.
            XmlNode nodeToDelete = doc.SelectSingleNode(node);
            if (nodeToDelete != null)
            {
                nodeToDelete.ParentNode.RemoveChild(nodeToDelete);
            }
            doc.Save(pathxlm);
        }
        // --------------------------------------------------

        public int chiudiXML()
        {
            errore = 0;
            try
            {
                // With no reader opened yet this throws, so the result is -1.
                reader.Close();
            }
            catch
            {
                errore = -1;
            }
            return (errore);
        }

        public int LeggiXMLToInt(string elemento)
        {
            int ii = 0;
            // Reads through the shared reader. Empty or non-numeric text converts to 0.
            string s = LeggiXML(elemento);
            try
            {
                ii = Convert.ToInt32(s);
            }
            catch
            {
                ii = 0;
            }
            return (ii);
        }

        ~ConfigXml()
        {
            GC.SuppressFinalize(this);
        }

    }
}
