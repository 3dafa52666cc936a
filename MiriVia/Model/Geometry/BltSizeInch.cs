/*
 * Inch bolt sizes with a -1 null entry. Values follow declaration order: I1_8UNC is 0 and the
 * default, and I1_3_8_8UNC is 25; appending new entries keeps the existing numbers.
 */
namespace MiriVia.Model.Geometry
{
    public enum BltSizeInch
    {
        BltSizeInchNULL = -1,
        I1_8UNC,
        I1_1_2_8UNC,
        I1_1_4_8UNC,
        I1_1_8_8UNC,
        I1_3_4_8UNC,
        I1_5_8_8UNC,
        I1_7_8_8UNC,
        I1_2_13UNC,
        I1_4_20UNC,
        I2_8UNC,
        I2_1_2_8UNC,
        I2_1_4_8UNC,
        I2_3_4_8UNC,
        I3_8UNC,
        I3_1_2_8UNC,
        I3_1_4_8UNC,
        I3_3_4_8UNC,
        I3_4_10UNC,
        I3_8_16UNC,
        I4_8UNC,
        I5_8_11UNC,
        I5_16_18UNC,
        I7_8_9UNC,
        I7_16_14UNC,
        I9_16_12UNC,
        I1_3_8_8UNC,
    }

}
