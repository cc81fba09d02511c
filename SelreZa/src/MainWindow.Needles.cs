using System.Windows;

namespace SelreZa
{
    public partial class MainWindow : Window
    {
        // Updates the air-fuel ratio bar set: every bar shows the value, and bars fill up to the band the value falls in
        private void UpdateAfrBarIndicators(double value, dynamic biru, dynamic hijau, dynamic kuning, dynamic merah)
        {
            biru.Value = hijau.Value = kuning.Value = merah.Value = value;

            // Bands are half-open, so exactly one bar is picked here; NaN matches none and hides
            // all bars.
            biru.Visible = value < 12d;
            hijau.Visible = value >= 12d && value < 13d;
            kuning.Visible = value >= 13d && value < 14d;
            merah.Visible = value >= 14d;

            // Lower bars stay lit when a higher band is active
            if (hijau.Visible || kuning.Visible || merah.Visible)
            {
                // Example: 13.5 picks kuning, then hijau and biru light too while merah stays off.
                biru.Visible = true;
            }
            if (kuning.Visible || merah.Visible)
            {
                hijau.Visible = true;
            }
            if (merah.Visible)
            {
                kuning.Visible = true;
            }
        }

        // Updates the gauge needles and digital readouts from the latest readings
        private void UpdateNeedlesAndDigits(int rpmSetting)
        {
            NeedleRpm.Value = rpm / 1000d;
            NeedleSpeed.Value = timerspeed;
            AngkaDigitalSpeed.Value = timerspeed / 100d;
            AngkaDigitalRpm.Value = rpm / 100d;

            // EV readouts refresh only when rpmSetting is 0, otherwise keeping their last values.
            if (rpmSetting == 0)
            {
                AngkaDigitalArusAC_.Value = EVaccurrent / 10d;
                AngkaDigitalArusDC_.Value = EVdccurrent / 10d;
                // Power uses DC current: 250 and 40000 give 25 × 400 = 10000.
                AngkaDigitalDaya_.Value = EVdccurrent / 10d * (EVvoltage / 100d);
                AngkaDigitalTegangan_.Value = EVvoltage / 100d;
            }
        }
    }
}
