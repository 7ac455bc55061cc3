/*
 * Supplies the text that a Telerik pivot grid shows for its built-in strings. Each known id is
 * mapped to a lookup key, and the method returns whatever Translations.Translation.GetTranslation
 * gives for that key. Most ids are their own key. Some are mapped to a different text, such as a
 * plain word for an internal name or menu text with an ampersand access key. An id with no case
 * falls back to the base provider's text, and the class keeps no state between calls.
 */
namespace jalvano
{
    using Telerik.WinControls.UI;

    /// <summary>
    /// The provider class.
    /// </summary>
    public class CustomPivotGridLoclizationProvider : PivotGridLocalizationProvider
    {
        /// <summary>
        /// The get localized string.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string GetLocalizedString(string id)
        {
            // Each case label is compared with id by ordinal, case-sensitive equality, so "sum" or
            // "Sum " matches nothing and reaches the base provider. A null id also matches no case
            // and falls through to the final return. C# rejects duplicate labels, so each id has
            // exactly one key.
            switch (id)
            {
                // The id has no space but the key does, so the translation entry must be stored
                // under "Grand Total", not "GrandTotal".
                case "GrandTotal":
                    return Translations.Translation.GetTranslation("Grand Total");
                case "Values":
                    return Translations.Translation.GetTranslation("Values");
                // Placeholders such as {0} stay in both the id and the key, and the returned text
                // is a pattern that this method never fills in. A translation therefore has to
                // keep {0} for a value to be inserted later.
                case "Total {0}":
                    return Translations.Translation.GetTranslation("Total {0}");
                case "Product":
                    return Translations.Translation.GetTranslation("Product");
                // Aggregate names are passed verbatim as keys, abbreviations included, so each
                // needs its own translation entry.
                case "StdDevP":
                    return Translations.Translation.GetTranslation("StdDevP");
                case "Min":
                    return Translations.Translation.GetTranslation("Min");
                case "Count":
                    return Translations.Translation.GetTranslation("Count");
                case "StdDev":
                    return Translations.Translation.GetTranslation("StdDev");
                case "Sum":
                    return Translations.Translation.GetTranslation("Sum");
                case "Average":
                    return Translations.Translation.GetTranslation("Average");
                case "Var":
                    return Translations.Translation.GetTranslation("Var");
                case "VarP":
                    return Translations.Translation.GetTranslation("VarP");
                // This key holds only placeholders, which lets a translation reorder them, for
                // example as "{1} {0}", for languages with a different word order.
                case "{0} {1}":
                    return Translations.Translation.GetTranslation("{0} {1}");
                // The Pivot_ prefixed ids are internal names. Each is mapped to a plain word such
                // as "Year", and that word, not the id, is the lookup key.
                case "Pivot_YearGroup":
                    return Translations.Translation.GetTranslation("Year");
                case "Pivot_MonthGroup":
                    return Translations.Translation.GetTranslation("Month");
                case "Pivot_QuarterGroup":
                    return Translations.Translation.GetTranslation("Quarter");
                case "Pivot_WeekGroup":
                    return Translations.Translation.GetTranslation("Week");
                case "Pivot_DayGroup":
                    return Translations.Translation.GetTranslation("Day");
                case "Pivot_HourGroup":
                    return Translations.Translation.GetTranslation("Hour");
                case "Pivot_MinuteGroup":
                    return Translations.Translation.GetTranslation("Minute");
                // This id maps to the plural "Seconds", while the other date-part ids map to
                // singular words, so the entry needed is "Seconds".
                case "Pivot_SecondGroup":
                    return Translations.Translation.GetTranslation("Seconds");
                case "{0} Total":
                    return Translations.Translation.GetTranslation("{0} Total");
                // The id names no text itself; its key is a two-placeholder pattern whose order a
                // translation may change.
                case "Pivot_AggregateP0ofP1":
                    return Translations.Translation.GetTranslation("{0} of {1}");
                case "Expand":
                    return Translations.Translation.GetTranslation("Expand");
                case "Collapse All":
                    return Translations.Translation.GetTranslation("Collapse All");
                case "Expand All":
                    return Translations.Translation.GetTranslation("Expand All");
                case "Copy":
                    return Translations.Translation.GetTranslation("Copy");
                case "Hide":
                    return Translations.Translation.GetTranslation("Hide");
                case "Sort":
                    return Translations.Translation.GetTranslation("Sort");
                case "Best Fit":
                    return Translations.Translation.GetTranslation("Best Fit");
                case "Reload Data":
                    return Translations.Translation.GetTranslation("Reload Data");
                case "Show Field List":
                    return Translations.Translation.GetTranslation("Show Field List");
                // Here the key gains an ampersand that the id lacks. In Windows Forms text, the
                // character after & marks the keyboard access key, so "&Sort A-Z" makes S the
                // access key. Translation entries for these cases must include the ampersand.
                case "Sort A-Z":
                    return Translations.Translation.GetTranslation("&Sort A-Z");
                // The ampersand sits before the o, giving "Sort Z-A" a different access key from
                // "Sort A-Z" just above.
                case "Sort Z-A":
                    return Translations.Translation.GetTranslation("S&ort Z-A");
                case "More Sort Options ...":
                    return Translations.Translation.GetTranslation("&More Sort Options ...");
                case "Clear Filter":
                    return Translations.Translation.GetTranslation("&Clear Filter");
                case "Label Filter":
                    return Translations.Translation.GetTranslation("&Label Filter");
                case "Value Filter":
                    return Translations.Translation.GetTranslation("&Value Filter");
                // The parentheses are part of both the id and the key.
                case "(Select All)":
                    return Translations.Translation.GetTranslation("(Select All)");
                // The key adds an access key that the id lacks: E for "Equals..." and N for "Does
                // Not Equal...".
                case "Equals...":
                    return Translations.Translation.GetTranslation("&Equals...");
                case "Does Not Equal...":
                    return Translations.Translation.GetTranslation("Does &Not Equal...");
                // This one-word id maps to full menu text with an ellipsis and "i" as its access
                // key, so the id and the key share no exact text.
                case "BeginsWith":
                    return Translations.Translation.GetTranslation("Begins W&ith...");
                case "Does Not Begin With...":
                    return Translations.Translation.GetTranslation("Does No&t Begin With...");
                // From here on the ids themselves contain the ampersand, so each matches only when
                // the caller passes that exact form. An id "Ends With..." without & would reach
                // the base provider instead.
                case "Ends Wi&th...":
                    return Translations.Translation.GetTranslation("Ends Wi&th...");
                case "Does Not End Wit&h...":
                    return Translations.Translation.GetTranslation("Does Not End Wit&h...");
                case "Cont&ains...":
                    return Translations.Translation.GetTranslation("Cont&ains...");
                case "&Does Not Contain...":
                    return Translations.Translation.GetTranslation("&Does Not Contain...");
                case "&Greater Than...":
                    return Translations.Translation.GetTranslation("&Greater Than...");
                case "Greater Than &Or Equal To...":
                    return Translations.Translation.GetTranslation("Greater Than &Or Equal To...");
                case "&Less Than...":
                    return Translations.Translation.GetTranslation("&Less Than...");
                case "Less Than Or E&qual To...":
                    return Translations.Translation.GetTranslation("Less Than Or E&qual To...");
                case "Bet&ween...":
                    return Translations.Translation.GetTranslation("Bet&ween...");
                case "Not &Between...":
                    return Translations.Translation.GetTranslation("Not &Between...");
                // The "&Top 10..." menu id keeps its ampersand, unlike the "Top10 Filter ({0})"
                // and "Top10 Filter" ids further down, which have none.
                case "&Top 10...":
                    return Translations.Translation.GetTranslation("&Top 10...");
                case "(Select All Search Result)":
                    return Translations.Translation.GetTranslation("(Select All Search Result)");
                case "&Available Filters":
                    return Translations.Translation.GetTranslation("&Available Filters");
                case "Select Multiple Items":
                    return Translations.Translation.GetTranslation("Select Multiple Items");
                // The singular id maps to the plural key "No Calculations", so the translation
                // entry uses the plural.
                case "No Calculation":
                    return Translations.Translation.GetTranslation("No Calculations");
                case "(previous)":
                    return Translations.Translation.GetTranslation("(previous)");
                case "(next)":
                    return Translations.Translation.GetTranslation("(next)");
                // "% of Grand Total" and "% of GrandTotal" further down differ only by a space, so
                // they are separate ids with separate keys and need two translation entries.
                case "% of Grand Total":
                    return Translations.Translation.GetTranslation("% of Grand Total");
                case "% of Column Total":
                    return Translations.Translation.GetTranslation("% of Column Total");
                case "% of Row Total":
                    return Translations.Translation.GetTranslation("% of Row Total");
                case "% Of":
                    return Translations.Translation.GetTranslation("% Of");
                case "Difference From":
                    return Translations.Translation.GetTranslation("Difference From");
                case "% Difference From":
                    return Translations.Translation.GetTranslation("% Difference From");
                case "Running Total In":
                    return Translations.Translation.GetTranslation("Running Total In");
                case "% Running Total In":
                    return Translations.Translation.GetTranslation("% Running Total In");
                case "Rank Smallest to Largest":
                    return Translations.Translation.GetTranslation("Rank Smallest to Largest");
                case "Rank Largest to Smallest":
                    return Translations.Translation.GetTranslation("Rank Largest to Smallest");
                case "Index":
                    return Translations.Translation.GetTranslation("Index");
                case "Show value as ({0})":
                    return Translations.Translation.GetTranslation("Show value as ({0})");
                // These lower-case operator phrases are separate ids from the capitalised menu
                // items above. With case-sensitive matching, "is greater than" and "&Greater
                // Than..." never share a key.
                case "equals":
                    return Translations.Translation.GetTranslation("equals");
                case "does not equal":
                    return Translations.Translation.GetTranslation("does not equal");
                case "is greater than":
                    return Translations.Translation.GetTranslation("is greater than");
                case "is greater than or equal to":
                    return Translations.Translation.GetTranslation("is greater than or equal to");
                case "is less than":
                    return Translations.Translation.GetTranslation("is less than");
                case "is less than or equal to":
                    return Translations.Translation.GetTranslation("is less than or equal to");
                case "begins with":
                    return Translations.Translation.GetTranslation("begins with");
                case "does not begin with":
                    return Translations.Translation.GetTranslation("does not begin with");
                case "ends with":
                    return Translations.Translation.GetTranslation("ends with");
                case "does not end with":
                    return Translations.Translation.GetTranslation("does not end with");
                case "contains":
                    return Translations.Translation.GetTranslation("contains");
                case "does not contain":
                    return Translations.Translation.GetTranslation("does not contain");
                case "is between":
                    return Translations.Translation.GetTranslation("is between");
                case "is not between":
                    return Translations.Translation.GetTranslation("is not between");
                // These dialog and filter titles keep {0} in the returned text.
                case "Label Filter ({0})":
                    return Translations.Translation.GetTranslation("Label Filter ({0})");
                case "Custom format":
                    return Translations.Translation.GetTranslation("Custom format");
                case "Fixed-point with 2 decimal digits":
                    return Translations.Translation.GetTranslation("Fixed-point with 2 decimal digits");
                // The keys contain "$", "€" and "°". Because matching is ordinal, a look-alike
                // character with a different code would not match either the id or a translation
                // entry.
                case "$ prefixed currency with 2 decimal digits":
                    return Translations.Translation.GetTranslation("$ prefixed currency with 2 decimal digits");
                case "€ postfixed currency with 2 decimal digits":
                    return Translations.Translation.GetTranslation("€ postfixed currency with 2 decimal digits");
                case "°C postfixed temperature with 2 decimal digits":
                    return Translations.Translation.GetTranslation("°C postfixed temperature with 2 decimal digits");
                case "°F postfixed temperature with 2 decimal digits":
                    return Translations.Translation.GetTranslation("°F postfixed temperature with 2 decimal digits");
                case "Exponential (scientific)":
                    return Translations.Translation.GetTranslation("Exponential (scientific)");
                case "Format Options":
                    return Translations.Translation.GetTranslation("Format Options");
                case "Format Options ({0})":
                    return Translations.Translation.GetTranslation("Format Options ({0})");
                case "Sort Options ({0})":
                    return Translations.Translation.GetTranslation("Sort Options ({0})");
                case "Top":
                    return Translations.Translation.GetTranslation("Top");
                case "Bottom":
                    return Translations.Translation.GetTranslation("Bottom");
                case "Items":
                    return Translations.Translation.GetTranslation("Items");
                case "Percent":
                    return Translations.Translation.GetTranslation("Percent");
                case "Top10 Filter ({0})":
                    return Translations.Translation.GetTranslation("Top10 Filter ({0})");
                case "Value Filter ({0})":
                    return Translations.Translation.GetTranslation("Value Filter ({0})");
                case "Summarize Values By":
                    return Translations.Translation.GetTranslation("Summarize Values By");
                case "Custom Name:":
                    return Translations.Translation.GetTranslation("Custom Name:");
                // Even a whole sentence serves as both id and key, so any change to its wording or
                // punctuation makes it fall to the base provider.
                case "Choose the type of calculation that you want to use to summarize data from the selected field.":
                    return Translations.Translation.GetTranslation("Choose the type of calculation that you want to use to summarize data from the selected field.");
                case "FieLabelld Name":
                    return Translations.Translation.GetTranslation("FieLabelld Name");
                case "Source Name:":
                    return Translations.Translation.GetTranslation("Source Name:");
                // The ids that end in "Dialog" are passed unchanged as keys, like the other
                // entries.
                case "AggregateOptionsDialog":
                    return Translations.Translation.GetTranslation("AggregateOptionsDialog");
                case "Aggregate Options":
                    return Translations.Translation.GetTranslation("Aggregate Options");
                case "Cancel":
                    return Translations.Translation.GetTranslation("Cancel");
                case "OK":
                    return Translations.Translation.GetTranslation("OK");
                case "CalculationOptionsDialog":
                    return Translations.Translation.GetTranslation("CalculationOptionsDialog");
                case "Base Item:":
                    return Translations.Translation.GetTranslation("Base Item:");
                case "Base Field:":
                    return Translations.Translation.GetTranslation("Base Field:");
                case "Show Value As":
                    return Translations.Translation.GetTranslation("Show Value As");
                case "Show items for which the label":
                    return Translations.Translation.GetTranslation("Show items for which the label");
                case "LabelFilterOptionsDialog":
                    return Translations.Translation.GetTranslation("LabelFilterOptionsDialog");
                // Short connecting words such as "and" and "by" are looked up alone, with no
                // context, so one translation serves every place the pivot grid uses them.
                case "and":
                    return Translations.Translation.GetTranslation("and");
                case "Format":
                    return Translations.Translation.GetTranslation("Format");
                case "The format should identify the measurement type of the value. ($, ¥, €, kg., lb., m.) The format would be used for general computations such as Sum, Average, Min, Max and others.":
                    return Translations.Translation.GetTranslation("The format should identify the measurement type of the value. ($, ¥, €, kg., lb.,");
                case "NumberFormatOptionsDialog":
                    return Translations.Translation.GetTranslation("NumberFormatOptionsDialog");
                case "General Format":
                    return Translations.Translation.GetTranslation("General Format");
                case "Sort Ascending (A-Z) by:":
                    return Translations.Translation.GetTranslation("Sort Ascending (A-Z) by:");
                case "Sort Descending (Z-A) by:":
                    return Translations.Translation.GetTranslation("Sort Descending (Z-A) by:");
                case "Sort options":
                    return Translations.Translation.GetTranslation("Sort options");
                case "SortOptionsDialog":
                    return Translations.Translation.GetTranslation("SortOptionsDialog");
                case "Show":
                    return Translations.Translation.GetTranslation("Show");
                case "by":
                    return Translations.Translation.GetTranslation("by");
                case "Top10FilterOptionsDialog":
                    return Translations.Translation.GetTranslation("Top10FilterOptionsDialog");
                case "Show items for which":
                    return Translations.Translation.GetTranslation("Show items for which");
                case "ValueFilterOptionsDialog":
                    return Translations.Translation.GetTranslation("ValueFilterOptionsDialog");

                #region PivotCommon
                // The drag-area hints are passed through unchanged as their own keys.
                case "Drag data items here":
                    return Translations.Translation.GetTranslation("Drag data items here");
                case "Drag column items here":
                    return Translations.Translation.GetTranslation("Drag column items here");
                case "Drag items here":
                    return Translations.Translation.GetTranslation("Drag items here");
                case "Drag filter items here":
                    return Translations.Translation.GetTranslation("Drag filter items here");
                case "Drag row items here":
                    return Translations.Translation.GetTranslation("Drag row items here");
                // Both placeholders and the literal ";" separator stay in the pattern.
                case "Key: {0}; Aggregates: {1}":
                    return Translations.Translation.GetTranslation("Key: {0}; Aggregates: {1}");
                case "Error":
                    return Translations.Translation.GetTranslation("Error");
                case "Should have at least one KPI member defined (Goal, Status, Trend, Value)":
                    return Translations.Translation.GetTranslation("Should have at least one KPI member defined (Goal, Status, Trend, Value)");
                case "Required property is missing: {0}":
                    return Translations.Translation.GetTranslation("Required property is missing: {0}");
                // Here "|" is a literal character in the pattern, not a placeholder, and it is
                // kept between the two values.
                case "Ordinal: {0} | Value: {1}":
                    return Translations.Translation.GetTranslation("Ordinal: {0} | Value: {1}");
                case "Aggregates":
                    return Translations.Translation.GetTranslation("Aggregates");
                #endregion
                #region PivotFieldChooser
                // The field chooser labels map one to one onto keys of the same text.
                case "Search...":
                    return Translations.Translation.GetTranslation("Search...");
                case "Add to":
                    return Translations.Translation.GetTranslation("Add to");
                case "Fields:":
                    return Translations.Translation.GetTranslation("Fields:");
                case "Field Chooser":
                    return Translations.Translation.GetTranslation("Field Chooser");
                case "Column Area":
                    return Translations.Translation.GetTranslation("Column Area");
                case "Data Area":
                    return Translations.Translation.GetTranslation("Data Area");
                case "Filter Area":
                    return Translations.Translation.GetTranslation("Filter Area");
                case "Row Area":
                    return Translations.Translation.GetTranslation("Row Area");
                #endregion
                #region PivotGridFieldChooser
                // These field chooser labels and buttons are their own keys, with no access key
                // added.
                case "Choose fields:":
                    return Translations.Translation.GetTranslation("Choose fields:");
                case "Update":
                    return Translations.Translation.GetTranslation("Update");
                case "Defer Layout Update":
                    return Translations.Translation.GetTranslation("Defer Layout Update");
                case "Drag fields between areas below:":
                    return Translations.Translation.GetTranslation("Drag fields between areas below:");
                case "Row Labels":
                    return Translations.Translation.GetTranslation("Row Labels");
                case "Column Labels":
                    return Translations.Translation.GetTranslation("Column Labels");
                case "Report Filter":
                    return Translations.Translation.GetTranslation("Report Filter");
                #endregion
                #region Print
                // "None" and "(none)" further down differ in case and parentheses, so they are
                // separate ids and separate translation entries.
                case "None":
                    return Translations.Translation.GetTranslation("None");
                case "Fit width":
                    return Translations.Translation.GetTranslation("Fit width");
                case "Fit height":
                    return Translations.Translation.GetTranslation("Fit height");
                case "Compact":
                    return Translations.Translation.GetTranslation("Compact");
                case "Tabular":
                    return Translations.Translation.GetTranslation("Tabular");
                case "Fit all":
                    return Translations.Translation.GetTranslation("Fit all");
                case "Print order":
                    return Translations.Translation.GetTranslation("Print order");
                case "Down, then over":
                    return Translations.Translation.GetTranslation("Down, then over");
                case "Over, then down":
                    return Translations.Translation.GetTranslation("Over, then down");
                case "Fonts and colors":
                    return Translations.Translation.GetTranslation("Fonts and colors");
                case "Background":
                    return Translations.Translation.GetTranslation("Background");
                case "(none)":
                    return Translations.Translation.GetTranslation("(none)");
                case "Font":
                    return Translations.Translation.GetTranslation("Font");
                case "GrandTotal cells:":
                    return Translations.Translation.GetTranslation("GrandTotal cells:");
                // Ids ending in " font:" are mapped to keys without "font". For example, "Data
                // cells font:" looks up "Data cells:", and that shorter text is the entry to
                // translate.
                case "Aggregate/group descriptors font:":
                    return Translations.Translation.GetTranslation("Aggregate/group descriptors:");
                case "SubTotal cells:":
                    return Translations.Translation.GetTranslation("SubTotal cells:");
                case "Column/row header cells font:":
                    return Translations.Translation.GetTranslation("Column/row header cells:");
                case "Data cells font:":
                    return Translations.Translation.GetTranslation("Data cells:");
                case "Grid lines color:":
                    return Translations.Translation.GetTranslation("Grid lines color:");
                case "Settings":
                    return Translations.Translation.GetTranslation("Settings");
                case "Layout Type:":
                    return Translations.Translation.GetTranslation("Layout Type:");
                case "Scale mode:":
                    return Translations.Translation.GetTranslation("Scale mode:");
                case "Print selection only":
                    return Translations.Translation.GetTranslation("Print selection only");
                case "Show grid lines":
                    return Translations.Translation.GetTranslation("Show grid lines");
                case "Collapse":
                    return Translations.Translation.GetTranslation("Collapse");
                case "Calculated Fields":
                    return Translations.Translation.GetTranslation("Calculated Fields");
                case "Max":
                    return Translations.Translation.GetTranslation("Max");
                // "NullValue" is the only case here whose key differs from the word in the id: it
                // looks up "(blank)".
                case "NullValue":
                    return Translations.Translation.GetTranslation("(blank)");
                // Like the other Pivot_ ids, this internal name is mapped to a readable key, "More
                // fields".
                case "Pivot_MoreFields":
                    return Translations.Translation.GetTranslation("More fields");
                case "Value":
                    return Translations.Translation.GetTranslation("Value");
                #endregion
                #region PivotGridView
                // The single words "Row" and "Column" are their own keys.
                case "Row":
                    return Translations.Translation.GetTranslation("Row");
                case "Column":
                    return Translations.Translation.GetTranslation("Column");
                #endregion
                #region PivotContextMenu
                // These context-menu ids differ from "Sort A-Z" and "Sort Z-A" above, and their
                // keys have no ampersand added.
                case "Sort from A to Z":
                    return Translations.Translation.GetTranslation("Sort from A to Z");
                case "Sort from Z to A":
                    return Translations.Translation.GetTranslation("Sort from Z to A");
                case "More Sorting Options ...":
                    return Translations.Translation.GetTranslation("More Sorting Options ...");
                case "Top10 Filter":
                    return Translations.Translation.GetTranslation("Top10 Filter");
                case "Number Format...":
                    return Translations.Translation.GetTranslation("Number Format...");
                case "Clear Calculations":
                    return Translations.Translation.GetTranslation("Clear Calculations");
                case "More Calculation Options...":
                    return Translations.Translation.GetTranslation("More Calculation Options...");
                // This id has no space in "GrandTotal", which keeps it apart from "% of Grand
                // Total" above.
                case "% of GrandTotal":
                    return Translations.Translation.GetTranslation("% of GrandTotal");
                case "More Aggregate Options...":
                    return Translations.Translation.GetTranslation("More Aggregate Options...");
                case "Group by Year":
                    return Translations.Translation.GetTranslation("Group by Year");
                case "Group by Quater":
                    return Translations.Translation.GetTranslation("Group by Quater");
                case "Group by Month":
                    return Translations.Translation.GetTranslation("Group by Month");
                case "Group by Day":
                    return Translations.Translation.GetTranslation("Group by Day");
                case "Step":
                    return Translations.Translation.GetTranslation("Step");
                case "Date":
                    return Translations.Translation.GetTranslation("Date");
                #endregion
            }

            // Any id without a case, including a null or differently spelled one, gets the base
            // provider's own text instead of a translation.
            return base.GetLocalizedString(id);
        }
    }
}
