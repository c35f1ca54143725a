namespace ZusiMeterGaugesLib.Enumerations
{
    public enum MeasuringUnit
    {
        None,
        Beschleunigung,
        Drehbeschleunigung,
        Current,
        Currentx1000,
        Kraft,
        Kraftx100,
        Kraftx1000,
        Drehzahl,
        Drehzahlx100,
        Voltage,
        Voltagex1000
    }

    /// <summary>
    /// The indicator switch steps and positions by the number, so Off must stay 0 and the
    /// switchable values must follow it in order.
    /// </summary>
    public enum IndicatorType
    {
        Off,
        TrackMaxSpeed,
        AFBTargetSpeed,
        OrigIndikator
    }

    public enum NeedleFaceType
    {
        Simple,
        VDO
    }

    public enum LabelPosition
    {
        Outside,
        Inside
    }

    public enum LabelPlacement
    {
        Top,
        Bottom
    }

    /// <summary>
    /// Every member but Default needs a matching "{name}StyleKey" property in Common.Styles.
    /// </summary>
    public enum ExtraGaugeStyle
    {
        Default,
        DigitalTextGauge,
        ControlLampText
    }

    public enum DriveLeverState
    {
        Neutral,
        Brake,
        EmergencyBrake,
        Drive,
        SettingMaximum,
        SettingNeutral
    }

    /// <summary>
    /// The order matches the brush table of ControlLampColor2BrushConverter.
    /// </summary>
    public enum ControlLampColor
    {
        Red,
        Yellow,
        Green,
        Blue,
        White
    }

    /// <summary>
    /// Every member but None names a brush pair in Common.GaugeThemeColors.
    /// </summary>
    public enum GaugeTheme
    {
        None,
        WhiteOnBlack,
        BlackOnWhite,
        Digital,
        Steuerwagen,
        Tachometer,
        Manometer,
        Dynamometer,
        Amperemeter,
        Voltmeter,
        Gyrometer,
        Torquemeter,
        Accelerometer,
        Flowmeter
    }

    public enum WatchDisplayType
    {
        Date,
        Time
    }

    public enum TachometerExtraSource
    {
        None,
        KilometerCounter,
        TrackMaxSpeed,
        AFBTargetSpeed
    }

    public enum DigitalDisplayMode
    {
        CurrentSpeed,
        KilometreageCounter
    }
}
