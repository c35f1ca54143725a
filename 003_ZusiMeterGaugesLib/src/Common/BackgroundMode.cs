/*
 * What fills a background: the burlwood default, a user image, a plain colour or the text
 * default. Names are saved in settings and layouts.
 */
namespace ZusiMeterGaugesLib.Common
{
    public enum BackgroundMode
    {
        Burlwood,
        UserImage,
        Color,
        Text
    }
}
