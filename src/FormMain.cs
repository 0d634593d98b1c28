using System;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;

namespace LightBridge
{
    /// <summary>
    /// The main window: a row per light source channel, and the serial port that drives them
    /// </summary>
    public class FormMain : Form
    {
        Wave[] waves;
        CheckBox[] toggles;
        PercentageUpDown[] intensities;
        ComboBox portBox = new ComboBox();
        SerialPort port;

        public FormMain()
        {
            string[] labels = { "365", "435", "470", "500", "550", "580", "635", "740" };
            this.waves = new Wave[labels.Length];
            this.toggles = new CheckBox[labels.Length];
            this.intensities = new PercentageUpDown[labels.Length];

            this.Text = "LightBridge";
            this.ClientSize = new Size(200, 50 + 30 * labels.Length);

            this.portBox.Items.AddRange(SerialPort.GetPortNames());
            this.portBox.SetBounds(12, 12, 90, 24);
            Button connectButton = new Button();
            connectButton.Text = "Connect";
            connectButton.SetBounds(110, 11, 78, 26);
            connectButton.Click += this.Connect;
            this.Controls.Add(this.portBox);
            this.Controls.Add(connectButton);

            for (int i = 0; i < labels.Length; i++)
            {
                // The channels run A, B, C ... in the order of their wavelengths.
                this.waves[i] = new Wave { Label = labels[i], Channel = (char)('A' + i) };
                int index = i;

                CheckBox toggle = new CheckBox();
                toggle.Appearance = Appearance.Button;
                toggle.Text = labels[i];
                toggle.TextImageRelation = TextImageRelation.ImageBeforeText;
                toggle.SetBounds(12, 50 + 30 * i, 90, 26);
                toggle.CheckedChanged += (sender, e) => this.ShowAndSend(index);
                this.toggles[i] = toggle;

                PercentageUpDown intensity = new PercentageUpDown();
                intensity.Minimum = 0;
                intensity.Maximum = 100;
                intensity.SetBounds(110, 52 + 30 * i, 78, 24);
                intensity.ValueChanged += (sender, e) => this.Send(index);
                this.intensities[i] = intensity;

                this.Controls.Add(toggle);
                this.Controls.Add(intensity);
                this.ShowAndSend(i);
            }
        }

        /// <summary>
        /// Opens the port named in the port box, then sends every channel's state
        /// </summary>
        void Connect(object sender, EventArgs e)
        {
            if (this.port != null)
                this.port.Close();
            this.port = null;

            try
            {
                SerialPort opened = new SerialPort(this.portBox.Text);
                opened.Open();
                this.port = opened;
            }
            catch (Exception ex)
            {
                MessageBox.Show("The light source could not be connected on port \"" + this.portBox.Text + "\". The error message is as below:\n\n" + ex.Message, "Connect", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            for (int i = 0; i < this.waves.Length; i++)
                this.Send(i);
        }

        /// <summary>
        /// Shows a channel's toggle image for its state, then sends that state
        /// </summary>
        void ShowAndSend(int index)
        {
            string state = this.toggles[index].Checked ? "ON" : "OFF";
            this.toggles[index].Image = (Bitmap)Properties.Resources.ResourceManager.GetObject("W" + this.waves[index].Label + state + "32x16");
            this.Send(index);
        }

        /// <summary>
        /// Sends one channel's line: its Channel, N for on or F for off, then its intensity
        /// </summary>
        void Send(int index)
        {
            // Before Connect, changes only change the window.
            if (this.port == null)
                return;

            this.port.WriteLine(this.waves[index].Channel + (this.toggles[index].Checked ? "N" : "F") + this.intensities[index].Value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Closing the window closes the port
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (this.port != null)
                this.port.Close();
            base.OnFormClosed(e);
        }
    }
}
