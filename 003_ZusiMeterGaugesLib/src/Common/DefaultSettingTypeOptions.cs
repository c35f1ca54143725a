/*
 * Bit flags that choose which default settings apply: Dial (1), Text (2), or both together as 3.
 */
using System;

namespace ZusiMeterGaugesLib.Common
{
    [Flags]
    public enum DefaultSettingTypeOptions
    {
        Dial = 1,
        Text = 2
    }
}
