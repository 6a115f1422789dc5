/*
 * Extension helpers that convert between DateTimeOffset and DateTime, turn nullable and object
 * values into strings and numbers with fallbacks, and clean or reshape text. Each one is a
 * stateless expression or short loop, so any of them can be called alone and in any order. Only
 * ToUpperOrOriginal reads shared state: the session held by Global.Default. The nullable overloads
 * differ in how they treat null: some pass it through and others swap in a default, so check the
 * overload before relying on null surviving.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DrameVik
{
    /// <summary>
    /// Conversions the app uses everywhere, called as extensions or as Extend.X(value). Realm keeps
    /// dates as DateTimeOffset; the app shows them as device-local DateTime. The Utc* fields hold
    /// UTC and are shown either in the device zone (FromUtc) or in the zone they were recorded in
    /// (CalculatingByOffset with that zone's hour).
    /// </summary>
    public static class Extend
    {
        /// <summary>
        /// new DateTimeOffset(DateTime) takes its offset from the value's Kind: a Utc value gets
        /// offset zero, while a Local or Unspecified value gets the device zone's offset at that
        /// moment.
        /// </summary>
        public static DateTimeOffset ToTimeOffset(this DateTime value) => new DateTimeOffset(value);
        public static DateTimeOffset? ToTimeOffset(this DateTime? value) => value.HasValue ? new DateTimeOffset(value.Value) : (DateTimeOffset?)null;
        public static DateTimeOffset ToTimeOffset(this DateTimeOffset value) => value;
        public static DateTimeOffset? ToTimeOffset(this DateTimeOffset? value) => value;

        public static DateTime ToSafeDateTime(this DateTimeOffset value) => value.LocalDateTime;
        /// <summary>
        /// Null becomes default(DateTime), which is DateTime.MinValue, where ToSafeDateTime2 would
        /// keep it null.
        /// </summary>
        public static DateTime ToSafeDateTime(this DateTimeOffset? value) => value?.LocalDateTime ?? default(DateTime);

        public static DateTime ToSafeDateTime2(this DateTimeOffset value) => value.LocalDateTime;
        public static DateTime? ToSafeDateTime2(this DateTimeOffset? value) => value?.LocalDateTime;
        /// <summary>
        /// The DateTime overloads return the value unchanged, so the same call compiles whether a
        /// property is DateTime or DateTimeOffset.
        /// </summary>
        public static DateTime ToSafeDateTime2(this DateTime value) => value;
        public static DateTime? ToSafeDateTime2(this DateTime? value) => value;

        public static DateTime ToSafeDateTime3(this DateTimeOffset value) => value.LocalDateTime;
        public static DateTime? ToSafeDateTime3(this DateTimeOffset? value) => value?.LocalDateTime;
        public static DateTime ToSafeDateTime3(this DateTime value) => value;
        public static DateTime? ToSafeDateTime3(this DateTime? value) => value;

        public static DateTime ToSafeDateTime4(this DateTimeOffset value) => value.LocalDateTime;
        public static DateTime? ToSafeDateTime4(this DateTimeOffset? value) => value?.LocalDateTime;

        /// <summary>
        /// This is not an extension method. It keeps the same instant and only moves the offset to
        /// the device zone's offset.
        /// </summary>
        public static DateTimeOffset? ToSafeDateTime5(DateTimeOffset? value) => value?.ToLocalTime();

        /// <summary>The UTC value shown in the given zone (the device's when null).</summary>
        public static DateTime ToSafeDateTimeFromUtc(this DateTimeOffset value, TimeZoneInfo zone = null) => TimeZoneInfo.ConvertTimeFromUtc(value.UtcDateTime, zone ?? TimeZoneInfo.Local);
        public static DateTime? ToSafeDateTimeFromUtc(this DateTimeOffset? value, TimeZoneInfo zone = null) => value?.ToSafeDateTimeFromUtc(zone);
        /// <summary>
        /// SpecifyKind relabels the value as UTC without moving it, because ConvertTimeFromUtc
        /// throws ArgumentException for a Local-kind DateTime. For example, 15:00 in a zone at
        /// UTC-6 gives 09:00.
        /// </summary>
        public static DateTime ToSafeDateTimeFromUtc(this DateTime value, TimeZoneInfo zone = null) => TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(value, DateTimeKind.Utc), zone ?? TimeZoneInfo.Local);
        public static DateTime? ToSafeDateTimeFromUtc(this DateTime? value, TimeZoneInfo zone = null) => value?.ToSafeDateTimeFromUtc(zone);

        /// <summary>The UTC value shown in the zone that is timeZoneHour hours from UTC.</summary>
        public static DateTime ToSafeDateTimeCalculatingByOffset(this DateTimeOffset value, int timeZoneHour) => value.UtcDateTime.AddHours(timeZoneHour);
        public static DateTime? ToSafeDateTimeCalculatingByOffset(this DateTimeOffset? value, int timeZoneHour) => value?.UtcDateTime.AddHours(timeZoneHour);
        /// <summary>
        /// The fixed hour shift ignores daylight saving. For example, 14:30 UTC with timeZoneHour
        /// -6 gives 08:30, and the Kind is dropped to Unspecified.
        /// </summary>
        public static DateTime ToSafeDateTimeCalculatingByOffset(this DateTime value, int timeZoneHour) => DateTime.SpecifyKind(value, DateTimeKind.Unspecified).AddHours(timeZoneHour);
        public static DateTime? ToSafeDateTimeCalculatingByOffset(this DateTime? value, int timeZoneHour) => value?.ToSafeDateTimeCalculatingByOffset(timeZoneHour);

        /// <summary>
        /// Rounds the time of day to the nearest whole hour, with half past rounding up. For
        /// example, 10:30 gives 11:00 and 10:29 gives 10:00. A time of 23:40 rounds to 24 hours,
        /// which carries the result to 00:00 of the next day.
        /// </summary>
        public static DateTime RoundToHours(DateTime value) => value.Date.AddHours(Math.Round(value.TimeOfDay.TotalHours, MidpointRounding.AwayFromZero));

        /// <summary>
        /// A null object gives "", and so does a ToString that returns null.
        /// </summary>
        public static string ToSafeString(this object value) => value?.ToString() ?? string.Empty;
        public static string ToSafeStringOrEmpty(this int? value) => value.HasValue ? value.Value.ToString() : string.Empty;

        /// <summary>Drops invisible control characters (line breaks stay); null becomes empty.</summary>
        public static string ToCleanString(this string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // Tab is a control character, so "a\tb" becomes "ab", while "\r\n" is kept.
            return new string(value.Where(c => !char.IsControl(c) || c == '\n' || c == '\r').ToArray());
        }

        /// <summary>Upper case when the session's upper-case rule is on.</summary>
        public static string ToUpperOrOriginal(this string value)
        {
            // Returns the value unchanged when it is null, when there is no session, or when the
            // rule is off. ToUpper uses the current culture.
            return value != null && Global.Default.Sesion != null && Global.Default.Sesion.TextInputUpperCaseRule ? value.ToUpper() : value;
        }

        public static string RemoveAccents(this string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var text = new StringBuilder();
            // FormD splits an accented letter into its base letter plus a combining mark. The
            // marks are dropped, so "é" becomes "e" and "ñ" becomes "n", and FormC then recombines
            // whatever is left.
            foreach (var c in value.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    text.Append(c);
                }
            }
            return text.ToString().Normalize(NormalizationForm.FormC);
        }

        public static string KpRemoveAccents(this string value) => value.RemoveAccents();

        /// <summary>
        /// Convert.ToInt32 returns 0 for null and throws on non-numeric text or out-of-range
        /// values. Doubles round half to even, so 2.5 gives 2.
        /// </summary>
        public static int ToInt(this object value) => Convert.ToInt32(value);
        /// <summary>
        /// Null, "abc" and values beyond the int range all give 0, while " 12 " parses to 12.
        /// </summary>
        public static int ToIntOrCero(this string value) => int.TryParse(value, out var number) ? number : 0;

        /// <summary>
        /// A null value gives 0m. Convert.ToDecimal throws OverflowException for NaN, infinity or a
        /// value outside decimal's range.
        /// </summary>
        public static decimal ToDecimalSafe(this double? value) => value.HasValue ? Convert.ToDecimal(value.Value) : 0m;
        public static double? ToDoubleSafe(decimal? value) => value.HasValue ? Convert.ToDouble(value.Value) : (double?)null;
        public static double? ToDoubleOrZero(decimal? value) => value.HasValue ? Convert.ToDouble(value.Value) : 0d;
    }
}
