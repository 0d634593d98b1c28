/*
 * Drives the main window against a serial endpoint that a script provides, whose port name and log
 * path arrive as environment variables. The test picks the port, clicks Connect, changes channels
 * A and B, then reads the log for the lines the form wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LightBridge.Tests
{
    /// <summary>
    /// Runs under stubs/light-source.sh, which names its port and log in the environment
    /// </summary>
    public class FormMainTests
    {
        [Fact]
        public void SendsChannelStatesToTheLightSource()
        {
            string port = Environment.GetEnvironmentVariable("LIGHT_SOURCE_PORT");
            string log = Environment.GetEnvironmentVariable("LIGHT_SOURCE_LOG");
            Assert.True(port != null && log != null, "run the tests under stubs/light-source.sh");

            using (FormMain form = new FormMain())
            {
                form.Show();
                form.Controls.OfType<ComboBox>().Single().Text = port;
                form.Controls.OfType<Button>().Single().PerformClick();

                PercentageUpDown[] intensities = form.Controls.OfType<PercentageUpDown>().ToArray();
                intensities[0].Value = 50;
                // Setting 50 first, while A is still off, sends "AF50"; checking A afterwards
                // sends "AN50".
                form.Controls.OfType<CheckBox>().First().Checked = true;
                // B stays unchecked, so this sends "BF1.5".
                intensities[1].Value = 1.5M;
            }

            // The stand-in writes what it receives a moment later.
            for (int i = 0; i < 50 && !File.ReadAllText(log).Contains("BF1.5"); i++)
                Thread.Sleep(100);
            string[] lines = File.ReadAllLines(log);
            Assert.Contains("AN50", lines);
            Assert.Contains("BF1.5", lines);
        }
    }
}
