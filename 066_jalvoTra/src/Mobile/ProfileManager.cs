/*
 * Loads a company's open usage profiles, and validates and saves the profile periods of a mobile
 * number, which are held as DataTable rows. Validation turns the non-deleted rows into
 * MobileProfile objects. It then checks, in order, that each has a profile, that each has a start
 * date, that end dates are not before start dates, and that no two periods overlap. Saving shifts
 * the dates of every live row by three hours, changing the caller's table in place, and then
 * writes the table with MDIMain.SaveDataTable.
 */
using jalvoTra.Mobile.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

namespace jalvoTra.Mobile
{
    public class ProfileManager
    {
        /// <summary>
        /// Keyed by profile ID. The constructor replaces this initial empty dictionary.
        /// </summary>
        private Dictionary<int, UsageProfile> profiles = new Dictionary<int, UsageProfile>();

        /// <summary>
        /// Stands in for a missing end date in overlap checks, so an open-ended period runs until
        /// this far-future date.
        /// </summary>
        private DateTime undefinedDateTime = new DateTime(2100, 1, 1);

        public ProfileManager(int companyID)
        {
            // Only profiles that have no Closed value and belong to the given company are loaded.
            var profileTable = MDIMain.GetDataTable(
                @"SELECT ID
                       , ProfileTypeID
                       , Name
                    FROM Profiles (NOLOCK) 
                   WHERE Profiles.Closed IS NULL AND ID IN (
                        SELECT ID 
                          FROM Profiles WITH (NOLOCK) 
                         WHERE CompanyID = @companyID)",
                "@companyID", companyID);

            // ToDictionary throws ArgumentException if two rows share an ID.
            profiles = profileTable.AsEnumerable()
                .Select(x => new UsageProfile
                {
                    ID = x.Field<int>("ID"),
                    ProfileTypeID = x.Field<int>("ProfileTypeID"),
                    Name = x.Field<string>("Name"),
                }).ToDictionary(y => y.ID, u => u);
        }

        private void AdjustUTCTime(DataTable mobileProfiles)
        {
            foreach (DataRow row in mobileProfiles.Rows)
            {
                // Deleted rows are skipped because reading a field of a deleted DataRow throws.
                if (row.RowState == DataRowState.Deleted)
                    continue;

                // StartDate is read as a non-nullable DateTime, so a null start date throws here.
                // For example, a start of 10:00 becomes 13:00.
                var d = row.Field<DateTime>("StartDate") + TimeSpan.FromHours(3);
                row.SetField("StartDate", d);

                // EndDate is optional and is shifted only when it is present.
                if (!row.IsNull("EndDate"))
                {
                    var d2 = row.Field<DateTime>("EndDate") + TimeSpan.FromHours(3);
                    row.SetField("EndDate", d2);
                }
            }
        }

