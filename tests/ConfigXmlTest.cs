/*
 * Tests the XML settings reader on a small file that each test writes fresh. The tests cover
 * flattening the tree into a grid, one-shot lookups that open and close the file themselves, a
 * forward-only reader run between apriXML and chiudiXML, and edits that are saved to disk. The
 * sequential tests reopen the file between checks because every lookup moves the reader past what
 * it has read.
 */
using System;
using System.IO;
using Xunit;

namespace VALVAZO.Tests
{
    public class ConfigXmlTest : CartellaProva
    {
        private readonly string file;

        public ConfigXmlTest()
        {
            file = Percorso("config.xml");
            // The file has two porta elements, one under db and one under web, and a comment
            // inside db, so the tests can tell first-match lookups from lookups qualified by a
            // parent.
            File.WriteAllText(file,
                "<?xml version=\"1.0\"?>\n" +
                "<!-- prima di tutto -->\n" +
                "<config>\n" +
                "  <db>\n" +
                "    <server>alfa</server>\n" +
                "    <!--principale-->\n" +
                "    <porta>5432</porta>\n" +
                "  </db>\n" +
                "  <web>\n" +
                "    <porta>8080</porta>\n" +
                "  </web>\n" +
                "  <nome>prova</nome>\n" +
                "</config>\n");
        }

        [Fact]
        public void M_LeggiXML_appiattisce_il_file()
        {
            var cx = new ConfigXml();
            // The count is 7 elements, with one grid row per opening tag; index 7 holds a closing
            // row for the root, marked END, and elements that hold children get INIT as their
            // text.
            Assert.Equal(7, cx.M_LeggiXML(file));
            Assert.Equal(0, cx.Rerrore());
            string[] righe = { "config", "db", "server", "porta", "web", "porta", "nome" };
            string[] testi = { "INIT", "INIT", "alfa", "5432", "INIT", "8080", "prova" };
            for (int i = 0; i < righe.Length; i++)
            {
                Assert.Equal(righe[i], cx.Matrice.Read_V(i, 0));
                Assert.Equal(testi[i], cx.Matrice.Read_V(i, 1));
            }
            // The comment inside db is stored in column 2 of the server row, the element just
            // before it.
            Assert.Equal("principale", cx.Matrice.Read_V(2, 2));
            Assert.Equal("config", cx.Matrice.Read_V(7, 0));
            Assert.Equal("END", cx.Matrice.Read_V(7, 1));
        }

        [Fact]
        public void M_LeggiXML_file_illeggibile_errore()
        {
            var cx = new ConfigXml();
            // An unreadable file yields a count of 0 and leaves -1 as the error code.
            Assert.Equal(0, cx.M_LeggiXML(Percorso("manca.xml")));
            Assert.Equal(-1, cx.Rerrore());
        }

        [Fact]
        public void Letture_singole_lasciano_il_file_libero()
        {
            var cx = new ConfigXml();
            Assert.Equal("alfa", cx.LeggiXML(file, "server"));
            Assert.Equal("8080", cx.LeggiXMLNodo(file, "web", "porta"));
            // The write succeeds right after the reads, so the reads did not keep the file open.
            Assert.Equal(0, cx.scriviXML(file, "/config/db/server", "beta"));
            Assert.Equal("beta", cx.LeggiXMLDir(file, "/config/db/server"));
        }

        [Fact]
        public void Letture_singole_assenti_danno_vuoto_o_null()
        {
            var cx = new ConfigXml();
            Assert.Equal("", cx.LeggiXML(file, "manca"));
            Assert.Equal("", cx.LeggiXMLNodo(file, "web", "server"));
            Assert.Equal("", cx.LeggiXMLDir(file, "/config/manca"));
            Assert.Equal("", cx.LeggiXML(Percorso("manca.xml"), "server"));
            // For a missing file LeggiXMLDir gives null, while LeggiXML gives the empty string.
            Assert.Null(cx.LeggiXMLDir(Percorso("manca.xml"), "/config/nome"));
        }

        [Fact]
        public void Lettura_in_sequenza_va_avanti()
        {
            var cx = new ConfigXml();
            Assert.Equal(0, cx.apriXML(file));
            Assert.Equal("alfa", cx.LeggiXML("server"));
            Assert.Equal("alfa", cx.ritorna());
            Assert.Equal(5432, cx.LeggiXMLToInt("porta"));
            // LeggiXMLToInt stopped on the porta under db, so ProssimoXMLToInt moves on to the
            // next one, under web.
            Assert.Equal(8080, cx.ProssimoXMLToInt("porta"));
            // The reader only goes forward, so server, which it has already passed, is no longer
            // found.
            Assert.Equal("", cx.LeggiXML("server"));
            Assert.Equal(0, cx.chiudiXML());

            cx.apriXML(file);
            // With web given as the parent, the porta under db is skipped.
            Assert.Equal(8080, cx.LeggiXMLToInt("web", "porta"));
            cx.chiudiXML();
        }

        [Fact]
        public void Interi_non_numerici()
        {
            var cx = new ConfigXml();
            cx.apriXML(file);
            // Non-numeric text read as an integer gives 0 here, whereas ProssimoXMLToInt throws.
            Assert.Equal(0, cx.LeggiXMLToInt("server"));
            cx.chiudiXML();
            cx.apriXML(file);
            Assert.Equal(0, cx.LeggiXMLToInt("db", "server"));
            cx.chiudiXML();
            cx.apriXML(file);
            Assert.ThrowsAny<Exception>(() => cx.ProssimoXMLToInt("nome"));
            cx.chiudiXML();
        }

        [Fact]
        public void Modifiche_salvano_il_file()
        {
            var cx = new ConfigXml();
            // The //porta path matches both porta elements, so both are rewritten to 9000.
            Assert.Equal(0, cx.scriviXML(file, "//porta", "9000"));
            Assert.Equal("9000", cx.LeggiXMLNodo(file, "db", "porta"));
            Assert.Equal("9000", cx.LeggiXMLNodo(file, "web", "porta"));

            cx.InsertNodo(file, "utente", "mario");
            Assert.Equal("mario", cx.LeggiXMLDir(file, "/config/utente"));

            cx.DeleteNode(file, "/config/nome");
            Assert.Equal("", cx.LeggiXMLDir(file, "/config/nome"));
            // Deleting a path that no longer exists must not throw.
            cx.DeleteNode(file, "/config/nome");

            Assert.Equal(-1, cx.scriviXML(Percorso("manca.xml"), "/config/nome", "x"));
        }
    }
}
