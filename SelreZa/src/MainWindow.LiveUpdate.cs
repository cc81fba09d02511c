/*
 * Refreshes the live dyno display on each timer tick, but only after mode switching has finished
 * and data is arriving. While the stopwatch runs, it records a bounded maximum of the live torque
 * or power series. It then updates the drag-mode readouts, the needles and digits, and each AFR
 * channel in the style set in the settings. Last, it copies the live RPM, PS and Nm series into
 * the plot fields and rebuilds both chart lines. Any exception is swallowed, so a tick that fails
 * partway leaves the rest of the display as it was.
 */
using ApplicationUpdater;
using ChartDyno;
using ChartDyno.Model;
using Nevron.Chart;
using Nevron.Chart.Wpf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SelreZa
{
    public partial class MainWindow : Window
    {
        private void NOnTick2(object sender, EventArgs eventArgs)
        {
            // Nothing is updated until both flags are true, so the display keeps its old values.
            if (!switchmodecomplete || !DataMasuk) return;

            try
            {
                // GetDataLive
                int comboboxRpmdyno = Properties.Settings.Default.comboboxRpm;
                // The maximum is sampled only once timerspeed reaches 5 while the stopwatch is
                // running.
                if (this._timerStopwatch.IsRunning && timerspeed >= 5)
                {
                    // A comboboxRpm value of 0 picks torque (Nm); any other value picks power
                    // (PS).
                    Measurement.DisplayUnit unit1 = (comboboxRpmdyno == 0)
                        ? Measurement.DisplayUnit.Nm
                        : Measurement.DisplayUnit.PS;

                    var dataLive = dataAnalysis.GetDataLive(unit1);

                    if (dataLive.Count >= 2) // Minimal 2 data
                    {
                        // The maximum is taken over at least two points, and only values in (0,
                        // 100] are stored; a max of 120 or 0 leaves MaximumValueLive unchanged.
                        float maxValue = dataLive.Max();

                        // Pastikan nilai max dalam rentang yang masuk akal
                        if (maxValue > 0 && maxValue <= 100)
                        {
                            MaximumValueLive = maxValue;
                        }

                    }
                }
                if (dragmodestatus)
                {
                    AngkaDigitalAfr_.Value = afr;
                    AngkaDigitalAfr_2.Value = afr2;

                    AngkaDigitalFuel_.Value = FuelPump;
                    AngkaDigitalOil.Value = OilPump;
                    UpdateDragWindow();
                }

                // NEEDLE & DIGITAL NEEDLE AFR
                UpdateNeedlesAndDigits(comboboxRpmdyno);

                // A setting of 1 shows this AFR as coloured bars; any other value uses the needle
                // and digital readout.
                if (Properties.Settings.Default.comboboxAfr1 == 1)
                {
                    UpdateAfrBarIndicators(afr, m_Indicatorbiru1, m_Indicatorhijau1, m_Indicatorkuning1, m_Indicatormerah1);
                }
                else
                {
                    AngkaDigitalAfr.Value = afr;
                    NeedleAfr.Value = afr;
                }
                if (Properties.Settings.Default.comboboxAfr2 == 1)
                {
                    UpdateAfrBarIndicators(afr2, m_Indicatorbiru2, m_Indicatorhijau2, m_Indicatorkuning2, m_Indicatormerah2);
                }
                else
                {
                    NeedleAfr2.Value = afr2;
                    AngkaDigitalAfr2.Value = afr2;
                }




                // GetDataLive
                PowerPlot = dataAnalysis.GetDataLive(Measurement.DisplayUnit.PS);
                TorsiPlot = dataAnalysis.GetDataLive(Measurement.DisplayUnit.Nm);
                RpmPlot = dataAnalysis.GetDataLive(Measurement.DisplayUnit.Rpm);

                // Plot Live
                List<float> xdata = dataAnalysis.GetDataLive(Measurement.DisplayUnit.Rpm);
                List<float> p1data = dataAnalysis.GetDataLive(Measurement.DisplayUnit.PS);
                List<float> p2data = dataAnalysis.GetDataLive(Measurement.DisplayUnit.Nm);

                m_Line1.XValues.Clear();
                m_Line1.Values.Clear();
                m_Line1.XValues.AddRange(xdata);
                m_Line1.Values.AddRange(p1data);

                m_Line2.XValues.Clear();
                m_Line2.Values.Clear();
                m_Line2.XValues.AddRange(xdata);
                m_Line2.Values.AddRange(p2data);
            }
            catch (Exception)
            {
                // Ketika dyno belum dimulai tetapi secara default datanya ada 0 jadi belum ada error karena gaibisa 
            }

        }
    }
}
