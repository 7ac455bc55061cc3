/*
 * Turns lists of NumberDTO into TranslatableRange rows for the numbers overview, each row holding
 * a NumberRangeDTO and a translated status. MapToRanges makes one single-number range per entry.
 * GetSequences walks the list once and merges runs of adjacent entries whose MSISDNs rise by one
 * and whose company, network operator, WL user, type, reserved release date and ExportedCPS all
 * match. Both methods look up the status text by passing the NumberStatus enum name to
 * Translations.Translation.GetTranslation. Neither method sorts its input, so the merging done by
 * GetSequences depends on the order the caller gives.
 */
using NumberCentral.ViewModels;
using System;
using System.Linq;
using System.Collections.Generic;
using NumberCentral.Contracts.DTO;
using Caliburn.Micro;
using NumberCentral.ViewModels.Dialogs;
using Microsoft.Win32;
using CompanyService.Contracts.DTOs;
using NumberCentral.Contracts.Enums;

namespace NumberCentral.HelperMethods
{
    /// <summary>
    /// Converter for numbers to ranges.
    /// </summary>
    public static class RangesConverter
    {
        /// <summary>
        /// Mapping numberDTO to number ranges
        /// </summary>
        /// <param name="numbers">list of numberDTO</param>
        /// <returns>List of NumbersOverviewViewModel.TranslatableRange</returns>
        public static List<NumbersOverviewViewModel.TranslatableRange> MapToRanges(List<NumberDTO> numbers)
        {
            // Nothing is merged here: each number becomes its own range with RangeFrom and RangeTo
            // both set to its MSISDN, so [100,101] gives two rows, and an empty list gives an
            // empty result.
            List<NumbersOverviewViewModel.TranslatableRange> numberRanges = new List<NumbersOverviewViewModel.TranslatableRange>();
            foreach (NumberDTO number in numbers)
            {
                // TransStatus uses the enum name of NumberStatus as the translation key, the same
                // key GetSequences uses.
                numberRanges.Add(new NumbersOverviewViewModel.TranslatableRange()
                {
                    Range = new NumberRangeDTO()
                    {
                        NumberStatus = number.NumberStatus,
                        RangeFrom = number.MSISDN,
                        RangeTo = number.MSISDN,
                        WLUser = number.WLUser,
                        WLOwner = number.WLOwner,
                        Company = number.Company,
                        NetworkOperator = number.NetworkOperator,
                        Price = number.Price,
                        Type = number.Type,
                        ReservedReleaseDate = number.ReservedReleaseDate,
                        ExportedCPS = number.ExportedCPS,
                        LastStatusUpdate = number.LastStatusUpdate,
                        Lastedit = number.Lastedit,
                        LasteditUser = number.LasteditUser,
                        Created = number.Created,
                        CreatedUser = number.CreatedUser,
                    },
                    TransStatus = Translations.Translation.GetTranslation(number.NumberStatus.ToString()),
                });
            }

            return numberRanges;
        }
        
