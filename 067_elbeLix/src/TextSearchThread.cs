using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace elbeLix
{
    /// <summary>
    /// One search asked for by a CompanySearchControl. A newer search cancels it; a cancelled
    /// search never reaches the control.
    /// </summary>
    public class TextSearchItem
    {
        public string SearchText;
        public CompanySearchControl searchcontrol;
        public List<Company> companies;
        public string Displaymember;

        private volatile bool cancelled;

        public bool IsCancelled
        {
            get { return cancelled; }
        }

        public void Cancel()
        {
            cancelled = true;
        }

        /// <summary>
        /// Companies whose display text holds every word of SearchText, best first: text that
        /// starts with the search (MatchRank 0), then a word that starts with it (1), then any
        /// other match (2); equal ranks keep the list order. With intelligent search on and an
        /// index built, the Lucene search ranks them instead.
        /// </summary>
        public List<Company> Search()
        {
            if (companies == null)
                return new List<Company>();
            string text = (SearchText ?? string.Empty).Trim().ToLower();
            if (text.Length == 0)
                return companies.ToList();

            if (IRadMainProvider.Default.IntelligentSearch && LuceneCompanySearch.Current != null)
            {
                try
                {
                    var known = new HashSet<Company>(companies);
                    return LuceneCompanySearch.Current.Search(text).Where(c => c != null && known.Contains(c)).ToList();
                }
                catch (Exception)
                {
                    // Text the query parser cannot read is searched the plain way.
                }
            }

            string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new List<Company>();
            foreach (var company in companies)
            {
                if (cancelled)
                    break;
                string display = company.ToString().ToLower();
                if (!words.All(w => display.Contains(w)))
                    continue;
                if (display.StartsWith(text))
                    company.MatchRank = 0;
                else if (display.Split(' ').Any(w => w.StartsWith(words[0])))
                    company.MatchRank = 1;
                else
                    company.MatchRank = 2;
                result.Add(company);
            }
            return result.Select((c, i) => new { c, i }).OrderBy(x => x.c.MatchRank).ThenBy(x => x.i).Select(x => x.c).ToList();
        }
    }

    /// <summary>
    /// Runs company searches off the UI thread, one at a time. Only the newest request waits;
    /// the result is handed to the search control on its own thread.
    /// </summary>
    public static class TextSearchThread
    {
        private static readonly object sync = new object();
        private static readonly AutoResetEvent signal = new AutoResetEvent(false);
        private static Thread worker;
        private static TextSearchItem pending;
        private static bool stopping;

        public static void SearchText(TextSearchItem item)
        {
            lock (sync)
            {
                if (pending != null)
                    pending.Cancel();
                pending = item;
                stopping = false;
                if (worker == null || !worker.IsAlive)
                {
                    worker = new Thread(Run) { IsBackground = true, Name = "TextSearchThread" };
                    worker.Start();
                }
            }
            signal.Set();
        }

        /// <summary>
        /// Cancels the waiting search and ends the worker thread. A later SearchText starts a new
        /// one.
        /// </summary>
        public static void Stop()
        {
            lock (sync)
            {
                stopping = true;
                if (pending != null)
                    pending.Cancel();
                pending = null;
            }
            signal.Set();
        }

        private static void Run()
        {
            while (true)
            {
                signal.WaitOne();
                TextSearchItem item;
                lock (sync)
                {
                    if (stopping)
                    {
                        worker = null;
                        return;
                    }
                    item = pending;
                    pending = null;
                }
                if (item == null || item.IsCancelled)
                    continue;

                List<Company> found;
                try
                {
                    found = item.Search();
                }
                catch (Exception)
                {
                    continue;
                }
                Deliver(item, found);
            }
        }

        private static void Deliver(TextSearchItem item, List<Company> found)
        {
            var control = item.searchcontrol;
            if (item.IsCancelled || control == null || control.IsDisposed || !control.IsHandleCreated)
                return;
            try
            {
                control.BeginInvoke(new Action(() =>
                {
                    if (item.IsCancelled || control.IsDisposed)
                        return;
                    control.SetFilteredCompanies(found);
                    control.SelectFirst();
                }));
            }
            catch (InvalidOperationException)
            {
                // The control's window went away between the check and the call.
            }
        }
    }
}
