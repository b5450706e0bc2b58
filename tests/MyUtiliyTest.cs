/*
 * Tests the numeric, keyboard and calendar helpers. These cover comparisons of numbers held as
 * strings, key filters for Windows Forms text boxes, week numbers of single dates and of ranges,
 * conversion from a week back to a date, an absolute week index, and file names built from a date.
 * Several expected values are built with ToShortDateString or ToString, so the checks follow the
 * current culture.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace VALVAZO.Tests
{
    public class MyUtiliyTest
    {
        private readonly MyUtiliy ut = new MyUtiliy();

        [Fact]
        public void Confronti_numerici()
        {
            Assert.True(ut.IsNumeric("123"));
            Assert.True(ut.IsLower("1", "2"));
            Assert.False(ut.IsLower("2", "1"));
            Assert.True(ut.IsGreater("3", "2"));
            Assert.False(ut.IsGreater("2", "3"));
            Assert.True(ut.IsEgual("2", "2"));
            Assert.False(ut.IsEgual("2", "3"));
            // For zero the helper returns 0, not the empty string that the format #.## gives for
            // zero.
            Assert.Equal(2.5.ToString("#.##"), ut.DoubleToString(2.5));
            Assert.Equal("0", ut.DoubleToString(0));
        }

        [Fact]
        public void Testi_non_numerici_danno_false()
        {
            Assert.False(ut.IsNumeric("12a"));
            Assert.False(ut.IsLower("a", "2"));
            Assert.False(ut.IsGreater("3", "b"));
            // Text that is not a number gives false from every comparison, even when both sides
            // are equal.
            Assert.False(ut.IsEgual("a", "a"));
        }

        [Fact]
        public void Filtri_dei_tasti()
        {
            // Handled set to true means the key is blocked; letters are blocked, while digits,
            // backspace and the comma pass.
            Assert.True(ut.KeyPressNum(new KeyPressEventArgs('a')).Handled);
            Assert.False(ut.KeyPressNum(new KeyPressEventArgs('7')).Handled);
            Assert.False(ut.KeyPressNum(new KeyPressEventArgs('\b')).Handled);
            Assert.False(ut.KeyPressNum(new KeyPressEventArgs(',')).Handled);
            // KeyPress blocks a character found in its second argument and lets other characters
            // through.
            Assert.True(ut.KeyPress(new KeyPressEventArgs('x'), "x").Handled);
            Assert.False(ut.KeyPress(new KeyPressEventArgs('y'), "x").Handled);
        }

        [Fact]
        public void Numeri_di_settimana()
        {
            var data = new DateTime(2021, 3, 10);
            Assert.Equal("10", ut.wkofYear(data));
            Assert.Equal(10, ut.IntwkofYear(data));

            // A range from Monday 4 January to the end of 2021 gives weeks 1 to 52, followed by
            // END at index 52.
            string[] anno = ut.wkofYear(new DateTime(2021, 1, 4), new DateTime(2021, 12, 31));
            Assert.Equal("1", anno[0]);
            Assert.Equal("52", anno[51]);
            Assert.Equal("END", anno[52]);

            Assert.Equal(4, ut.IntwkofYear(new DateTime(2021, 3, 1), new DateTime(2021, 4, 1)));
            // The number of weeks in each month of 2021, one entry per month; May, August and
            // October get 5.
            Assert.Equal(new[] { 4, 4, 4, 4, 5, 4, 4, 5, 4, 5, 4, 4 }, ut.IntWkofYear("2021", 12));
            Assert.Equal(4, ut.NumWk(new DateTime(2021, 3, 1), new DateTime(2021, 4, 1)));
            Assert.Equal(new[] { "3", "4", "5", "6", "END" },
                new ArraySegment<string>(ut.YearofYear(new DateTime(2021, 3, 15), new DateTime(2021, 6, 15)), 0, 5));
            // Numday counts the days between the two dates, so 1 March to 1 April 2021 gives 31.
            Assert.Equal(31, ut.Numday(new DateTime(2021, 3, 1), new DateTime(2021, 4, 1)));
        }

        [Fact]
        public void Settimane_di_inizio_e_fine_anno()
        {
            Assert.Equal("1", ut.wkofYear(new DateTime(2021, 1, 1)));
            Assert.Equal(1, ut.IntwkofYear(new DateTime(2022, 1, 1)));
            // The index of 1 January 2021 is 1613, which is nine below the 1622 of 10 March
            // checked further down.
            Assert.Equal(1613, ut.F_ormattaVWk("01/01/2021"));

            Assert.Equal(4, ut.IntwkofYear(new DateTime(2021, 12, 20), new DateTime(2022, 1, 10)));
            Assert.Equal(5, ut.IntwkofYear(new DateTime(2021, 11, 25), new DateTime(2022, 1, 10)));
            // When the range crosses the year end, the week list starts with END and NumWk turns
            // negative, giving -49.
            Assert.Equal("END", ut.wkofYear(new DateTime(2021, 12, 20), new DateTime(2022, 1, 10))[0]);
            Assert.Equal(-49, ut.NumWk(new DateTime(2021, 12, 20), new DateTime(2022, 1, 10)));
        }

        [Fact]
        public void Da_settimana_a_data()
        {
            // Two weeks after Monday 1 March 2021 is Monday 15 March.
            Assert.Equal(new DateTime(2021, 3, 15).ToShortDateString(), ut.YearToWk(new DateTime(2021, 3, 1), 2));
            Assert.Equal(new DateTime(2021, 1, 8).ToShortDateString(), ut.YearToWk("2021", 1));
            Assert.Equal(new DateTime(2021, 1, 8), ut.DateToWk("2021", "1"));
            Assert.Equal(new DateTime(1991, 1, 7).ToShortDateString(), ut.F_YearToWk(1));
        }

        [Fact]
        public void DateToWk_sposta_la_domenica_al_sabato()
        {
            // Week 2 of 2023 gives Saturday 14 January.
            Assert.Equal(new DateTime(2023, 1, 14), ut.DateToWk("2023", "2"));
        }

        [Fact]
        public void Indice_assoluto_di_settimana()
        {
            Assert.Equal(1622, ut.F_ormattaVWk("10/03/2021"));
            // A time after the date does not change the index.
            Assert.Equal(1622, ut.F_ormattaVWk("10/03/2021 12:30:00"));
            // Week 11 of 2021 gives 1623, one above the 1622 of 10 March, which wkofYear places in
            // week 10.
            Assert.Equal(1623, ut.F_ormattaVWk(2021, 11));
            Assert.Equal(11, ut.F_DiffVWk("10/03/2021", 1623));
        }

        [Fact]
        public void Nomi_e_date()
        {
            // Year, month, day, hour and minute are joined without padding, so 2020, 1, 1, 11 and
            // 5 give 20201115.
            Assert.Equal("20201115", ut.GeneraNomefile(new DateTime(2020, 1, 1, 11, 5, 0)));
            // Only the date part of the text is kept, so the time 13:45 becomes midnight.
            Assert.Equal(new DateTime(2021, 3, 10).ToString(), ut.ConvertData("2021-03-10 13:45"));
        }
    }
}
