/*
 * Lists the ways a gauge background can be filled: Burlwood, a user image, a plain color or text.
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
