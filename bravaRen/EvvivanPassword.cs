/*
 * Returns one fixed string for each of two versions, V1 and V2.
 */
namespace bravaRen
{
    public class EvvivanPassword
    {
        public static string GetZstdPasswordV1()
        {
            return "ZSTD_PASSWORD_V1_PLACEHOLDER";
        }

        public static string GetZstdPasswordV2()
        {
            return "ZSTD_PASSWORD_V2_PLACEHOLDER";
        }
    }
}
