using System;
using System.IO;

namespace VALVAZO.Tests
{
    /// <summary>
    /// A temporary folder of one test class, removed at the end of each test.
    /// </summary>
    public class CartellaProva : IDisposable
    {
        protected readonly string cartella = Path.Combine(Path.GetTempPath(), "valvazo_" + Guid.NewGuid().ToString("N"));

        public CartellaProva()
        {
            Directory.CreateDirectory(cartella);
        }

        protected string Percorso(string nome)
        {
            return Path.Combine(cartella, nome);
        }

        public void Dispose()
        {
            Directory.Delete(cartella, true);
        }
    }
}
