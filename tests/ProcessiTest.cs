/*
 * Starts real processes through the process wrapper. start waits for touch to finish and create
 * its file, startNonExit returns while a long sleep runs, and chiudiProcessoAttivo ends that
 * process by its name.
 */
using System;
using System.IO;
using Xunit;

namespace VALVAZO.Tests
{
    public class ProcessiTest : CartellaProva
    {
        [Fact]
        public void Avvia_aspetta_e_chiude_per_nome()
        {
            string creato = Percorso("creato.txt");
            var touch = new Processi("touch", creato);
            touch.start();
            Assert.True(touch.HasExited);
            Assert.True(File.Exists(creato));

            // The test expects HasExited to be true right after construction, with no start call.
            var vero = new Processi("true");
            Assert.True(vero.HasExited);

            // A copy of sleep under a name of its own, so only this test's process is ended.
            string nome = "vzs" + new Random().Next(100000, 999999);
            string dormi = Percorso(nome);
            File.Copy("/bin/sleep", dormi);
            var lungo = new Processi();
            lungo.Programma(dormi, "60");
            lungo.startNonExit();
            Assert.False(lungo.HasExited);
            new Processi().chiudiProcessoAttivo(nome);
            Assert.True(lungo.WaitForExit(10000));
        }
    }
}