        /// <summary>
        /// Get number ranges from numbers on page 
        /// </summary>
        /// <param name="Numbers">List of NumberDTO</param>
        /// <returns>List of NumberRange</returns>
        public static List<NumbersOverviewViewModel.TranslatableRange> GetSequences(List<NumberDTO> Numbers)
        {
            // An empty list returns early, before FirstOrDefault is read below; a null list makes
            // Any throw ArgumentNullException.
            if (!Numbers.Any())
                return new List<NumbersOverviewViewModel.TranslatableRange>();
            List<NumbersOverviewViewModel.TranslatableRange> ranges = new List<NumbersOverviewViewModel.TranslatableRange>();
            // n1 is a working copy of the previous number in the current run, starting as the
            // first entry with ID 0; later steps replace it with fresh copies. Ranges closed from
            // n1 take NumberStatus, WLOwner, Price and the audit fields from the run's last
            // number, and none of those fields are compared when merging.
            NumberDTO n1 = new NumberDTO()
            {
                ID = 0,
                NumberStatus = Numbers.FirstOrDefault().NumberStatus,
                MSISDN = Numbers.FirstOrDefault().MSISDN,
                WLUser = Numbers.FirstOrDefault().WLUser,
                WLOwner = Numbers.FirstOrDefault().WLOwner,
                Company = Numbers.FirstOrDefault().Company,
                CompanyID = Numbers.FirstOrDefault().CompanyID,
                NetworkOperator = Numbers.FirstOrDefault().NetworkOperator,
                Price = Numbers.FirstOrDefault().Price,
                Type = Numbers.FirstOrDefault().Type,
                ReservedReleaseDate = Numbers.FirstOrDefault().ReservedReleaseDate,
                ExportedCPS = Numbers.FirstOrDefault().ExportedCPS,
                LastStatusUpdate = Numbers.FirstOrDefault().LastStatusUpdate,
                Lastedit = Numbers.FirstOrDefault().Lastedit,
                LasteditUser = Numbers.FirstOrDefault().LasteditUser,
                Created = Numbers.FirstOrDefault().Created,
                CreatedUser = Numbers.FirstOrDefault().CreatedUser,
            };
            // start holds the first MSISDN of the run being built and moves only when a run
            // breaks.
            long start = Numbers.FirstOrDefault().MSISDN;
            
            // Trace with matching attributes: for [100,101,102,200], index 0 is skipped, 101 and
            // 102 extend the run, 200 breaks it and writes 100–102, and because 200 is last,
            // 200–200 is written too.
            for (int i = 0; i < Numbers.Count(); i++)
            {
                // A one-element list is written here as a single range; the check below then skips
                // that element, so nothing else is added.
                if (Numbers.Count == 1)
                    ranges.Add(new NumbersOverviewViewModel.TranslatableRange()
                    {
                        Range = new NumberRangeDTO()
                        {
                            NumberStatus = Numbers[i].NumberStatus,
                            RangeFrom = Numbers[i].MSISDN,
                            RangeTo = Numbers[i].MSISDN,
                            WLUser = Numbers[i].WLUser,
                            WLOwner = Numbers[i].WLOwner,
                            Company = Numbers[i].Company,
                            NetworkOperator = Numbers[i].NetworkOperator,
                            Price = Numbers[i].Price,
                            Type = Numbers[i].Type,
                            ReservedReleaseDate = Numbers[i].ReservedReleaseDate,
                            ExportedCPS = Numbers[i].ExportedCPS,
                            LastStatusUpdate = Numbers[i].LastStatusUpdate,
                            Lastedit = Numbers[i].Lastedit,
                            LasteditUser = Numbers[i].LasteditUser,
                            Created = Numbers[i].Created,
                            CreatedUser = Numbers[i].CreatedUser,
                        },
                        TransStatus = Translations.Translation.GetTranslation(Numbers[i].NumberStatus.ToString()),
                    });

                // Skips index 0, already held in n1 and start, and also any later entry whose
                // MSISDN equals the first one; such an entry is neither merged nor written by the
                // loop.
                if (Numbers[i].MSISDN == Numbers.FirstOrDefault().MSISDN)
                    continue;
                // An entry joins the run only if its MSISDN is exactly one above the previous
                // entry's and the listed attributes match. Company is compared through ?. so two
                // null companies match, but WLUser is dereferenced directly and throws if either
                // is null. Each entry is compared only with its predecessor, so unsorted input
                // splits into more, shorter ranges.
                if (Numbers[i].MSISDN == n1.MSISDN + 1 && Numbers[i].Company?.ID == n1.Company?.ID && 
                    Numbers[i].NetworkOperator == n1.NetworkOperator && Numbers[i].WLUser.ID == n1.WLUser.ID &&
                    Numbers[i].Type == n1.Type && Numbers[i].ReservedReleaseDate == n1.ReservedReleaseDate &&
                    Numbers[i].ExportedCPS == n1.ExportedCPS)
                {
                    // A run that reaches the end of the list has no later break to close it, so it
                    // is written here; [100,101] gives 100–101 from this branch.
                    if (i == Numbers.Count() - 1)
                    {
                        ranges.Add(new NumbersOverviewViewModel.TranslatableRange()
                        {
                            Range = new NumberRangeDTO()
                            {
                                NumberStatus = Numbers[i].NumberStatus,
                                RangeFrom = start,
                                RangeTo = Numbers[i].MSISDN,
                                WLUser = Numbers[i].WLUser,
                                WLOwner = Numbers[i].WLOwner,
                                Company = Numbers[i].Company,
                                NetworkOperator = Numbers[i].NetworkOperator,
                                Price = Numbers[i].Price,
                                Type = Numbers[i].Type,
                                ReservedReleaseDate = Numbers[i].ReservedReleaseDate,
                                ExportedCPS = Numbers[i].ExportedCPS,
                                LastStatusUpdate = Numbers[i].LastStatusUpdate,
                                Lastedit = Numbers[i].Lastedit,
                                LasteditUser = Numbers[i].LasteditUser,
                                Created = Numbers[i].Created,
                                CreatedUser = Numbers[i].CreatedUser,
                            },
                            TransStatus = Translations.Translation.GetTranslation(Numbers[i].NumberStatus.ToString()),
                        });
                    }
                    // Moves the previous-number copy forward so the next entry is compared against
                    // this one.
                    n1 = new NumberDTO()
                    {
                        ID = 0,
                        NumberStatus = Numbers[i].NumberStatus,
                        MSISDN = Numbers[i].MSISDN,
                        WLUser = Numbers[i].WLUser,
                        WLOwner = Numbers[i].WLOwner,
                        Company = Numbers[i].Company,
                        CompanyID = Numbers[i].CompanyID,
                        NetworkOperator = Numbers[i].NetworkOperator,
                        Price = Numbers[i].Price,
                        Type = Numbers[i].Type,
                        ReservedReleaseDate = Numbers[i].ReservedReleaseDate,
                        ExportedCPS = Numbers[i].ExportedCPS,
                        LastStatusUpdate = Numbers[i].LastStatusUpdate,
                        Lastedit = Numbers[i].Lastedit,
                        LasteditUser = Numbers[i].LasteditUser,
                        Created = Numbers[i].Created,
                        CreatedUser = Numbers[i].CreatedUser,
                    };
                    continue;
                }
                // Break: closes the current run from start to the previous number, using n1's
                // attributes. For 100 with one company followed by 101 with another, 100–100 is
                // written here.
                NumbersOverviewViewModel.TranslatableRange newRange = new NumbersOverviewViewModel.TranslatableRange()
                {
                    Range = new NumberRangeDTO()
                    {
                        NumberStatus = n1.NumberStatus,
                        RangeFrom = start,
                        RangeTo = n1.MSISDN,
                        WLUser = n1.WLUser,
                        WLOwner = n1.WLOwner,
                        Company = n1.Company,
                        NetworkOperator = n1.NetworkOperator,
                        Price = n1.Price,
                        Type = n1.Type,
                        ReservedReleaseDate = n1.ReservedReleaseDate,
                        ExportedCPS = n1.ExportedCPS,
                        LastStatusUpdate = n1.LastStatusUpdate,
                        Lastedit = n1.Lastedit,
                        LasteditUser = n1.LasteditUser,
                        Created = n1.Created,
                        CreatedUser = n1.CreatedUser,
                    },
                    TransStatus = Translations.Translation.GetTranslation(n1.NumberStatus.ToString()),
                };

                ranges.Add(newRange);
                // The entry that broke the run begins a new run at its own MSISDN.
                start = Numbers[i].MSISDN;
                n1 = new NumberDTO()
                {
                    ID = 0,
                    NumberStatus = Numbers[i].NumberStatus,
                    MSISDN = Numbers[i].MSISDN,
                    WLUser = Numbers[i].WLUser,
                    WLOwner = Numbers[i].WLOwner,
                    Company = Numbers[i].Company,
                    CompanyID = Numbers[i].CompanyID,
                    NetworkOperator = Numbers[i].NetworkOperator,
                    Price = Numbers[i].Price,
                    Type = Numbers[i].Type,
                    ReservedReleaseDate = Numbers[i].ReservedReleaseDate,
                    ExportedCPS = Numbers[i].ExportedCPS,
                    LastStatusUpdate = Numbers[i].LastStatusUpdate,
                    Lastedit = Numbers[i].Lastedit,
                    LasteditUser = Numbers[i].LasteditUser,
                    Created = Numbers[i].Created,
                    CreatedUser = Numbers[i].CreatedUser,
                };
                // When the breaking entry is the last one, no later iteration can close its run,
                // so it is written as a one-number range; in the example above, 101–101 is added
                // here.
                if (i == Numbers.Count() - 1)
                    ranges.Add(new NumbersOverviewViewModel.TranslatableRange()
                    {
                        Range = new NumberRangeDTO()
                        {
                            NumberStatus = Numbers[i].NumberStatus,
                            RangeFrom = Numbers[i].MSISDN,
                            RangeTo = Numbers[i].MSISDN,
                            WLUser = Numbers[i].WLUser,
                            WLOwner = Numbers[i].WLOwner,
                            Company = Numbers[i].Company,
                            NetworkOperator = Numbers[i].NetworkOperator,
                            Price = Numbers[i].Price,
                            Type = Numbers[i].Type,
                            ReservedReleaseDate = Numbers[i].ReservedReleaseDate,
                            ExportedCPS = Numbers[i].ExportedCPS,
                            LastStatusUpdate = Numbers[i].LastStatusUpdate,
                            Lastedit = Numbers[i].Lastedit,
                            LasteditUser = Numbers[i].LasteditUser,
                            Created = Numbers[i].Created,
                            CreatedUser = Numbers[i].CreatedUser,
                        },
                        TransStatus = Translations.Translation.GetTranslation(Numbers[i].NumberStatus.ToString()),
                    });
            }
            // The result is still empty only when the list has two or more entries and the loop
            // wrote nothing. Either every entry after index 0 repeated the first MSISDN, or the
            // one run continued up to such a repeat. The run from start to n1 is then written, so
            // [100,101,100] gives 100–101 and [100,100] gives 100–100.
            if (!ranges.Any())
            {
                ranges.Add(new NumbersOverviewViewModel.TranslatableRange()
                {
                    Range = new NumberRangeDTO()
                    {
                        NumberStatus = n1.NumberStatus,
                        RangeFrom = start,
                        RangeTo = n1.MSISDN,
                        WLUser = n1.WLUser,
                        WLOwner = n1.WLOwner,
                        Company = n1.Company,
                        NetworkOperator = n1.NetworkOperator,
                        Price = n1.Price,
                        Type = n1.Type,
                        ReservedReleaseDate = n1.ReservedReleaseDate,
                        ExportedCPS = n1.ExportedCPS,
                        LastStatusUpdate = n1.LastStatusUpdate,
                        Lastedit = n1.Lastedit,
                        LasteditUser = n1.LasteditUser,
                        Created = n1.Created,
                        CreatedUser = n1.CreatedUser,
                    },
                    TransStatus = Translations.Translation.GetTranslation(n1.NumberStatus.ToString()),
                });
            }
            return ranges;
        }
    }
}
