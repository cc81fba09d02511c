/*
 * Names, as enums, the quantities a chart axis can show and the engineering units they are
 * displayed in; the Description attribute of each unit member holds the text shown after values.
 */
using System.ComponentModel;

namespace ChartDyno.Model
{
    /// <summary>
    /// The quantities a run gives (DisplayUnit), the physical kind each is converted as
    /// (MeasurementUnit), and the engineering units a quantity can be shown in (the *Eu enums,
    /// whose Description is the unit text).
    /// </summary>
    public static class Measurement
    {
        /// <summary>
        /// Values run from 0 in declaration order. The three aliases share values, so
        /// Enum.GetValues lists EngineSpeed, Power and Torque twice, and ToString on those values
        /// may return either name.
        /// </summary>
        public enum DisplayUnit
        {
            /// <summary>
            /// None marks an axis that shows nothing; the chart menu offers it only for Y axes.
            /// </summary>
            None,
            Time,
            EngineSpeed,
            Power,
            Torque,
            Distance,
            Speed,
            Acceleration,
            GearRatio,
            AirFuelRatio1,
            AirFuelRatio2,
            PumpPressure,
            BatteryVoltage,
            EngineSpeedRatio,
            // Names the live window uses for the same quantities.
            Rpm = EngineSpeed,
            PS = Power,
            Nm = Torque
        }

        public enum MeasurementUnit
        {
            Time,
            EngineSpeed,
            Power,
            Torque,
            Length,
            Speed,
            Acceleration,
            GearRatio,
            AirFuelRatio,
            Pressure,
            Voltage
        }

        public enum TimeEu
        {
            [Description("s")] Second,
            [Description("ms")] Millisecond,
            [Description("min")] Minute
        }

        public enum EngineSpeedEu
        {
            /// <summary>
            /// The Krpm text states that values are shown in thousands.
            /// </summary>
            [Description("rpm")] Rpm,
            [Description("x1000 rpm")] Krpm
        }

        public enum PowerEu
        {
            [Description("HP")] HP,
            [Description("PS")] PS,
            [Description("kW")] KW
        }

        public enum TorqueEu
        {
            [Description("Nm")] Nm,
            [Description("ft-lb")] FtLb,
            [Description("kgf.m")] KgfM
        }

        public enum LengthEu
        {
            [Description("m")] Meter,
            [Description("km")] Kilometer,
            [Description("ft")] Feet,
            [Description("mile")] Mile
        }

        public enum SpeedEu
        {
            [Description("km/h")] Kph,
            [Description("mph")] Mph,
            [Description("m/s")] MeterPerSecond
        }

        public enum AccelerationEu
        {
            [Description("m/s²")] MeterPerSecondSquared,
            [Description("g")] G,
            [Description("km/h/s")] KphPerSecond
        }

        public enum GearRatioEu
        {
            [Description("rpm/(km/h)")] RpmPerKph,
            [Description("rpm/mph")] RpmPerMph,
            [Description("rpm/(m/s)")] RpmPerMeterPerSecond
        }

        /// <summary>
        /// DynoChart's UnitText reads the descriptions of TimeEu through VoltageEu; EvPowerEu and
        /// CurrentEu are not read there.
        /// </summary>
        public enum VoltageEu
        {
            [Description("V")] Volt,
            [Description("mV")] Millivolt
        }

        public enum EvPowerEu
        {
            [Description("kW")] KW
        }

        public enum CurrentEu
        {
            [Description("A")] Ampere
        }
    }
}
