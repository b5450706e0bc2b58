using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace VALVAZO
{
	/// <summary>
	/// File helpers; scar holds the last split result and is shared by leggiRighaTXT,
	/// CambiaEstenzione and TogliEstenzione.
	/// </summary>
	public class MelvoRio
	{
		//  Dichiarazioni di variabili


		public string[] scar;

		private StreamReader objReader;
		private StreamWriter writer;

		//**************************************
		//          Gestione File
		//**************************************
		/// <summary>
		/// Apre il file
		/// </summary>
		/// <param name="nomefile" type="String">
		///     <para>
		/// nomefile è il nome del file con il path
		///     </para>   
		/// </param>
		/// <seealso cref="leggiRighaTXT"/>
		public void aprifile(string nomefile)
		{
			objReader = new StreamReader(nomefile);
		}

		/// <summary>
		/// Chiude di file
		/// </summary>
		/// <seealso cref="leggiRighaTXT"/>
		public void chiudi()
		{
			objReader.Close();
		}

		/// <summary>
		/// Legge tutto il file
		/// </summary>
		/// <returns type="String">
		///     <para>
		/// la funzione legge tutto il file
		///     </para>   
		/// </returns>
		/// <seealso cref="leggiRighaTXT"/>
		public string Readalltext()
		{
			return (objReader.ReadToEnd());
		}

		////**************************************
		//'          Gestione Directory e File
		////**************************************

		/// <summary>
		/// Creazione della directory
		/// </summary>
		/// <param name="path" type="String">
		///     <para>
		/// path è il path della directory 
		///     </para>   
		/// </param>
		/// <param name="subpath" type="String">
		///     <para>
		/// subpath è il sub path della directory 
		///     </para>   
		/// </param>
		/// <returns type="Int32">
		/// <para>
		/// 0 - ok nessun errore
		/// </para>
		/// </returns>
		public Int32 Creadir(string path, string subpath)
		{
			//  ******************
			//  CREA una directory  **
			//  ******************

			if (!(File.Exists(path)))
			{

				string newpath;
				if ((subpath != ""))
				{
					// ** crea la sottodirectory
					newpath = Path.Combine(path, subpath);
				}
				else
				{
					newpath = path;
				}
				Directory.CreateDirectory(newpath);

			}
			return (0);
		}

		/// <summary>
		/// Copies the tree under source into target; an existing destination file makes the copy
		/// fail with -1, after the files already copied.
		/// </summary>
		public Int32 CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
		{
            try
            {
                foreach (DirectoryInfo dir in source.GetDirectories())
                    CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
                foreach (FileInfo file in source.GetFiles())
                    file.CopyTo(Path.Combine(target.FullName, file.Name));
            }
            catch
            {
                return -1;
            }

            return (0);
		}

		/// <summary>
		/// Verifica la scadenza del file
		/// </summary>
		/// <param name="nomefile" type="String">
		///     <para>
		/// nome della file di interesse
		///     </para>   
		/// </param>
		/// <param name="day" type="Int32">
		///     <para>
		/// giorni di validità dall'ultima scrittura
		///     </para>   
		/// </param>
		/// <returns type="Boolean">
		/// <para>
		/// true se il file è scaduto rispetto ad una data limite
		/// </para>
		/// </returns>
		public bool Protezione(string nomefile,int day)
		{

			string data = timefile(nomefile);

			DateTime format = Convert.ToDateTime(data);
			DateTime data_da = format;
			DateTime dagiorni = data_da.AddDays(day);
			dagiorni.Date.ToShortDateString();
			// Example: file written on 01/03 with day = 10 counts as expired from 11/03 on.
			if (dagiorni.Date < DateTime.Now)
			{
				return (true);
			}
			return (false);
		}
		/// <summary>
		/// Compress the File.
		/// </summary>
		/// <param name="file">File to be compressed.</param>
		/// <param name="filezip">Compressed output file.</param>
        public void zip(string file, string filezip)
        {

            System.IO.FileStream sourceFile =
              System.IO.File.OpenRead(file);
            System.IO.FileStream destFile =
              System.IO.File.Create(filezip);

            System.IO.Compression.GZipStream compStream =
              new System.IO.Compression.GZipStream(destFile,
              System.IO.Compression.CompressionMode.Compress);
            int theByte = 0;
            byte[] bytes = new byte[2048];
            // Read can return fewer than 2048 bytes, so only theByte bytes are written.
            while ((theByte = sourceFile.Read(bytes, 0, bytes.Length)) != 0)
            {
                compStream.Write(bytes, 0, theByte);
            }
            sourceFile.Close();
            // Closing the GZip stream before the file writes the final compressed block.
            compStream.Close();
            destFile.Close();

        }

	
		public bool esitefile(string path)
		{
			//  ******************************************
			//  verifico se un determinato file esiste **
			//  ******************************************

			return (File.Exists(path));
		}

		//	** restituisce la data e l'ora dell'ultimo 
		//	** aggiornamento del file (se esiste)
		public string timefile(string path)
		{
			return (File.GetLastWriteTime(path).ToShortDateString());
		}
		//	** restituisce la data e l'ora dell'ultimo 
		//	** aggiornamento del file (se esiste)
		//		** se la data non è compresa fra le 2 estremità restituisce "00/00/00"
		public string timefile(string path,DateTime inizio, DateTime fine)
		{
			DateTime currentfile = File.GetLastWriteTime(path);
			if (currentfile >= inizio && currentfile <= fine)
			return(currentfile.ToString());
			return ("00/00/00");
		}
		/// <summary>
		/// Appends one line and closes the file on each call, so no handle stays open.
		/// </summary>
		public void CreaLog(string filelog, string Linea)
		{
			//	** crea il log

			writer = new StreamWriter(filelog, true);
			writer.WriteLine(Linea);
			writer.Close();
		}
		/// <summary>
		/// ApriW, Write and ChiudiW share one writer and must be called in that order.
		/// </summary>
		public void ApriW(string file)
		{
			//	** crea il log

			writer = new StreamWriter(file, true);
		}
		public void Write(string Linea)
		{
			writer.WriteLine(Linea);
		}
		public void ChiudiW()
		{
			writer.Close();
		}
		public Int32 Copyfile(string sorgente, string destinazione)
		{
			//  ********************************
			//  Copio un file                **
			//  ********************************
			try
			{
				//1 verifica se sorgente esiste
				if (!(File.Exists(sorgente)))
				{
					return (-1);
				}
				else
				{
					// Existing destination is an error here, unlike Replacefile.
					if ((File.Exists(destinazione)))
						return (-1);   //	if file destination exist do not replace ana return errors

					File.Copy(sorgente, destinazione);
				}
			}
			catch (Exception e)
			{
				return (-1);
			}
			return (0);
		}

		public Int32 Replacefile(string sorgente, string destinazione)
		{
			//  ********************************
			//  Copio un file                **
			//  ********************************
			try
			{
				//1 verifica se sorgente esiste
				if (!(File.Exists(sorgente)))
				{
					return(-1);
				}else
				{
                    if ((File.Exists(destinazione)))
                        File.Delete(destinazione);   //	if file destination exist replace it

                    File.Copy(sorgente, destinazione);
				}
			}catch(Exception  e)
			{
				return (-1);
			}
			return(0);
		}

        //	let rename file ************ start
        public Int32 Renamefile(string fileold, string filenew)
        {
            //  ********************************
            //  Copio un file                **
            //  ********************************
            try
            {
                //1 verifica se sorgente esiste
                if (!(File.Exists(fileold)))
                {
                    return (-1);
                }
                else
                {
                    if ((File.Exists(filenew)))
                    {
                        return (-1);   //	if file filenew exist lets do not replace it for a security reason and return errors
                    }

                    File.Move(fileold, filenew);
                }
            }

            catch (Exception e)
            {
                return (-1);
            }
            return (0);
        }
        //	let rename file ************ end

        public void fileDelete(string file)
		{
			if ((File.Exists(file)))
			{
				File.Delete(file);
			}
		}


		//********* directory************
		public string Direttory(string path)
		{
			return (Path.GetDirectoryName(path));
		}

		public string GetNomeFile(string path)
		{
			return (Path.GetFileName(path));
		}




		public string[] listfileDirettory(string path)
		{
            return Directory.GetFiles(path); 
		}
		public string[] listfileDirettory(string path,string criterio)
		{
			// ordina i file in base alla data di ultima scrittura
			string[] NomiFile = Directory.GetFiles(path,criterio);
		
			// Each date is stored at the same index as its file so that the sort below reorders
			// both arrays together.
			DateTime[] dateUltimaScrittura=new DateTime[NomiFile.Length];
  
			for (int i = 1; i <= NomiFile.Length; i++)
			dateUltimaScrittura[NomiFile.Length - i] =new FileInfo (NomiFile[NomiFile.Length - i]).LastWriteTime;

			// Oldest file first.
			Array.Sort(dateUltimaScrittura, NomiFile); //ordino l'array di stringhe in base all'ordine degli elementi dell'array di date
		return (NomiFile);
		}

		//  ***********************************
		//  Gestione dati testo mantis 12231 ***
		//  ***********************************
		/// <summary>
		/// Elimina gli apici 
		/// </summary>
		/// <param name="s" type="String">
		///     <para>
		/// la stingaa da modificare
		///     </para>   
		/// </param>
		/// <returns type="String">
		/// <para>
		/// restituisce la stringa modificata
		/// </para>
		/// </returns>
		public string TogliApici(string s)
		{
			string s2 = s.Replace('"', ' ');
			s2 = s2.Trim();
			return (s2);
		}

		public DateTime FromExcelSerialDate(string strDATA)
		{
			DateTime dd;
			int SerialDate = 0;
			try
			{	//  i numeri arrivano cosi 43344,4          ho bisogno della parte intera
				// The whole part is the day count, for example "43344,4" gives 43344.
				string[] scar = strDATA.Split(',');
				SerialDate = Convert.ToInt32(scar[0]);

			}
			catch
			{
				SerialDate = 0;
				try
				{
					// Text that is not a serial number is tried as a date in the current culture;
					// if that also fails, serial 0 is used and 31/12/1899 is returned.
					dd = Convert.ToDateTime(strDATA);
					return (dd);
				}
				catch
				{

				}
			}
			// Serial numbers above 59 count a 29/02/1900 that does not exist, so one day is taken
			// off; serial 61 gives 01/03/1900.
			if (SerialDate > 59) SerialDate -= 1; //Excel/Lotus 2/29/1900 bug   
			return new DateTime(1899, 12, 31).AddDays(SerialDate);
		}
		//************************
		//  lettura file TXT    *
		//************************

		/// <summary>
		/// Legge una riga di un file testo
		/// </summary>
		/// <returns type="string">
		/// <para>
		/// restituisce la riga letta; i campi divisi da , sono in scar
		/// </para>
		/// </returns>
		public string leggiRighaTXT()
		{
            string str = "";
            int index = 0;
						
			str = objReader.ReadLine();
            // Null at end of file, and scar keeps the previous line's fields.
            if (str == null) return (str);  // add mantis 0013930
            // Commas inside quoted fields are not kept together.
            scar = str.Split(',');             
			while (index < scar.Count())
			{
				scar[index] = scar[index].Replace('"', ' ');
				scar[index] = scar[index].Trim();
				index = index + 1;
			}
			return (str);
		}
		/// <summary>
		/// Cambia estenzione di un file
		/// </summary>
		/// <param name="NomeFile" type="String">
		///     <para>
		/// nome file con il path assoluto
		///     </para>   
		/// </param>
		/// <param name="Newest" type="String">
		///     <para>
		/// nuova estenzione 
		///     </para>   
		/// </param>
		/// <returns type="String">
		/// <para>
		/// restituisce il nome del file completo rinominato con la nuova estenzione se c'è un solo ".", altrimenti torna vuoto.
		/// </para>
		/// </returns>
		public string CambiaEstenzione(string NomeFile, string Newest)
		{
			// Any dot in the folder path also counts, so such a path returns "".
			scar = NomeFile.Split('.');
			NomeFile = scar[0] + "." + Newest;
			if ((scar.Count() != 2)) NomeFile = "";
			return (NomeFile);
		}
		/// <summary>
		/// Toglie estenzione di un file
		/// </summary>
		/// <param name="NomeFile" type="String">
		///     <para>
		/// nome file con il path assoluto
		///     </para>   
		/// </param>
		public string TogliEstenzione(string NomeFile)
		{
			scar = NomeFile.Split('.');
			NomeFile = scar[0];
			if ((scar.Count() != 2)) NomeFile = "";
			return (NomeFile);
		}
	}
}
