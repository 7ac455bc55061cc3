/*
 * Holds a rate as a number together with a string form of it, both set by the constructor.
 */
namespace jalvano
{
    internal class CalculatedRate
    {
        public string RateAsString;
        public double Rate;

        public CalculatedRate(string rateAsString, double rate)
        {
            Rate = rate;
            RateAsString = rateAsString;
        }
    }
}
