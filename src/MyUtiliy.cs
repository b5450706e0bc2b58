using System;
using System.Windows.Forms;
using System.Globalization;

namespace VALVAZO
{
	/// <summary>
	/// Week and number helpers; week numbers use the Italian culture's week rule and first day of
	/// the week.
	/// </summary>
	public class MyUtiliy
	{
		//   Classe generica di definizioni risorse generiche
		private static int SETTIMANEANNO = 52;
		/// <summary>
		/// Week counts are 52 per year from 1990, so a 53rd week overlaps the next year's week 1.
		/// </summary>
		private static int ANNO = 1990;   // anno 0 di prifereimento per il clacolo diff wk
		public bool IsNumeric(string numero)
		{
			try
			{
				// Values out of int range throw OverflowException, which is not caught here.
				int.Parse(numero);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
		}
		/// <summary>
		/// Gestione Cambi
		/// </summary>
		/// <remarks>
		/// LA_Utility.KeyPressNum
		/// </remarks>
		/// <param name="e" type="KeyPressEventArgs">
		///     <para>
		/// Stringa da convertire
		///     </para>   
		/// </param>		
		public KeyPressEventArgs KeyPressNum(KeyPressEventArgs e)
		{
			// lascia passare solo cifre, backspace e virgola
			if (!IsNumeric(e.KeyChar.ToString()) & e.KeyChar != (char)Keys.Back & e.KeyChar.ToString() != ",")
			{
				e.Handled = true;
			}
			return (e);
		}

		public KeyPressEventArgs KeyPress(KeyPressEventArgs e, string car)
		{
			if (e.KeyChar.ToString() == car)
			{
				e.Handled = true;
			}
			return (e);
		}

		public bool IsLower(string valore1, string valore2)
		{
			try
			{
				double tot1 = Convert.ToDouble(valore1);
				double tot2 = Convert.ToDouble(valore2);
				if (tot1 < tot2)
					return (true);
			}
			catch
			{
				return (false);	  //	if not convertible return false
			}
			return (false);
		}

		public bool IsGreater(string valore1, string valore2)
		{
			try
			{
				double tot1 = Convert.ToDouble(valore1);
				double tot2 = Convert.ToDouble(valore2);
				if (tot1 > tot2)
					return (true);
			}
			catch
			{
				return (false);	  //	if not convertible return false
			}
			return (false);
		}

		public bool IsEgual(string valore1, string valore2)
		{
			try
			{
				double tot1 = Convert.ToDouble(valore1);
				double tot2 = Convert.ToDouble(valore2);
				if (tot1 == tot2)
					return (true);
			}
			catch
			{
				return (false);	  //	if not convertible return false
			}
			return (false);
		}

		public string DoubleToString(double dt)
		{
			// "#.##" gives "" for 0, so the plain form is used then.
			string data = dt.ToString("#.##");
			if (data == "")
				data = dt.ToString();
			return (data);
		}

		public string wkofYear(DateTime dt)
		{
			CultureInfo ciCurr = new CultureInfo("it-IT");
			DateTimeFormatInfo dtfi = ciCurr.DateTimeFormat;
			Calendar myCal = ciCurr.Calendar;

			int mese = dt.Month;

			int weekNum = myCal.GetWeekOfYear(dt, dtfi.CalendarWeekRule,
											 dtfi.FirstDayOfWeek);
			// Early January days that the calendar puts in week 52 or 53 are reported as week 1.
			if ((weekNum >= 52) && (mese == 1))
				weekNum = 1;
			return (Convert.ToString(weekNum));
		}
		// ritorna numero della settimana congruente con le settimane del MES
		//mantis - 11936
		public int IntwkofYear (DateTime dt)
		{
			CultureInfo ciCurr = new CultureInfo("it-IT");
			DateTimeFormatInfo dtfi = ciCurr.DateTimeFormat;
			Calendar myCal = ciCurr.Calendar;

			int mese = dt.Month;

			int weekNum = myCal.GetWeekOfYear(dt, dtfi.CalendarWeekRule,
											 dtfi.FirstDayOfWeek);
			if ((weekNum >= 52) && (mese == 1))
				weekNum = 1;
			return (weekNum);
		}

		public string[] wkofYear(DateTime dtini, DateTime dtfine)
		{
			CultureInfo ciCurr = new CultureInfo("it-IT");
			DateTimeFormatInfo dtfi = ciCurr.DateTimeFormat;
			Calendar myCal = ciCurr.Calendar;
			int i, j;
			j = 0;
			// Every week of a year plus the "END" mark; a range crossing the year end gives only
			// "END".
			string[] myarray = new string[54];
			int weekini = myCal.GetWeekOfYear(dtini, dtfi.CalendarWeekRule,
											 dtfi.FirstDayOfWeek);
			int weekfine = myCal.GetWeekOfYear(dtfine, dtfi.CalendarWeekRule,
											 dtfi.FirstDayOfWeek);
			for (i = weekini; i <= weekfine; i++)
			{
				myarray[j] = Convert.ToString(i);
				j++;
			}
			myarray[j] = ("END");
				return (myarray);
		}

		public int IntwkofYear(DateTime dtini, DateTime dtfine)
		{
			CultureInfo ciCurr = new CultureInfo("it-IT");
			DateTimeFormatInfo dtfi = ciCurr.DateTimeFormat;
			Calendar myCal = ciCurr.Calendar;
			int i;
			i=0;
	        int weekini = myCal.GetWeekOfYear(dtini, dtfi.CalendarWeekRule,
											 dtfi.FirstDayOfWeek);
			int mese = dtini.Month;

			if ((weekini >= 52) && (mese == 1))
				weekini = 1;
			
			int weekfine = myCal.GetWeekOfYear(dtfine, dtfi.CalendarWeekRule,
			                                     dtfi.FirstDayOfWeek);
			i = weekfine - weekini;
			// A range crossing the year end gives a negative difference; it is replaced by 5 when
			// weekini is 47 and by 4 otherwise.
			if (i < 0 && weekini == 48) i = 4;
			else if (i < 0 && weekini == 47) i = 5;
			else if (i < 0 && weekini != 48 && weekini != 47) i = 4;
			return i;
		}
		// restituisce un array con il numero di settimane di ciascun mese

		public int[] IntWkofYear(string year, int mesi)
		{
			string s1, s2;
			int j, mese, num;
			j=0;
			int[] array = new int[mesi];
			mese = 1;
			while(j<mesi)
			{
				s1 = "01/" + mese.ToString("0#") + "/" + year;
				DateTime dt1 = DateTime.ParseExact(s1, "dd/MM/yyyy", CultureInfo.InvariantCulture);
				if (mese == 12)
				{
					year = (Convert.ToInt32(year) + 1).ToString();
					mese = 1;
				}
				else
					mese++;
				s2 = "01/" + mese.ToString("0#") + "/" + year;
				DateTime dt2 = DateTime.ParseExact(s2, "dd/MM/yyyy", CultureInfo.InvariantCulture);

				num = IntwkofYear (dt1, dt2);
				array[j]= num;
				j++;
			}
			
			return (array);
		}


		public string[] YearofYear(DateTime dtini, DateTime dtfine)
		{
			CultureInfo ciCurr = new CultureInfo("it-IT");
			Calendar myCal = ciCurr.Calendar;
			int i, j;
			j = 0;
			// Months 1 to 12 plus the "END" mark; a range whose end month comes before the start
			// month gives only "END".
			string[] myarray = new string[13];
			int meseini = myCal.GetMonth(dtini);
			int mesefine = myCal.GetMonth(dtfine);
			for (i = meseini; i <= mesefine; i++)
			{
				myarray[j] = Convert.ToString(i);
				j++;
			}
			myarray[j] = ("END");
			return (myarray);
		}

		public int  Numday(DateTime dtini, DateTime dtfine)
		{
			TimeSpan span = dtfine - dtini;
			int total = span.Days;
			return total;
		}

		public string YearToWk(DateTime dtini, int wk)
		{
			int ww = wk * 7;
			// Whole weeks from dtini; week 1 is 7 days after dtini, not dtini itself.
			return (dtini.AddDays(ww).Date.ToShortDateString());
		}
		/// <summary>
		///   ritorna la data posizionata sulla settimana desiderata 
		///  in base all'anno passato
		/// </summary>
		public string YearToWk(string anno, int wk)
		{
			int ww = wk * 7;
			anno = "01/01/" + anno;
			DateTime dtx = DateTime.ParseExact(anno, "dd/MM/yyyy", CultureInfo.InvariantCulture);

			return (dtx.AddDays(ww).Date.ToShortDateString());
		}
		/// <summary>
		///   ritorna il primo giorno della settimana 
		///  in base all'anno passato come stringa
		/// </summary>
		 public DateTime DateToWk(string anno, string wk)
		{
			int ww = Convert.ToInt32(wk) * 7;
			anno = "01/01/" + anno;
			DateTime dtx = DateTime.ParseExact(anno, "dd/MM/yyyy", CultureInfo.InvariantCulture);
			// A date falling on a Sunday is moved back to the Saturday.
			if (dtx.AddDays(ww).DayOfWeek == DayOfWeek.Sunday) 
				ww--; // mantis-16251
			return dtx.AddDays(ww);
		}

		public int NumWk(DateTime dtini, DateTime dtfine)
		{
			CultureInfo ciCurr = new CultureInfo("it-IT");
			DateTimeFormatInfo dtfi = ciCurr.DateTimeFormat;
			Calendar myCal = ciCurr.Calendar;

			int weekini = myCal.GetWeekOfYear(dtini, dtfi.CalendarWeekRule,
											 dtfi.FirstDayOfWeek);
			int weekfine = myCal.GetWeekOfYear(dtfine, dtfi.CalendarWeekRule,
											 dtfi.FirstDayOfWeek);
			// Negative when the range crosses the year end.
			int numeroweek = weekfine - weekini;
			return (numeroweek);
		}

		public string GeneraNomefile(DateTime dt)
		{

			// Parts are not zero padded, so different times can give the same name: 2020 day 1
			// 11:05 and 2020 day 11 1:05 both give "20201115".
			string file = dt.Year.ToString() + dt.DayOfYear.ToString() + dt.Hour.ToString() + dt.Minute.ToString();
			return (file);
		}

		//mantis 9403

		/// <summary>
		///   ritorna la data posizionata sulla settimana desiderata 
		/// </summary>
		public string F_YearToWk( int wk)
		{
			// Week 1 is 07/01/1991.
			int ww = wk * 7;
         //   data finta anno precedente inizio anno  di riferimento 
            DateTime dtx = DateTime.ParseExact("31/12/1990", "dd/MM/yyyy", CultureInfo.InvariantCulture); 
			return (dtx.AddDays(ww).Date.ToShortDateString());
		}

		/// <summary>
		/// TORNA UN INTERO CORRISPONDENTE ALL'ARRAY
		/// </summary>
		/// 
		public int F_ormattaVWk(string dt)
		{
			if (dt.Length > 10)
				dt = dt.Remove(10);  // toglie le ore se presenti
			DateTime format = DateTime.ParseExact(dt, "dd/MM/yyyy", CultureInfo.InvariantCulture);
			CultureInfo ciCurr = new CultureInfo("it-IT");
			DateTimeFormatInfo dtfi = ciCurr.DateTimeFormat;
			Calendar myCal = ciCurr.Calendar;

			int mese = format.Month;

			int weekNum = myCal.GetWeekOfYear(format, dtfi.CalendarWeekRule,
											 dtfi.FirstDayOfWeek);


			if ((weekNum >= 52) && (mese == 1))
				weekNum = 1;           // la prima settimana dell'anno seguente  è riportata come ultima dell'anno precedente manitis - 8743
            // numero di settimane a partire dall'anno di riferimento  mantis - 8768
			return (format.Year - ANNO) * SETTIMANEANNO + weekNum;
		}

		// mantis 8698

		public string ConvertData(string dt)
		{
            DateTime format = DateTime.ParseExact(dt, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            return format.Date.ToString();
		}
		// mantis- 9353
		public int F_ormattaVWk(int year,int weekNumber)
		{

			// numero di settimane a partire dall'anno di riferimento  mantis - 8768
			return (year - ANNO) * SETTIMANEANNO + weekNumber;
		}
		// calcola in numero di settimane rispetto ad un valore fisico di qualli calcolate in base ad ann di riferimento 
		public int F_DiffVWk(string dt, int fwk)
		{

			// numero di settimane relativo all'anno della data  mantis - 8768
			DateTime format = DateTime.ParseExact(dt, "dd/MM/yyyy", CultureInfo.InvariantCulture);

			// Inverse of F_ormattaVWk for the year of dt: 1623 with a date in 2021 gives 11.
			return fwk - (format.Year - ANNO) * SETTIMANEANNO;
		}

	}
}
