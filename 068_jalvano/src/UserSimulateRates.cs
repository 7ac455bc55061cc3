/*
 * Holds one account's simulated rate as text and reads it in one of two ways. A plain value is a
 * number, optionally ending in "%", and getUserRate parses it. A formula is text starting with
 * "=", and RunFormula evaluates it with CalcEngine. Account references in a formula, such as
 * "K3000", are filled from a turnover dictionary for the given year and month. TurnPrefix flips
 * the sign of plain values and leaves formulas alone, because formulas handle sign inversion
 * through RunFormula's turnprefix argument.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using jalvoTra;

namespace jalvano
{
    [System.Serializable()]
    public class UserSimulateRates
    {
        public int Account { get; set; }
        public string SimulateRate { get; set; }
        public int Sign;


        public UserSimulateRates(int account, string rate, int sign)
        {
            Account = account;
            SimulateRate = rate;
            Sign = sign;
            
        }
        /// <summary>
        /// Formulas are returned unchanged. Otherwise a value starting with "-" has its minus signs
        /// removed, and any other value gets one prepended, so "12%" becomes "-12%".
        /// </summary>
        internal void TurnPrefix()
        {
            if (IsFormula)
            {
                
                return;
            }
            if (this.SimulateRate.StartsWith("-")) SimulateRate = SimulateRate.Replace("-", "");
            else
            {
                SimulateRate = "-" + SimulateRate;
            }
        }

        /// <summary>
        /// Strips one trailing "%" and then one leading "=" before parsing, so "=12.5%" yields
        /// 12.5. Double.Parse throws on text that is not a number, so check IsValidUserRate first.
        /// </summary>
        public double getUserRate()
        {
            string a = SimulateRate;
            if (a.EndsWith("%")) a = a.Substring(0, a.Length - 1);
            if (a.StartsWith("=")) a = a.Substring(1);
            return Double.Parse(a);
        }
        public bool IsPercantageUserRate()
        {
            return (SimulateRate.EndsWith("%"));
        }
        public bool IsFormula
        { get { return (SimulateRate.StartsWith("=")); } }
        /// <summary>
        /// Applies the same stripping as getUserRate, but uses TryParse, so invalid text returns
        /// false instead of throwing.
        /// </summary>
        public bool IsValidUserRate()
        {
            string a = SimulateRate;
            if (a.EndsWith("%")) a = a.Substring(0, a.Length - 1);
            if (a.StartsWith("=")) a = a.Substring(1);

            double testVal;
            return Double.TryParse(a, out testVal);
        }
        /// <summary>
        /// Run formula. Return negated value when turnprefix is set and the formula holds no account references
        /// </summary>
        /// <returns></returns>
        internal decimal RunFormula(int year, int month, Dictionary<string, decimal> turnoverbyAccount, bool turnprefix)
        {


            CalcEngine.CalcEngine engine = new CalcEngine.CalcEngine();
            
            
            // Each "K" or "k" followed by digits becomes an engine variable named exactly as
            // matched. If the account has no turnover for that year and month, the variable is set
            // to 0.
            foreach(Match match in Regex.Matches(SimulateRate, @"[Kk](\d+)"))
            {
                
                // Any account reference cancels the negation. For example, "=100/2" with
                // turnprefix set returns -50, but "=K3000*2" returns twice that account's turnover
                // without negation.
                turnprefix = false;
                string key = Helper.GetKeyForAccountTurnover(Int32.Parse(match.Groups[1].Value), year, month);
                if (turnoverbyAccount.ContainsKey(key))
                {
                    engine.Variables[match.Value] = turnoverbyAccount[key];
                }

                else
                {
                    engine.Variables[match.Value] = 0;
                }
            }
            try
            {
                // Substring(1) drops the leading "=", so this assumes IsFormula is true. If
                // evaluation or conversion throws, the method returns 0.
                decimal result = Convert.ToDecimal(engine.Evaluate(this.SimulateRate.Substring(1)));
                if (turnprefix)
                {
                    return result * -1;
                }
                else
                {
                    return result;
                }
            }
            catch (Exception)
            {
                return 0;
            }
          
        }
    }
}
