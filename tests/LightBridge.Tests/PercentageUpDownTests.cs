using System.Linq;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono is not safe to drive from two test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LightBridge.Tests
{
    public class PercentageUpDownTests
    {
        /// <summary>
        /// Enter an LED intensity: fine steps below 2, whole steps from 2 up
        /// </summary>
        [Fact]
        public void EntersAnLedIntensity()
        {
            using (Form form = new Form())
            {
                Button other = new Button();
                PercentageUpDown box = new PercentageUpDown { Minimum = 0, Maximum = 100 };
                form.Controls.Add(other);
                form.Controls.Add(box);
                form.Show();

                box.Value = 1.5M;
                box.UpButton();
                Assert.Equal(1.6M, box.Value);
                Assert.Equal("1.6", box.Text);

                box.Value = 50;
                box.UpButton();
                Assert.Equal(51M, box.Value);
                Assert.Equal("51", box.Text);

                // From 3 the first step down lands on a fine-step 2.0, and the next on 1.9.
                box.Value = 3;
                box.DownButton();
                Assert.Equal("2.0", box.Text);
                box.DownButton();
                Assert.Equal("1.9", box.Text);

                form.ActiveControl = other;
                form.ActiveControl = box;
                Assert.Equal(box.Text.Length, box.Controls.OfType<TextBox>().Single().SelectionLength);
            }
        }
    }
}
