/*
 * Holds one sample of every channel as plain floats: ten values set by the constructor and left
 * settable afterwards.
 */
namespace SelreZa
{
    /// <summary>
    /// One recorded sample as Stop_Sampling lists it before the run file is written.
    /// </summary>
    public class DynoList
    {
        public float Afr { get; set; }
        public float Rpm { get; set; }
        public float Power { get; set; }
        public float Torque { get; set; }
        public float Speed { get; set; }
        public float Fuel { get; set; }
        public float Voltage { get; set; }
        public float EVvoltage { get; set; }
        public float EVdccurrent { get; set; }
        public float EVaccurrent { get; set; }

        /// <summary>
        /// Arguments follow the property order from afr to evAcCurrent. Swapping two float
        /// arguments still compiles, so call sites must keep this order.
        /// </summary>
        public DynoList(float afr, float rpm, float power, float torque, float speed, float fuel, float voltage, float evVoltage, float evDcCurrent, float evAcCurrent)
        {
            Afr = afr;
            Rpm = rpm;
            Power = power;
            Torque = torque;
            Speed = speed;
            Fuel = fuel;
            Voltage = voltage;
            EVvoltage = evVoltage;
            EVdccurrent = evDcCurrent;
            EVaccurrent = evAcCurrent;
        }
    }
}
