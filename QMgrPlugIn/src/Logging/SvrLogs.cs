/*
 * Defines log severity classes, whose values sit in the bits covered by Mask, and numeric log
 * levels.
 */
namespace Logging
{
    public enum SvrClass
    {
        Unk      =     0x00,
        Crit     =    0x100,
        Excp     =    0x200,
        Err      =    0x300,
        Inf      =    0x400,
        Trc      =    0x500,
        Dbg      =    0x600,
        Stat     =    0x700,
        Flow     =    0x700, //same as Stat
        Mask     =  0xFF00
    }

    public enum SvrLevel
    {
        /// <summary>
        /// Levels run inverted: the smaller the number, the higher the level, with Highest at 0.
        /// </summary>
        Lowest      =   99,
        Low         =   90,
        MidLow      =   75,
        Midlle      =   50,
        MidHi       =   30,
        High        =   10,
        Highest     =    0
    }
}