        public DataTable SaveProfileSetup(DataTable mobileProfiles)
        {
            if(mobileProfiles != null)
            {
                // The shift happens before anything else and changes the caller's table. Calling
                // this method twice on the same table moves the dates by six hours.
                AdjustUTCTime(mobileProfiles);

                var activeRows = mobileProfiles.AsEnumerable().Where(x => x.RowState != DataRowState.Deleted);

                if(activeRows.Count() > 0)
                {
                    // The MSISDN comes from the first live row, so all rows are expected to belong
                    // to one mobile number.
                    var msisdn = activeRows.First().Field<string>("MSISDN");

                    // Get other active profile period subscriptions for this mobile number
                    var dt = MDIMain.GetDataTable(
                        @"SELECT ID
                        FROM ProfileMobileNumbers (NOLOCK) 
                       WHERE MSISDN = @msisdn
                         AND (EndDate is NULL or EndDate >= GETDATE())
                         AND StartDate < GETDATE()", "@msisdn", msisdn);

                    // Existing period IDs for this number that have started and have not ended, in
                    // ascending order.
                    var subsToUpdate = dt.AsEnumerable().Select(row => row.Field<int>("ID")).OrderBy(y => y);

                    // Writes the table, including deletions, and returns the table that
                    // MDIMain.SaveDataTable gives back.
                    var resultDT = MDIMain.SaveDataTable(mobileProfiles);

                    // Saved periods active today: started on or before today, and either
                    // open-ended or ending today or later.
                    var newActiveProfilePeriods = from x in ConvertTableToMobileProfile(resultDT)
                                                  where x.StartDate.Value <= DateTime.Today 
                                                     && (!x.EndDate.HasValue || x.EndDate.Value >= DateTime.Today)
                                                  select x.ID;

                    var newActiveProfilePeriodsNew = newActiveProfilePeriods.OrderBy(y => y);

                    return resultDT;
                }
                else
                {
                    // Nothing to save - just commit the delete
                    // Assumed everything is deleted.
                    return MDIMain.SaveDataTable(mobileProfiles);
                }
            }
            // A null table is returned unchanged without touching the database.
            return mobileProfiles;
        }

        public bool ValidateProfileSetup(DataTable table, out string errorMessage)
        {
            // Deleted rows are left out of the conversion, and a null table becomes an empty list,
            // which validates as true.
            var mobileProfiles = ConvertTableToMobileProfile(table);

            return ValidateProfileSetup(mobileProfiles, out errorMessage);
        }

        public bool ValidateProfileSetup(IEnumerable<BusinessObjects.MobileProfile> profileList, out string errorMessage)
        {
            errorMessage = string.Empty;

            if (!profileList.Any())
            {
                return true;
            }

            // The rules run in order, and the first one that fails sets the message and stops
            // validation.
            if (profileList.Any(x => x.ProfileID == null))
            {
                errorMessage = "You must assign a profile to a profile period.";
                return false;
            }

            if (profileList.Any(x => x.StartDate == null))
            {
                errorMessage = "A profile must have a start date.";
                return false;
            }

            // A start date equal to the end date is allowed. Only a start date strictly after the
            // end date fails.
            if(profileList.Any(x=> x.EndDate != null && x.StartDate > x.EndDate))
            {
                errorMessage = "A profile must have an end date that is later then the start date.";
                return false;
            }

            // Each period is compared with every other period that has a different ID. Rows
            // sharing the same ID are never checked against each other.
            foreach (var profil in profileList)
            {
                var foundOverlappingPeriods = profileList.Any(p => p.ID != profil.ID && OverlappingTimePeriods(p, profil));

                if (foundOverlappingPeriods)
                {
                    errorMessage = "Only one profile may be active at a time.";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both ends are inclusive. A period running from day 1 to day 10 and one starting on day
        /// 10 overlap, because day 1 ≤ day 10 and day 10 ≥ day 10.
        /// </summary>
        private bool OverlappingTimePeriods(MobileProfile a, MobileProfile b)
        {
            return a.StartDate <= (b.EndDate ?? undefinedDateTime) &&
                   (a.EndDate ?? undefinedDateTime) >= b.StartDate;
        }

        private IEnumerable<MobileProfile> ConvertTableToMobileProfile(DataTable table)
        {
            // A null table gives an empty list, which callers treat as nothing to check.
            if (table == null)
                return new List<MobileProfile>();

            // Deferred: the rows are converted again on each enumeration. Field<int>("ID") throws
            // if an ID is null.
            return table.AsEnumerable()
                .Where(x => x.RowState != DataRowState.Deleted)
                .Select(y => new MobileProfile
                {
                    ID = y.Field<int>("ID"),
                    ProfileID = y.Field<int?>("ProfileID"),
                    MSISDN = y.Field<string>("MSISDN"),
                    StartDate = y.Field<DateTime?>("StartDate"),
                    EndDate = y.Field<DateTime?>("EndDate")
                });
        }
    }
}
