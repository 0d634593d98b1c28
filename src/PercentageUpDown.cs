using System;
using System.Linq;
using System.Windows.Forms;

namespace LightBridge
{
    /// <summary>
    /// This UpDown control is used for setting LED intensities
    /// </summary>
    public class PercentageUpDown : NumericUpDown
    {
        /// <summary>
        /// We edit the display of the number in this method
        /// </summary>
        protected override void UpdateEditText()
        {
            // Setting DecimalPlaces or Increment below can call back into this method, and the
            // flag stops that re-entry.
            if (updating)
                return;

            updating = true;

            // Below 2 the value shows one decimal and steps by 0.1. Exactly 2 keeps that format
            // when the previous value was 3, so stepping down from 3 lands on a fine-step 2.0 and
            // the next down click gives 1.9.
            if (Value < 2 || (last == 3 && Value == 2))
            {
                this.Text = Value.ToString("0.0");
                this.DecimalPlaces = 1;
                this.Increment = 0.1M;
            }
            else
            {
                this.Text = Value.ToString("#0");
                this.DecimalPlaces = 0;
                this.Increment = 1;
            }
            // Remembers this value so the next call can tell which direction it came from.
            last = Value;

            updating = false;
        }

        bool updating = false;
        Decimal last = 0;

        /// <summary>
        /// When we get focus we want to select all the text
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // Selecting all the text lets typing replace the whole number.
            this.Select(0, this.Text.Length);
        }
    }
}
