/*
 * Extension helpers for DateTime: a fixed nine-hour shift between Japan time and UTC, packing a
 * year and month into an int such as 202403, getting the first day of a month, and copying by
 * ticks.
 */
using System;

namespace TorroRen
{
    public static class DateTime拡張
    {
        /// <summary>
        ///  日本標準時を協定世界時に変換する
        /// </summary>
        /// <param name="日時"></param>
        /// <returns></returns>
        public static DateTime 協定世界時に変換(this DateTime 日時)
        {
            // The input Kind is ignored, and only the clock is shifted and relabelled, for example
            // 10:00 becomes 01:00 Utc.
            return DateTime.SpecifyKind(日時.AddHours(-9), DateTimeKind.Utc);
        }


        public static DateTime 日本標準時に変換(this DateTime 日時)
        {
            return DateTime.SpecifyKind(日時.AddHours(9), DateTimeKind.Unspecified);
        }


        public static int To年月(this DateTime 日付)
        {
            // For example, 2024-03-15 gives 202403, and From年月 turns 202403 back into 2024-03-01.
            // A month part of 0 or above 12 throws.
            return ((日付.Year * 100) + 日付.Month);
        }


        public static DateTime From年月(this int 年月)
        {
            return new DateTime(年月 / 100, 年月 % 100, 1);
        }


        public static DateTime To月初日(this DateTime 日付)
        {
            return new DateTime(日付.Year,日付.Month,1);
        }


        /// <summary>
        ///  深コピー
        /// </summary>
        /// <param name="オリジナル"></param>
        /// <returns></returns>
        public static DateTime クローン生成(this DateTime オリジナル)
        {
            // Only Ticks is copied, so the result's Kind is always Unspecified.
            return new DateTime(オリジナル.Ticks);
        }
    }
}
