namespace ChartDyno.Model
{
    /// <summary>
    /// Converts a value from the unit the analysis computes it in (s, rpm, hp, Nm, m, m/s, m/s²,
    /// rpm per m/s, V) to the engineering unit chosen in an EuList.
    /// </summary>
    public static class UnitConverter
    {
        /// <summary>
        /// The engineering unit chosen for each quantity.
        /// </summary>
        public class EuList
        {
            public Measurement.TimeEu TimeEu { get; set; }
            public Measurement.EngineSpeedEu EngineSpeedEu { get; set; }
            public Measurement.PowerEu PowerEu { get; set; }
            public Measurement.TorqueEu TorqueEu { get; set; }
            public Measurement.LengthEu LengthEu { get; set; }
            public Measurement.SpeedEu SpeedEu { get; set; }
            public Measurement.AccelerationEu AccelerationEu { get; set; }
            public Measurement.GearRatioEu GearRatioEu { get; set; }
            public Measurement.VoltageEu VoltageEu { get; set; }
            public Measurement.EvPowerEu EvPowerEu { get; set; }
            public Measurement.CurrentEu CurrentEu { get; set; }
        }

        private const float Gravity = 9.80665f;
        private const float MeterPerSecondToKph = 3.6f;
        private const float MeterPerSecondToMph = 2.2369363f;

        /// <summary>
        /// Without an EuList the value is returned as computed.
        /// </summary>
        public static float Converting(float value, Measurement.MeasurementUnit unit, EuList eu)
        {
            if (eu == null) return value;
            switch (unit)
            {
                case Measurement.MeasurementUnit.Time:
                    if (eu.TimeEu == Measurement.TimeEu.Millisecond) return value * 1000f;
                    if (eu.TimeEu == Measurement.TimeEu.Minute) return value / 60f;
                    return value;
                case Measurement.MeasurementUnit.EngineSpeed:
                    return eu.EngineSpeedEu == Measurement.EngineSpeedEu.Krpm ? value / 1000f : value;
                case Measurement.MeasurementUnit.Power:
                    if (eu.PowerEu == Measurement.PowerEu.PS) return value * 1.0138697f;
                    if (eu.PowerEu == Measurement.PowerEu.KW) return value * 0.7456999f;
                    return value;
                case Measurement.MeasurementUnit.Torque:
                    if (eu.TorqueEu == Measurement.TorqueEu.FtLb) return value * 0.7375621f;
                    if (eu.TorqueEu == Measurement.TorqueEu.KgfM) return value / Gravity;
                    return value;
                case Measurement.MeasurementUnit.Length:
                    if (eu.LengthEu == Measurement.LengthEu.Kilometer) return value / 1000f;
                    if (eu.LengthEu == Measurement.LengthEu.Feet) return value / 0.3048f;
                    if (eu.LengthEu == Measurement.LengthEu.Mile) return value / 1609.344f;
                    return value;
                case Measurement.MeasurementUnit.Speed:
                    if (eu.SpeedEu == Measurement.SpeedEu.Kph) return value * MeterPerSecondToKph;
                    if (eu.SpeedEu == Measurement.SpeedEu.Mph) return value * MeterPerSecondToMph;
                    return value;
                case Measurement.MeasurementUnit.Acceleration:
                    if (eu.AccelerationEu == Measurement.AccelerationEu.G) return value / Gravity;
                    if (eu.AccelerationEu == Measurement.AccelerationEu.KphPerSecond) return value * MeterPerSecondToKph;
                    return value;
                case Measurement.MeasurementUnit.GearRatio:
                    // rpm per m/s to rpm per km/h or per mph: the speed unit is in the denominator.
                    if (eu.GearRatioEu == Measurement.GearRatioEu.RpmPerKph) return value / MeterPerSecondToKph;
                    if (eu.GearRatioEu == Measurement.GearRatioEu.RpmPerMph) return value / MeterPerSecondToMph;
                    return value;
                case Measurement.MeasurementUnit.Voltage:
                    return eu.VoltageEu == Measurement.VoltageEu.Millivolt ? value * 1000f : value;
                default:
                    // Air-fuel ratio and pump pressure have no engineering unit to choose.
                    return value;
            }
        }
    }
}
