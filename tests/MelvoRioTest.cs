/*
 * Covers the file helper through one instance per test, working inside a fresh temporary folder.
 * It tests text reading by line and as a whole, log appends, copy, replace, rename and delete,
 * timestamp checks, folder listing, recursive copy, gzip output, and conversions of text to names
 * and dates. Operations on files report 0 for success and -1 for failure, and the failure cases
 * check that nothing was overwritten.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Xunit;

namespace VALVAZO.Tests
{
    public class MelvoRioTest : CartellaProva
    {
        private readonly MelvoRio rio = new MelvoRio();

        private string Scrivi(string nome, string testo)
        {
            string path = Percorso(nome);
            File.WriteAllText(path, testo);
            return path;
        }

        [Fact]
        public void Lettura_file_testo_riga_per_riga_e_tutto()
        {
            string file = Scrivi("dati.csv", "\"uno\", due ,tre\nquattro\n");
            rio.aprifile(file);
            // The raw line comes back unchanged, while scar receives its fields split on commas,
            // trimmed and stripped of quotes.
            Assert.Equal("\"uno\", due ,tre", rio.leggiRighaTXT());
            Assert.Equal(new[] { "uno", "due", "tre" }, rio.scar);
            Assert.Equal("quattro", rio.leggiRighaTXT());
            // At end of file the read gives null and scar keeps the fields of the last line that
            // was read.
            Assert.Null(rio.leggiRighaTXT());
            Assert.Equal(new[] { "quattro" }, rio.scar);
            rio.chiudi();

            rio.aprifile(file);
            Assert.Equal("\"uno\", due ,tre\nquattro\n", rio.Readalltext());
            rio.chiudi();
        }

        [Fact]
        public void Log_aggiunge_righe()
        {
            string log = Scrivi("app.log", "prima\n");
            // CreaLog appends to the existing file, and so do the lines written between ApriW and
            // ChiudiW, so the original first line stays.
            rio.CreaLog(log, "seconda");
            rio.ApriW(log);
            rio.Write("terza");
            rio.Write("quarta");
            rio.ChiudiW();
            Assert.Equal(new[] { "prima", "seconda", "terza", "quarta" }, File.ReadAllLines(log));
        }

        [Fact]
        public void Gestione_file()
        {
            string a = Scrivi("a.txt", "A");
            string c = Scrivi("c.txt", "C");
            string b = Percorso("b.txt");
            string d = Percorso("d.txt");

            Assert.Equal(0, rio.Copyfile(a, b));
            Assert.Equal("A", File.ReadAllText(b));
            // Replacefile copies the content of the first file over the second, which already
            // exists.
            Assert.Equal(0, rio.Replacefile(c, b));
            Assert.Equal("C", File.ReadAllText(b));
            Assert.Equal(0, rio.Renamefile(b, d));
            Assert.False(rio.esitefile(b));
            Assert.Equal("C", File.ReadAllText(d));
            rio.fileDelete(d);
            Assert.False(rio.esitefile(d));
            Assert.True(rio.esitefile(a));

            DateTime scritto = DateTime.Now.AddDays(-20);
            File.SetLastWriteTime(a, scritto);
            Assert.Equal(scritto.ToShortDateString(), rio.timefile(a));
            // If the last write time falls between the two bounds, the full date and time text is
            // returned; outside them the result is the fixed text 00/00/00.
            Assert.Equal(scritto.ToString(), rio.timefile(a, scritto.AddDays(-1), DateTime.Now));
            Assert.Equal("00/00/00", rio.timefile(a, scritto.AddDays(1), DateTime.Now));
        }

        [Fact]
        public void Copie_e_nomi_non_sovrascrivono()
        {
            string a = Scrivi("a.txt", "A");
            string b = Scrivi("b.txt", "B");
            string manca = Percorso("manca.txt");
            // All five calls return -1 and leave both files untouched: Copyfile and Renamefile
            // refuse an existing target, and a missing source makes every operation fail.
            Assert.Equal(-1, rio.Copyfile(a, b));
            Assert.Equal(-1, rio.Copyfile(manca, Percorso("x.txt")));
            Assert.Equal(-1, rio.Replacefile(manca, b));
            Assert.Equal(-1, rio.Renamefile(a, b));
            Assert.Equal(-1, rio.Renamefile(manca, Percorso("x.txt")));
            Assert.Equal("B", File.ReadAllText(b));
            Assert.True(rio.esitefile(a));
        }

        [Fact]
        public void Protezione_in_ogni_cultura()
        {
            string a = Scrivi("a.txt", "A");
            File.SetLastWriteTime(a, DateTime.Now.AddDays(-20));
            // The culture is restored in finally, so later tests on the same thread are not
            // affected.
            CultureInfo prima = Thread.CurrentThread.CurrentCulture;
            try
            {
                foreach (string nome in new[] { "it-IT", "en-US", "ja-JP" })
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(nome);
                    // The file is 20 days old, so a limit of 10 days gives true and 30 gives
                    // false, and the result must not change with the date format of the culture.
                    Assert.True(rio.Protezione(a, 10));
                    Assert.False(rio.Protezione(a, 30));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = prima;
            }
        }

        [Fact]
        public void Gestione_cartelle()
        {
            string sorgente = Percorso("sorgente");
            rio.Creadir(sorgente, "interna");
            Assert.True(Directory.Exists(Path.Combine(sorgente, "interna")));
            string vecchio = Path.Combine(sorgente, "z.txt");
            string nuovo = Path.Combine(sorgente, "a.txt");
            File.WriteAllText(vecchio, "Z");
            File.WriteAllText(nuovo, "A");
            File.WriteAllText(Path.Combine(sorgente, "b.log"), "B");
            File.WriteAllText(Path.Combine(sorgente, "interna", "c.txt"), "C");
            File.SetLastWriteTime(vecchio, DateTime.Now.AddDays(-2));
            File.SetLastWriteTime(nuovo, DateTime.Now.AddDays(-1));

            // Only the three files directly in sorgente are listed; c.txt in the subfolder is not.
            Assert.Equal(3, rio.listfileDirettory(sorgente).Length);
            // The *.txt filter returns z.txt before a.txt, so the order follows the last write
            // times set above, oldest first, rather than the names.
            Assert.Equal(new[] { vecchio, nuovo }, rio.listfileDirettory(sorgente, "*.txt"));
            Assert.Equal(sorgente, rio.Direttory(nuovo));
            Assert.Equal("a.txt", rio.GetNomeFile(nuovo));

            string destinazione = Percorso("destinazione");
            rio.Creadir(destinazione, "");
            var dirSorgente = new DirectoryInfo(sorgente);
            var dirDestinazione = new DirectoryInfo(destinazione);
            Assert.Equal(0, rio.CopyFilesRecursively(dirSorgente, dirDestinazione));
            Assert.Equal("C", File.ReadAllText(Path.Combine(destinazione, "interna", "c.txt")));
            // A second copy into the same folder returns -1 because the files are already there.
            Assert.Equal(-1, rio.CopyFilesRecursively(dirSorgente, dirDestinazione));
        }

        [Fact]
        public void Zip_scrive_un_gzip()
        {
            var testo = new string('x', 5000) + "fine";
            string file = Scrivi("grande.txt", testo);
            string gz = Percorso("grande.gz");
            // The 5004-character file is read back through GZipStream, so zip has to write the
            // standard gzip format.
            rio.zip(file, gz);
            using (var lettore = new StreamReader(new GZipStream(File.OpenRead(gz), CompressionMode.Decompress)))
                Assert.Equal(testo, lettore.ReadToEnd());
        }

        [Fact]
        public void Nomi_e_valori_dal_testo()
        {
            Assert.Equal("dati.txt", rio.CambiaEstenzione("dati.csv", "txt"));
            // A name with more than one dot gives the empty string; removing the extension from a
            // name that has none also gives the empty string.
            Assert.Equal("", rio.CambiaEstenzione("dati.2021.csv", "txt"));
            Assert.Equal("dati", rio.TogliEstenzione("dati.csv"));
            Assert.Equal("", rio.TogliEstenzione("dati"));
            Assert.Equal("ciao", rio.TogliApici("\"ciao\""));
            // The part after the comma is dropped, so serial 43344,4 becomes 1 September 2018 at
            // midnight.
            Assert.Equal(new DateTime(2018, 9, 1), rio.FromExcelSerialDate("43344,4"));
        }

        [Fact]
        public void Data_da_numero_seriale_o_da_testo()
        {
            Assert.Equal(new DateTime(1900, 2, 28), rio.FromExcelSerialDate("59"));
            var data = new DateTime(2021, 3, 10);
            // Text that is not a serial number is parsed as a date in the short format of the
            // current culture, and text that cannot be parsed falls back to 31 December 1899.
            Assert.Equal(data, rio.FromExcelSerialDate(data.ToShortDateString()));
            Assert.Equal(new DateTime(1899, 12, 31), rio.FromExcelSerialDate("niente"));
        }
    }
}
