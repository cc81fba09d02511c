namespace SelreZa.Properties
{
    /// <summary>
    /// The user settings of Settings.settings, with its defaults (written by hand: no generator runs
    /// here). Save() keeps the values for the next start.
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("1")]
        public int comboboxRpm
        {
            get { return (int)this["comboboxRpm"]; }
            set { this["comboboxRpm"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("1")]
        public double KoefRpm
        {
            get { return (double)this["KoefRpm"]; }
            set { this["KoefRpm"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("1")]
        public double ParameterRpm
        {
            get { return (double)this["ParameterRpm"]; }
            set { this["ParameterRpm"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("4")]
        public int EvPoleCount
        {
            get { return (int)this["EvPoleCount"]; }
            set { this["EvPoleCount"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("False")]
        public bool ActiveDrag
        {
            get { return (bool)this["ActiveDrag"]; }
            set { this["ActiveDrag"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0")]
        public int StatusDrag
        {
            get { return (int)this["StatusDrag"]; }
            set { this["StatusDrag"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0")]
        public int comboboxAfr1
        {
            get { return (int)this["comboboxAfr1"]; }
            set { this["comboboxAfr1"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0")]
        public int comboboxAfr2
        {
            get { return (int)this["comboboxAfr2"]; }
            set { this["comboboxAfr2"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("False")]
        public bool isAutoRecord
        {
            get { return (bool)this["isAutoRecord"]; }
            set { this["isAutoRecord"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("True")]
        public bool Status_SpeedorRpm
        {
            get { return (bool)this["Status_SpeedorRpm"]; }
            set { this["Status_SpeedorRpm"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("2000")]
        public string DashboardLowerLimit
        {
            get { return (string)this["DashboardLowerLimit"]; }
            set { this["DashboardLowerLimit"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("9000")]
        public string DashBoardUpperLimit
        {
            get { return (string)this["DashBoardUpperLimit"]; }
            set { this["DashBoardUpperLimit"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("False")]
        public bool Auto_Conn_Check
        {
            get { return (bool)this["Auto_Conn_Check"]; }
            set { this["Auto_Conn_Check"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("90")]
        public string SizeBan1
        {
            get { return (string)this["SizeBan1"]; }
            set { this["SizeBan1"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("80")]
        public string SizeBan2
        {
            get { return (string)this["SizeBan2"]; }
            set { this["SizeBan2"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("17")]
        public string Diametervelg
        {
            get { return (string)this["Diametervelg"]; }
            set { this["Diametervelg"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("402")]
        public string Length_Target
        {
            get { return (string)this["Length_Target"]; }
            set { this["Length_Target"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("70")]
        public string weightorang
        {
            get { return (string)this["weightorang"]; }
            set { this["weightorang"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("70")]
        public float weightreference
        {
            get { return (float)this["weightreference"]; }
            set { this["weightreference"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string TargetRpm
        {
            get { return (string)this["TargetRpm"]; }
            set { this["TargetRpm"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0")]
        public string RpmMin
        {
            get { return (string)this["RpmMin"]; }
            set { this["RpmMin"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("16")]
        public string RpmMax
        {
            get { return (string)this["RpmMax"]; }
            set { this["RpmMax"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0")]
        public string SpeedMin
        {
            get { return (string)this["SpeedMin"]; }
            set { this["SpeedMin"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("180")]
        public string SpeedMax
        {
            get { return (string)this["SpeedMax"]; }
            set { this["SpeedMax"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("10")]
        public string Afr1Min
        {
            get { return (string)this["Afr1Min"]; }
            set { this["Afr1Min"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("18")]
        public string Afr1Max
        {
            get { return (string)this["Afr1Max"]; }
            set { this["Afr1Max"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("10")]
        public string Afr2Min
        {
            get { return (string)this["Afr2Min"]; }
            set { this["Afr2Min"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("18")]
        public string Afr2Max
        {
            get { return (string)this["Afr2Max"]; }
            set { this["Afr2Max"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string Directory
        {
            get { return (string)this["Directory"]; }
            set { this["Directory"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string Title
        {
            get { return (string)this["Title"]; }
            set { this["Title"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string Logo_location
        {
            get { return (string)this["Logo_location"]; }
            set { this["Logo_location"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string Header_1
        {
            get { return (string)this["Header_1"]; }
            set { this["Header_1"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string Header_2
        {
            get { return (string)this["Header_2"]; }
            set { this["Header_2"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string Header_3
        {
            get { return (string)this["Header_3"]; }
            set { this["Header_3"] = value; }
        }
    }
}
