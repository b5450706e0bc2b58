using System;
using VALVAZO;

namespace Esempio
{
    /// <summary>
    /// Prints the text of one element of a settings file and the week number of today.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            ConfigXml config = new ConfigXml();
            MyUtiliy utility = new MyUtiliy();

            Console.WriteLine(args[1] + ": " + config.LeggiXML(args[0], args[1]));
            Console.WriteLine("settimana: " + utility.wkofYear(DateTime.Now));
        }
    }
}
