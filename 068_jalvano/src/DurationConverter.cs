/*
 * Formats raw usage values for display according to their service type, using service codes read
 * from a database table when the object is built. The constructor fills a list of code-text and
 * type pairs. FindServiceCode and CheckServiceCode search that list without regard to letter case.
 * CheckServiceCode turns a code string into a Service value, and ConvertValue uses that value to
 * choose between a piece count, a byte size in decimal units, or an hours:minutes:seconds
 * duration. Service types that have no case in ConvertValue produce an empty string.
 */
#pragma warning disable 1591

namespace jalvano
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class DurationConverter
    {
        /// <summary>
        /// Reads every row of the service code table and casts each numeric ID to the Service enum,
        /// so the enum values must match the table IDs. An ID with no named member still casts and
        /// simply never matches a case in ConvertValue.
        /// </summary>
        public DurationConverter()
        {
            string sql = @"SELECT [ServiceCode], [ID] FROM [PBXCommon].[dbo].[ServiceCodes] with (nolock)";
            ServiceCodes = jalvoTra.MDIMain.GetDataTable(WebOrderModel.WCFServiceClasses.EnumSelectDB.Default, sql).AsEnumerable().Select(x => new ServiceCode
            {
                ServiceCodeValue = x["ServiceCode"].ToString(),
                ServiceType = (ServiceCode.Service)Convert.ToInt32(x["ID"]),
            }).ToList();
        }

        /// <summary>
        /// Filled once by the constructor and only read after that; both lookup methods scan it in
        /// order on every call.
        /// </summary>
        private List<ServiceCode> ServiceCodes { get; set; }

        /// <summary>
        /// Returns the display text for a raw value of the given service type, so the value's
        /// format depends on the branch: counts and durations read only the text before the first
        /// comma, while data sizes parse the whole string as a decimal.
        /// </summary>
        public string ConvertValue(string value, ServiceCode.Service ServiceType)
        {
            // Stays empty for Uknown and for any type not listed below, such as Tracker,
            // SleepingSubscription or the PhoneFixed group, because the switch has no default
            // branch.
            string retVal = "";
            switch (ServiceType)
            {
                case ServiceCode.Service.Uknown:
                    retVal = "";
                    break;
                case ServiceCode.Service.Subscription:
                case ServiceCode.Service.Hardware:
                case ServiceCode.Service.EmergencyCalls:
                case ServiceCode.Service.MMS:
                case ServiceCode.Service.Payment:
                case ServiceCode.Service.Sms:
                case ServiceCode.Service.SmsForeign:
                case ServiceCode.Service.PhoneAttemptedCalls:
                case ServiceCode.Service.PhoneForeignEUAttemptedCallsFixed:
                case ServiceCode.Service.PhoneForeignEUAttemptedCallsMobile:
                case ServiceCode.Service.PhoneForeignAttemptedCallsFixed:
                case ServiceCode.Service.PhoneForeignAttemptedCallsMobile:
                case ServiceCode.Service.SmsMms:
                case ServiceCode.Service.SMSRoaming:
                case ServiceCode.Service.SMSRoamingEU:
                case ServiceCode.Service.PhoneReceivedCallUnsuccessful:
                    // Only the part before the first comma counts, and "N0" adds the current
                    // culture's digit grouping; for example "1234,7" gives 1,234 Stk. in a culture
                    // that groups with commas.
                    retVal = $"{Convert.ToInt32(value.Split(',').FirstOrDefault()).ToString("N0")} Stk.";
                    break;
                case ServiceCode.Service.Data:
                case ServiceCode.Service.DataEURoaming:
                case ServiceCode.Service.DataRoaming:
                    // Uses decimal steps of 1000, not 1024. For example, 2,500,000,000 bytes fails
                    // the terabyte test, passes the gigabyte test and gives 2.50 Gb with two
                    // decimals.
                    decimal valueBytes = Convert.ToDecimal(value);
                    if (valueBytes >= 1000000000000M)
                    {
                        retVal = $"{(valueBytes / 1000000000000).ToString("N2")} Tb";
                        break;
                    }

                    // A value of exactly 1,000,000,000 does not pass this strict test and falls to
                    // the megabyte branch, where it shows as 1,000.00 Mb.
                    if (valueBytes > 1000000000)
                    {
                        retVal = $"{(valueBytes / 1000000000).ToString("N2")} Gb";
                        break;
                    }

                    if (valueBytes > 1000000)
                    {
                        retVal = $"{(valueBytes / 1000000).ToString("N2")} Mb";
                        break;
                    }

                    if (valueBytes > 1000)
                    {
                        retVal = $"{(valueBytes / 1000).ToString("N2")} kb";
                        break;
                    }

                    // Only values of 1000 or less reach this line, and they are shown as whole
                    // bytes without decimals.
                    retVal = $"{valueBytes.ToString("N0")} Bytes";
                    break;
                case ServiceCode.Service.Phone:
                case ServiceCode.Service.EUFreeSpeech:
                case ServiceCode.Service.PhoneEU:
                case ServiceCode.Service.PhoneReceivedCallSuccessful:
                case ServiceCode.Service.DuplexAsync:
                case ServiceCode.Service.PhoneFixed:
                case ServiceCode.Service.PhoneInternalFixed:
                case ServiceCode.Service.PhoneInternalMobile:
                case ServiceCode.Service.PhoneMobile:
                case ServiceCode.Service.PhoneAnsweringMachine:
                case ServiceCode.Service.PhoneSpecialServices:
                case ServiceCode.Service.PhoneRoaming:
                case ServiceCode.Service.PhoneRoamingEU:
                case ServiceCode.Service.PhoneRoamingEUReceived:
                case ServiceCode.Service.PhoneRoamingReceived:
                case ServiceCode.Service.PhoneSpecial:
                case ServiceCode.Service.PhoneForeignEUFixed:
                case ServiceCode.Service.PhoneForeignEUMobile:
                case ServiceCode.Service.PhoneForeignFixed:
                case ServiceCode.Service.PhoneForeignMobile:
                    // The value is a count of whole seconds; for example 3725 gives a TimeSpan of
                    // 1 hour, 2 minutes and 5 seconds, which shows as 01:02:05.
                    long seconds = Convert.ToInt64(value.Split(',').FirstOrDefault());
                    TimeSpan time = TimeSpan.FromSeconds(seconds);
                    // The "hh" format shows only the Hours component, which leaves out whole days,
                    // so 90000 seconds (25 hours) would show as 01. Long durations therefore build
                    // the hour part from TotalHours instead. For example, 50000 seconds has a
                    // TotalHours of about 13.89, which gives "13:53:20".
                    if (time.TotalHours > 12)
                    {
                        string hour = time.TotalHours >= 10 ? Math.Floor(time.TotalHours).ToString("N0") : $"0{time.TotalHours.ToString()}";
                        string min = time.Minutes >= 10 ? time.Minutes.ToString() : $"0{time.Minutes.ToString()}";
                        string sec = time.Seconds >= 10 ? time.Seconds.ToString() : $"0{time.Seconds.ToString()}";
                        retVal = $"{hour}:{min}:{sec}";
                    }
                    else
                        retVal = time.ToString(@"hh\:mm\:ss");

                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Checks each parameter against the loaded codes and returns the last one that matches,
        /// because a later match overwrites an earlier one. The match ignores case, but the
        /// parameter is returned with its own casing. The result is an empty string when nothing
        /// matches or when no parameters are given.
        /// </summary>
        public string FindServiceCode(params string[] parameters)
        {
            string retval = "";
            parameters.ToList().ForEach(value =>
            {
                if (ServiceCodes.Where(x => x.ServiceCodeValue.ToUpper() == value.ToUpper()).Any())
                    retval = value;
            });
            return retval;
        }

        /// <summary>
        /// Returns the type of the first code in load order that matches, ignoring case, or Uknown
        /// when none match; duplicate code texts in the table therefore resolve to the earliest
        /// row.
        /// </summary>
        public ServiceCode.Service CheckServiceCode(string CodeValue)
        {
            var retVal = ServiceCodes.Where(x => x.ServiceCodeValue.ToUpper() == CodeValue.ToUpper());
            return retVal.Any() ? retVal.FirstOrDefault().ServiceType : ServiceCode.Service.Uknown;
        }

        /// <summary>
        /// Pairs a code text from the database with the Service value cast from the same row's ID.
        /// </summary>
        public class ServiceCode
        {
            public string ServiceCodeValue { get; set; }

            public Service ServiceType { get; set; }

            /// <summary>
            /// The numeric values are the ID column of the service code table, so renumbering a
            /// member breaks the cast in the constructor.
            /// </summary>
            public enum Service
            {
                /// <summary>
                /// <para>Ingen fundet</para>
                /// </summary>
                Uknown = 0,
                /// <summary>
                /// <para>Abonnementer</para>
                /// </summary>
                Subscription = 4,
                /// <summary>
                /// <para>Hardware</para>
                /// </summary>
                Hardware = 7,
                /// <summary>
                /// <para>Data</para>
                /// </summary>
                Data = 30,
                /// <summary>
                /// <para>Dataforbrug i EU </para>
                /// </summary>
                DataEURoaming = 31,
                /// <summary>
                /// <para>Dataforbrug i Roaming</para>
                /// </summary>
                DataRoaming = 32,
                /// <summary>
                /// ConvertValue formats this type as a duration.
                /// </summary>
                DuplexAsync = 33,
                /// <summary>
                /// <para>Nød- og kundeservicenumre</para>
                /// </summary>
                EmergencyCalls = 34,
                /// <summary>
                /// <para>MMS</para>
                /// </summary>
                MMS = 35,
                /// <summary>
                /// <para>Saldotransaktioner</para>
                /// </summary>
                Payment = 36,
                /// <summary>
                /// <para>SMS/MMS i DK</para>
                /// </summary>
                Sms = 37,
                /// <summary>
                /// <para>SMS til udlandet</para>
                /// </summary>
                SmsForeign = 38,
                /// <summary>
                /// <para>Samtaler § 1-tjenesten i DK</para>
                /// </summary>
                PhoneFixed = 39,
                /// <summary>
                /// <para>Internt fastnet</para>
                /// </summary>
                PhoneInternalFixed = 40,
                /// <summary>
                /// <para>Internt mobil</para>
                /// </summary>
                PhoneInternalMobile = 41,
                /// <summary>
                /// <para>Samtaler til mobiltelefoni i DK</para>
                /// </summary>
                PhoneMobile = 42,
                /// <summary>
                /// <para>Taletelefon tjenesten i DK</para>
                /// </summary>
                PhoneAnsweringMachine = 43,
                /// <summary>
                /// <para>Teletjenester</para>
                /// </summary>
                PhoneSpecialServices = 44,
                /// <summary>
                /// <para>Forgæves samtaleforsøg i DK</para>
                /// </summary>
                PhoneAttemptedCalls = 45,
                /// <summary>
                /// <para>Samtaler i udlandet(ikke EU)</para>
                /// </summary>
                PhoneRoaming = 46,
                /// <summary>
                /// ConvertValue formats this type as a duration, the same as the other roaming call
                /// types.
                /// </summary>
                PhoneRoamingEU = 47,
                /// <summary>
                /// <para>Modtagne samtaler i udlandet(EU)</para>
                /// </summary>
                PhoneRoamingEUReceived = 48,
                /// <summary>
                /// <para>Modtagne samtaler i udlandet(ikke in EU)</para>
                /// </summary>
                PhoneRoamingReceived = 49,
                /// <summary>
                /// <para>Særnumre i DK</para>
                /// </summary>
                PhoneSpecial = 50,
                /// <summary>
                /// <para>Fastnet EU</para>
                /// </summary>
                PhoneForeignEUFixed = 51,
                /// <summary>
                /// <para>Mobil EU</para>
                /// </summary>
                PhoneForeignEUMobile = 52,
                /// <summary>
                /// <para>Forgæves fastnet EU</para>
                /// </summary>
                PhoneForeignEUAttemptedCallsFixed = 53,
                /// <summary>
                /// <para>Forgæves mobil EU</para>
                /// </summary>
                PhoneForeignEUAttemptedCallsMobile = 54,
                /// <summary>
                /// <para>Fastnet udenfor EU</para>
                /// </summary>
                PhoneForeignFixed = 55,
                /// <summary>
                /// <para>Mobil udenfor EU</para>
                /// </summary>
                PhoneForeignMobile = 56,
                /// <summary>
                /// <para>Forgæves fastnet udenfor EU</para>
                /// </summary>
                PhoneForeignAttemptedCallsFixed = 57,
                /// <summary>
                /// <para>Forgæves mobil udenfor EU</para>
                /// </summary>
                PhoneForeignAttemptedCallsMobile = 58,
                /// <summary>
                /// This group of fixed-line types, from PhoneFixedFixed to PhoneFixedForeignMobile,
                /// has no case in ConvertValue, so their values format as an empty string.
                /// </summary>
                PhoneFixedFixed = 69,
                PhoneFixedFree = 70,
                PhoneFixedMobile = 71,
                PhoneFixedMobileInternal = 72,
                PhoneFixedAnsweringMachine = 73,
                PhoneFixedMeetingPhone = 74,
                PhoneFixedSpecial = 75,
                PhoneFixedForeignFixed = 76,
                PhoneFixedForeignMobile = 77,
                /// <summary>
                /// <para>Samtaler i DK</para>
                /// </summary>
                Phone = 78,
                /// <summary>
                /// <para>Fri tale i EU</para>
                /// </summary>
                EUFreeSpeech = 81,
                /// <summary>
                /// <para>SMS/MMS i DK</para>
                /// </summary>
                SmsMms = 82,
                /// <summary>
                /// <para>GPS</para>
                /// </summary>
                Tracker = 83,
                /// <summary>
                /// <para>Samtaler i EU</para>
                /// </summary>
                PhoneEU = 84,
                /// <summary>
                /// Has no case in ConvertValue and formats as an empty string.
                /// </summary>
                SleepingSubscription = 85,
                /// <summary>
                /// ConvertValue formats this type as a piece count.
                /// </summary>
                SMSRoaming = 86,
                /// <summary>
                /// <para>SMS og SMS og MMS i EU</para>
                /// </summary>
                SMSRoamingEU = 87,
                /// <summary>
                /// Formatted as a duration, while the unsuccessful type below is formatted as a
                /// piece count.
                /// </summary>
                PhoneReceivedCallSuccessful = 88,
                PhoneReceivedCallUnsuccessful = 89
            }
        }
    }
}
