/*
 * Metric bolt sizes with a -1 null entry. Values follow declaration order, so M3_0_5 is 0 and also
 * the default, and M150_4 is 40; inserting an entry changes the number of every entry after it.
 */
namespace MiriVia.Model.Geometry
{
    public enum BltSizeISO
    {
        BltSizeISONULL = -1,
        M3_0_5,
        M4_0_7,
        M5_0_8,
        M6_1,
        M8_1_25,
        M10_1_5,
        M12_1_75,
        M14_2,
        M16_2,
        M18_2_5,
        M20_2_5,
        M22_2_5,
        M24_3,
        M27_3,
        M30_3,
        M33_3,
        M36_3,
        M39_3,
        M42_3,
        M45_4,
        M48_4,
        M52_4,
        M56_4,
        M60_4,
        M64_4,
        M68_4,
        M72_4,
        M76_4,
        M80_4,
        M85_4,
        M90_4,
        M95_4,
        M100_4,
        M105_4,
        M110_4,
        M115_4,
        M120_4,
        M125_4,
        M130_4,
        M140_4,
        M150_4,   
    }

}
