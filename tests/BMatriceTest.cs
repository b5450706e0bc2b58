/*
 * Checks the string grid on its own: cell writes, reads and column searches, direct access to the
 * backing array, clearing, bulk replacement, and empty text, rows past the grid and failed
 * searches.
 */
using Xunit;

namespace VALVAZO.Tests
{
    public class BMatriceTest
    {
        [Fact]
        public void Griglia_scrive_legge_cerca_pulisce_e_copia()
        {
            var m = new BMatrice(3, 3);
            m.Write_M(1, 2, "alfa");
            Assert.Equal("alfa", m.Read_V(1, 2));
            Assert.Equal(1, m.Find_M(2, "alfa"));

            // RMatrice returns the live array, so writing into it changes what Read_V sees.
            m.RMatrice()[2, 0] = "viva";
            Assert.Equal("viva", m.Read_V(2, 0));

            m.ClearMatrice();
            Assert.Null(m.Read_V(1, 2));

            var piena = new string[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    piena[i, j] = i + "-" + j;
            m.WMatrice(piena);
            Assert.Equal("0-0", m.Read_V(0, 0));
            Assert.Equal("2-2", m.Read_V(2, 2));
            Assert.Equal(0, m.RitErrore());
        }

        [Fact]
        public void Vuoti_diventano_E_fuori_griglia_null_ricerca_mancante_meno_uno()
        {
            var m = new BMatrice();
            m.Write_M(0, 0, null);
            // Null and empty text are both stored as E; row 5999 is still inside the default grid,
            // while row 6000 reads back null.
            m.Write_M(5999, 59, "");
            Assert.Equal("E", m.Read_V(0, 0));
            Assert.Equal("E", m.Read_V(5999, 59));
            Assert.Null(m.Read_V(6000, 0));
            Assert.Equal(-1, m.Find_M(0, "assente"));
        }
    }
}
