/*
 * Supplies translated text for a Telerik pivot grid by overriding the localization provider's
 * string lookup. Each recognized id is mapped to a translation key and passed to
 * IRadMainProvider.Default.GetTrans, and whatever that call returns is handed back unchanged. Ids
 * that no case lists drop through to the base provider's own text. Most keys are identical to
 * their id, but several are rewritten: the date grouping ids become short words, a run of filter
 * menu labels gains an ampersand, and a few keys differ in wording from the id. The class keeps no
 * state, and IRadMainProvider.Default is read again on every lookup.
 */
using Telerik.WinControls.UI;

namespace elbeLix
{
    /// <summary>
    /// The class has no fields and overrides one method, so an instance has nothing to initialize
    /// or dispose, and its answers depend only on the id and on what GetTrans returns at the time
    /// of the call.
    /// </summary>
    class MyPivotGridLocalizationProvider : PivotGridLocalizationProvider
    {
        /// <summary>
        /// The id is matched with the exact, case-sensitive comparison a C# switch on string uses.
        /// An id that differs from a case label only in letter case, spacing or ampersand placement
        /// matches nothing and gets the base result. A null id also matches no case and reaches the
        /// base call.
        /// </summary>
        public override string GetLocalizedString(string id)
        {
            // Every case returns at once, so GetTrans is called at most once per lookup and no
            // case falls into the next. A null or empty string from GetTrans is returned as it is
            // and is never replaced by the base default.
            switch (id)
            {
                case "GrandTotal":
                    // Default is read fresh on each call rather than cached, so if it is replaced,
                    // the very next lookup already uses the new instance.
                    return IRadMainProvider.Default.GetTrans("GrandTotal");
                case "Values":
                    return IRadMainProvider.Default.GetTrans("Values");
                // 'Total {0}' and the later '{0} Total' are two separate ids with the placeholder
                // at opposite ends. Their translations are stored under two keys, and each keeps
                // its own word order.
                case "Total {0}":
                    return IRadMainProvider.Default.GetTrans("Total {0}");
                case "Product":
                    return IRadMainProvider.Default.GetTrans("Product");
                case "StdDevP":
                    return IRadMainProvider.Default.GetTrans("StdDevP");
                case "Min":
                    return IRadMainProvider.Default.GetTrans("Min");
                case "Count":
                    return IRadMainProvider.Default.GetTrans("Count");
                case "StdDev":
                    return IRadMainProvider.Default.GetTrans("StdDev");
                case "Sum":
                    return IRadMainProvider.Default.GetTrans("Sum");
                case "Average":
                    return IRadMainProvider.Default.GetTrans("Average");
                case "Var":
                    return IRadMainProvider.Default.GetTrans("Var");
                case "VarP":
                    return IRadMainProvider.Default.GetTrans("VarP");
                // This id consists only of placeholders, yet it still goes through GetTrans, so a
                // language can reorder the parts. For example, if the result is later formatted
                // with A and B, a stored translation of '{1} {0}' gives 'B A'.
                case "{0} {1}":
                    return IRadMainProvider.Default.GetTrans("{0} {1}");
                // From here through the seconds case, the Pivot_*Group ids are not used as keys;
                // each one is looked up through a short word instead, so Pivot_YearGroup reads the
                // key 'Year'. The seconds case asks for 'Seconds' in the plural while the others
                // are singular, so the translation table needs exactly these keys.
                case "Pivot_YearGroup":
                    return IRadMainProvider.Default.GetTrans("Year");
                case "Pivot_MonthGroup":
                    return IRadMainProvider.Default.GetTrans("Month");
                case "Pivot_QuarterGroup":
                    return IRadMainProvider.Default.GetTrans("Quarter");
                case "Pivot_WeekGroup":
                    return IRadMainProvider.Default.GetTrans("Week");
                case "Pivot_DayGroup":
                    return IRadMainProvider.Default.GetTrans("Day");
                case "Pivot_HourGroup":
                    return IRadMainProvider.Default.GetTrans("Hour");
                case "Pivot_MinuteGroup":
                    return IRadMainProvider.Default.GetTrans("Minute");
                case "Pivot_SecondGroup":
                    return IRadMainProvider.Default.GetTrans("Seconds");
                case "{0} Total":
                    return IRadMainProvider.Default.GetTrans("{0} Total");
                // Pivot_AggregateP0ofP1 is looked up through the key '{0} of {1}'. A translation
                // may move the two placeholders around but has to keep both, or one of the
                // substituted values disappears from the text.
                case "Pivot_AggregateP0ofP1":
                    return IRadMainProvider.Default.GetTrans("{0} of {1}");
                case "Expand":
                    return IRadMainProvider.Default.GetTrans("Expand");
                case "Collapse All":
                    return IRadMainProvider.Default.GetTrans("Collapse All");
                case "Expand All":
                    return IRadMainProvider.Default.GetTrans("Expand All");
                case "Copy":
                    return IRadMainProvider.Default.GetTrans("Copy");
                case "Hide":
                    return IRadMainProvider.Default.GetTrans("Hide");
                case "Sort":
                    return IRadMainProvider.Default.GetTrans("Sort");
                case "Best Fit":
                    return IRadMainProvider.Default.GetTrans("Best Fit");
                case "Reload Data":
                    return IRadMainProvider.Default.GetTrans("Reload Data");
                case "Show Field List":
                    return IRadMainProvider.Default.GetTrans("Show Field List");
                // In this case and the following filter menu cases, the key adds an ampersand that
                // the id lacks, so 'Sort A-Z' looks up '&Sort A-Z'. In Windows Forms menu text an
                // ampersand marks the next letter as the access key, so each stored translation
                // can choose its own access letter.
                case "Sort A-Z":
                    return IRadMainProvider.Default.GetTrans("&Sort A-Z");
                case "Sort Z-A":
                    return IRadMainProvider.Default.GetTrans("S&ort Z-A");
                case "More Sort Options ...":
                    return IRadMainProvider.Default.GetTrans("&More Sort Options ...");
                case "Clear Filter":
                    return IRadMainProvider.Default.GetTrans("&Clear Filter");
                case "Label Filter":
                    return IRadMainProvider.Default.GetTrans("&Label Filter");
                case "Value Filter":
                    return IRadMainProvider.Default.GetTrans("&Value Filter");
                case "(Select All)":
                    return IRadMainProvider.Default.GetTrans("(Select All)");
                case "Equals...":
                    return IRadMainProvider.Default.GetTrans("&Equals...");
                case "Does Not Equal...":
                    return IRadMainProvider.Default.GetTrans("Does &Not Equal...");
                // The id 'BeginsWith' has no space and no ellipsis, but the key is 'Begins
                // W&ith...', written in the same style as the neighbouring keys. A translation has
                // to be stored under that key, not under the id.
                case "BeginsWith":
                    return IRadMainProvider.Default.GetTrans("Begins W&ith...");
                case "Does Not Begin With...":
                    return IRadMainProvider.Default.GetTrans("Does No&t Begin With...");
                // From here to '&Top 10...', the case labels themselves already contain the
                // ampersand, so the id must arrive with it and is passed on unchanged as the key.
                // Editing the ampersand out of a label sends that id to the base provider instead.
                case "Ends Wi&th...":
                    return IRadMainProvider.Default.GetTrans("Ends Wi&th...");
                case "Does Not End Wit&h...":
                    return IRadMainProvider.Default.GetTrans("Does Not End Wit&h...");
                case "Cont&ains...":
                    return IRadMainProvider.Default.GetTrans("Cont&ains...");
                case "&Does Not Contain...":
                    return IRadMainProvider.Default.GetTrans("&Does Not Contain...");
                case "&Greater Than...":
                    return IRadMainProvider.Default.GetTrans("&Greater Than...");
                case "Greater Than &Or Equal To...":
                    return IRadMainProvider.Default.GetTrans("Greater Than &Or Equal To...");
                case "&Less Than...":
                    return IRadMainProvider.Default.GetTrans("&Less Than...");
                case "Less Than Or E&qual To...":
                    return IRadMainProvider.Default.GetTrans("Less Than Or E&qual To...");
                case "Bet&ween...":
                    return IRadMainProvider.Default.GetTrans("Bet&ween...");
                case "Not &Between...":
                    return IRadMainProvider.Default.GetTrans("Not &Between...");
                case "&Top 10...":
                    return IRadMainProvider.Default.GetTrans("&Top 10...");
                case "(Select All Search Result)":
                    return IRadMainProvider.Default.GetTrans("(Select All Search Result)");
                case "&Available Filters":
                    return IRadMainProvider.Default.GetTrans("&Available Filters");
                case "Select Multiple Items":
                    return IRadMainProvider.Default.GetTrans("Select Multiple Items");
                // 'No Calculation' looks up 'No Calculations', with a trailing s, so the
                // translation has to sit under the plural key.
                case "No Calculation":
                    return IRadMainProvider.Default.GetTrans("No Calculations");
                case "(previous)":
                    return IRadMainProvider.Default.GetTrans("(previous)");
                case "(next)":
                    return IRadMainProvider.Default.GetTrans("(next)");

                // Ids that begin with a percent sign are used verbatim as keys. Because matching
                // is exact, '% Of', with a capital O, and '% of Grand Total' are separate entries
                // that each need their own translation.
                case "% of Grand Total":
                    return IRadMainProvider.Default.GetTrans("% of Grand Total");
                case "% of Column Total":
                    return IRadMainProvider.Default.GetTrans("% of Column Total");
                case "% of Row Total":
                    return IRadMainProvider.Default.GetTrans("% of Row Total");
                case "% Of":
                    return IRadMainProvider.Default.GetTrans("% Of");
                case "Difference From":
                    return IRadMainProvider.Default.GetTrans("Difference From");
                case "% Difference From":
                    return IRadMainProvider.Default.GetTrans("% Difference From");
                case "Running Total In":
                    return IRadMainProvider.Default.GetTrans("Running Total In");
                case "% Running Total In":
                    return IRadMainProvider.Default.GetTrans("% Running Total In");
                case "Rank Smallest to Largest":
                    return IRadMainProvider.Default.GetTrans("Rank Smallest to Largest");
                case "Rank Largest to Smallest":
                    return IRadMainProvider.Default.GetTrans("Rank Largest to Smallest");
                case "Index":
                    return IRadMainProvider.Default.GetTrans("Index");

                case "Show value as ({0})":
                    return IRadMainProvider.Default.GetTrans("Show value as ({0})");

                // These lowercase operator phrases are different ids from the capitalized menu
                // entries above, such as '&Equals...'. Since matching is case-sensitive, 'equals'
                // never reaches the '&Equals...' case, and both forms need translations.
                case "equals":
                    return IRadMainProvider.Default.GetTrans("equals");
                case "does not equal":
                    return IRadMainProvider.Default.GetTrans("does not equal");
                case "is greater than":
                    return IRadMainProvider.Default.GetTrans("is greater than");
                case "is greater than or equal to":
                    return IRadMainProvider.Default.GetTrans("is greater than or equal to");
                case "is less than":
                    return IRadMainProvider.Default.GetTrans("is less than");
                case "is less than or equal to":
                    return IRadMainProvider.Default.GetTrans("is less than or equal to");
                case "begins with":
                    return IRadMainProvider.Default.GetTrans("begins with");
                case "does not begin with":
                    return IRadMainProvider.Default.GetTrans("does not begin with");
                case "ends with":
                    return IRadMainProvider.Default.GetTrans("ends with");
                case "does not end with":
                    return IRadMainProvider.Default.GetTrans("does not end with");
                case "contains":
                    return IRadMainProvider.Default.GetTrans("contains");
                case "does not contain":
                    return IRadMainProvider.Default.GetTrans("does not contain");
                case "is between":
                    return IRadMainProvider.Default.GetTrans("is between");
                case "is not between":
                    return IRadMainProvider.Default.GetTrans("is not between");

                // The captions that contain '{0}' keep the placeholder inside the key, so a single
                // translation covers every value put in its place. The translated text must keep
                // '{0}' for that value to appear at all.
                case "Label Filter ({0})":
                    return IRadMainProvider.Default.GetTrans("Label Filter ({0})");

                case "Custom format":
                    return IRadMainProvider.Default.GetTrans("Custom format");
                case "Fixed-point with 2 decimal digits":
                    return IRadMainProvider.Default.GetTrans("Fixed-point with 2 decimal digits");
                case "$ prefixed currency with 2 decimal digits":
                    return IRadMainProvider.Default.GetTrans("$ prefixed currency with 2 decimal digits");
                // These descriptions contain characters such as '€' and '°'. A case label matches
                // only when the id carries the very same characters, so an id using a plain 'o' in
                // place of '°' would fall through to the base provider.
                case "€ postfixed currency with 2 decimal digits":
                    return IRadMainProvider.Default.GetTrans("€ postfixed currency with 2 decimal digits");
                case "°C postfixed temperature with 2 decimal digits":
                    return IRadMainProvider.Default.GetTrans("°C postfixed temperature with 2 decimal digits");
                case "°F postfixed temperature with 2 decimal digits":
                    return IRadMainProvider.Default.GetTrans("°F postfixed temperature with 2 decimal digits");
                case "Exponential (scientific)":
                    return IRadMainProvider.Default.GetTrans("Exponential (scientific)");

                case "Format Options":
                    return IRadMainProvider.Default.GetTrans("Format Options");
                case "Format Options ({0})":
                    return IRadMainProvider.Default.GetTrans("Format Options ({0})");
                case "Sort Options ({0})":
                    return IRadMainProvider.Default.GetTrans("Sort Options ({0})");
                case "Top":
                    return IRadMainProvider.Default.GetTrans("Top");
                case "Bottom":
                    return IRadMainProvider.Default.GetTrans("Bottom");
                case "Items":
                    return IRadMainProvider.Default.GetTrans("Items");
                case "Percent":
                    return IRadMainProvider.Default.GetTrans("Percent");

                case "Top10 Filter ({0})":
                    return IRadMainProvider.Default.GetTrans("Top10 Filter ({0})");

                case "Value Filter ({0})":
                    return IRadMainProvider.Default.GetTrans("Value Filter ({0})");

                case "Summarize Values By":
                    return IRadMainProvider.Default.GetTrans("Summarize Values By");
                case "Custom Name:":
                    return IRadMainProvider.Default.GetTrans("Custom Name:");
                case "Choose the type of calculation that you want to use to summarize data from the selected field.":
                    return IRadMainProvider.Default.GetTrans("Choose the type of calculation that you want to use to summarize data from the selected field.");
                case "FieLabelld Name":
                    return IRadMainProvider.Default.GetTrans("FieLabelld Name");
                case "Source Name:":
                    return IRadMainProvider.Default.GetTrans("Source Name:");
                // Dialog type names such as AggregateOptionsDialog go through GetTrans exactly
                // like visible labels, so a translation can be stored for them under the same
                // name.
                case "AggregateOptionsDialog":
                    return IRadMainProvider.Default.GetTrans("AggregateOptionsDialog");
                case "Cancel":
                    return IRadMainProvider.Default.GetTrans("Cancel");
                case "OK":
                    return IRadMainProvider.Default.GetTrans("OK");

                case "CalculationOptionsDialog":
                    return IRadMainProvider.Default.GetTrans("CalculationOptionsDialog");
                case "Base Item:":
                    return IRadMainProvider.Default.GetTrans("Base Item:");
                case "Base Field:":
                    return IRadMainProvider.Default.GetTrans("Base Field:");
                case "Show Value As":
                    return IRadMainProvider.Default.GetTrans("Show Value As");

                case "Show items for which the label":
                    return IRadMainProvider.Default.GetTrans("Show items for which the label");
                case "LabelFilterOptionsDialog":
                    return IRadMainProvider.Default.GetTrans("LabelFilterOptionsDialog");
                case "and":
                    return IRadMainProvider.Default.GetTrans("and");

                case "Format":
                    return IRadMainProvider.Default.GetTrans("Format");
                // This long help text serves both as the case label and as the key. Any change to
                // its wording, punctuation or symbols has to be made identically in both places
                // and in the translation table, or the lookup stops matching.
                case "The format should identify the measurement type of the value. ($, ¥, €, kg., lb., m.) The format would be used for general computations such as Sum, Average, Min, Max and others.":
                    return IRadMainProvider.Default.GetTrans("The format should identify the measurement type of the value. ($, ¥, €, kg., lb., m.) The format would be used for general computations such as Sum, Average, Min, Max and others.");
                case "NumberFormatOptionsDialog":
                    return IRadMainProvider.Default.GetTrans("NumberFormatOptionsDialog");
                case "General Format":
                    return IRadMainProvider.Default.GetTrans("General Format");

                case "Sort Ascending (A-Z) by:":
                    return IRadMainProvider.Default.GetTrans("Sort Ascending (A-Z) by:");
                case "Sort Descending (Z-A) by:":
                    return IRadMainProvider.Default.GetTrans("Sort Descending (Z-A) by:");
                case "Sort options":
                    return IRadMainProvider.Default.GetTrans("Sort options");
                case "SortOptionsDialog":
                    return IRadMainProvider.Default.GetTrans("SortOptionsDialog");

                case "Show":
                    return IRadMainProvider.Default.GetTrans("Show");
                case "by":
                    return IRadMainProvider.Default.GetTrans("by");
                case "Top10FilterOptionsDialog":
                    return IRadMainProvider.Default.GetTrans("Top10FilterOptionsDialog");

                case "Show items for which":
                    return IRadMainProvider.Default.GetTrans("Show items for which");
                case "ValueFilterOptionsDialog":
                    return IRadMainProvider.Default.GetTrans("ValueFilterOptionsDialog");
                
                case "Drag data items here":
                    return IRadMainProvider.Default.GetTrans("Drag data items here");
                case "Drag column items here":
                    return IRadMainProvider.Default.GetTrans("Drag column items here");
                case "Drag items here":
                    return IRadMainProvider.Default.GetTrans("Drag items here");
                case "Drag filter items here":
                    return IRadMainProvider.Default.GetTrans("Drag filter items here");
                case "Drag row items here":
                    return IRadMainProvider.Default.GetTrans("Drag row items here");
                // This id and 'Ordinal: {0} | Value: {1}' below each carry two placeholders. A
                // translation that drops one of them loses the value that would have been put
                // there.
                case "Key: {0}; Aggregates: {1}":
                    return IRadMainProvider.Default.GetTrans("Key: {0}; Aggregates: {1}");
                case "Error":
                    return IRadMainProvider.Default.GetTrans("Error");
                // The key differs from the id in one word of the list in parentheses. The
                // translation therefore has to be stored under the key text exactly as written
                // here, not under the id text.
                case "Should have at least one KPI member defined (Goal, Status, Trend, Value)":
                    return IRadMainProvider.Default.GetTrans("Should have at least one KPI member defined (Goal, Status, Treand, Value)");
                case "Required property is missing: {0}":
                    return IRadMainProvider.Default.GetTrans("Required property is missing: {0}");
                case "Ordinal: {0} | Value: {1}":
                    return IRadMainProvider.Default.GetTrans("Ordinal: {0} | Value: {1}");
                case "Aggregates":
                    return IRadMainProvider.Default.GetTrans("Aggregates");
                case "Search...":
                    return IRadMainProvider.Default.GetTrans("Search...");
                case "Add to":
                    return IRadMainProvider.Default.GetTrans("Add to");
                case "Fields:":
                    return IRadMainProvider.Default.GetTrans("Fields:");
                case "Field Chooser":
                    return IRadMainProvider.Default.GetTrans("Field Chooser");
                case "Column Area":
                    return IRadMainProvider.Default.GetTrans("Column Area");
                case "Data Area":
                    return IRadMainProvider.Default.GetTrans("Data Area");
                case "Filter Area":
                    return IRadMainProvider.Default.GetTrans("Filter Area");
                case "Row Area":
                    return IRadMainProvider.Default.GetTrans("Row Area");
                case "Choose fields:":
                    return IRadMainProvider.Default.GetTrans("Choose fields:");
                case "Update":
                    return IRadMainProvider.Default.GetTrans("Update");
                case "Defer Layout Update":
                    return IRadMainProvider.Default.GetTrans("Defer Layout Update");
                case "Drag fields between areas below:":
                    return IRadMainProvider.Default.GetTrans("Drag fields between areas below:");
                case "Row Labels":
                    return IRadMainProvider.Default.GetTrans("Row Labels");
                case "Column Labels":
                    return IRadMainProvider.Default.GetTrans("Column Labels");
                case "Report Filter":
                    return IRadMainProvider.Default.GetTrans("Report Filter");
                case "None":
                    return IRadMainProvider.Default.GetTrans("None");
                case "Fit width":
                    return IRadMainProvider.Default.GetTrans("Fit width");
                case "Fit height":
                    return IRadMainProvider.Default.GetTrans("Fit height");
                // 'Compact' looks up a key spelled differently from the id. The translation table
                // must use the key's spelling for this case to find anything.
                case "Compact":
                    return IRadMainProvider.Default.GetTrans("Comapact");
                case "Tabular":
                    return IRadMainProvider.Default.GetTrans("Tabular");
                case "Fit all":
                    return IRadMainProvider.Default.GetTrans("Fit all");
                case "Print order":
                    return IRadMainProvider.Default.GetTrans("Print order");
                case "Down, then over":
                    return IRadMainProvider.Default.GetTrans("Down, then over");
                case "Over, then down":
                    return IRadMainProvider.Default.GetTrans("Over, then down");
                case "Fonts and colors":
                    return IRadMainProvider.Default.GetTrans("Fonts and colors");
                case "Background":
                    return IRadMainProvider.Default.GetTrans("Background");
                case "(none)":
                    return IRadMainProvider.Default.GetTrans("(none)");
                case "Font":
                    return IRadMainProvider.Default.GetTrans("Font");
                case "GrandTotal cells:":
                    return IRadMainProvider.Default.GetTrans("GrandTotal cells:");
                // For these font captions the key drops the word 'font' that the id has, so 'Data
                // cells font:' looks up 'Data cells:'. The other caption cases in this block, such
                // as 'SubTotal cells:', keep the id and key equal.
                case "Aggregate/group descriptors font:":
                    return IRadMainProvider.Default.GetTrans("Aggregate/group descriptors:");
                case "SubTotal cells:":
                    return IRadMainProvider.Default.GetTrans("SubTotal cells:");
                case "Column/row header cells font:":
                    return IRadMainProvider.Default.GetTrans("Column/row header cells:");
                case "Data cells font:":
                    return IRadMainProvider.Default.GetTrans("Data cells:");
                case "Grid lines color:":
                    return IRadMainProvider.Default.GetTrans("Grid lines color:");
                case "Settings":
                    return IRadMainProvider.Default.GetTrans("Settings");
                case "Layout Type:":
                    return IRadMainProvider.Default.GetTrans("Layout Type:");
                case "Scale mode:":
                    return IRadMainProvider.Default.GetTrans("Scale mode:");
                case "Print selection only":
                    return IRadMainProvider.Default.GetTrans("Print selection only");
                case "Show grid lines":
                    return IRadMainProvider.Default.GetTrans("Show grid lines");
                case "Collapse":
                    return IRadMainProvider.Default.GetTrans("Collapse");
                case "Calculated Fields":
                    return IRadMainProvider.Default.GetTrans("Calculated Fields");
                case "Max":
                    return IRadMainProvider.Default.GetTrans("Max");
                // NullValue is a symbolic id with no readable wording of its own, so the key
                // '(blank)' is looked up in its place.
                case "NullValue":
                    return IRadMainProvider.Default.GetTrans("(blank)");
            }
            // This line runs for a null id or for any id the switch does not list, and only then,
            // because every matched case has already returned. Adding a case above takes that id
            // away from the base provider's default text.
            return base.GetLocalizedString(id);
        }
    }
}
