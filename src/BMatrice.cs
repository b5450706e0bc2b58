/*
 * Wraps a fixed-size two-dimensional string grid, indexed by row and column, that callers fill
 * cell by cell, scan by column, clear, or copy in bulk. The bounds are set once by the
 * constructor. The bulk methods use the stored bounds rather than the array length.
 */
using System;
using System.Windows.Forms;

namespace VALVAZO
{
    public class BMatrice
    {
        private string[,] Matrice;
        private int MAXTABa = 6000;
        private int MAXTABb = 60;
        public int errore;

        public BMatrice()
        {
            // Default size is 6000 rows by 60 columns.
            Matrice = new string[MAXTABa,MAXTABb];
        }

        public BMatrice(int vert,int ori)
        {
            Matrice       = new string[vert,ori];
            MAXTABa = vert;
            MAXTABb = ori;
        }
        ~BMatrice()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An out-of-range index is caught and yields null, the same value as a cell that was never
        /// written.
        /// </summary>
        public string Read_V(int vert, int ori)
        {
            try{
                return(Matrice[vert,ori]);
            }
            catch
            {

            }
            return(null);
        }
        public int Write_M(int vert, int ori,string s)
        {
            // Null and empty values are stored as "E", so a written cell is never null or empty.
            if (s==null) s = "E";
            if (s=="") s = "E";
           Matrice[vert, ori] = s;
            return(0);
        }
        /// <summary>
        /// Scans every row of one column and returns the first row whose value equals s exactly, or
        /// -1. Searching for null finds the first unwritten cell.
        /// </summary>
        public int Find_M(int ColonnaCerca, string s)
        {
            int i = 0;
            while (i < MAXTABa)
            {
                if (Matrice[i, ColonnaCerca] == s)
                    return (i);
                i++;
            }
            return(-1);
        }
        public void ClearMatrice()
        {
            int i = 0;
            int j = 0;

            while (i < MAXTABa)
            {
                while (j < MAXTABb)
                {
                    Matrice[i, j] = null;
                    j++;
                }
                j = 0;
                i++;
            }
        }
        public string [,] RMatrice()
        {
            // Returns the live array, so edits through it change this grid.
            return (Matrice);
        }
        /// <summary>
        /// Copies cell by cell up to this grid's bounds. m must be at least that large in both
        /// dimensions, otherwise an IndexOutOfRangeException is thrown.
        /// </summary>
        public void WMatrice(string [,] m)
        {
            int i = 0;
            int j = 0;

            while (i <MAXTABa)
            {
                while (j < MAXTABb)
                {
                    Matrice[i, j] = m[i,j];
                    j++;
                }
                i++;
                j = 0;
            }
        }
        public int RitErrore()
        {
            return (errore);
        }
    }
}
