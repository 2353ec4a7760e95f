/*
 * Keeps shared static storage: profile byte buffers, six two-element string arrays for profile
 * links, and sixty macro-in-use flags; all are mutable fields that any caller may replace or
 * write.
 */
using System.Windows;
using System.Windows.Controls;

namespace EEPROM
{
    internal static class EEPROMAddress
    {
        // ■プロファイルデータ格納用配列
        internal static byte[] ProfileData = new byte[0];

        // ■プロファイルデータ格納用テンポラリ配列
        internal static byte[] ProfileDataTemp = new byte[0];

        // ■プロファイルリンク情報格納用配列定義

        internal static string[] Profile1Link = new string[2];
        internal static string[] Profile2Link = new string[2];
        internal static string[] Profile3Link = new string[2];
        internal static string[] Profile4Link = new string[2];
        internal static string[] Profile5Link = new string[2];
        internal static string[] Profile6Link = new string[2];

        // ■マクロ情報使用状況

        internal static bool[] MacroInUse = new bool[60];  // マクロ６０個
    }
}
