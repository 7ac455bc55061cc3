/*
 * Passes a boxed int above zero: 1 passes, 0 and -5 fail.
 */
namespace SwitchBox.Utility.ViewFieldValidator.Rules
{
    public class PositiveNumberRule : BaseRule
    {
        public PositiveNumberRule() : base(value => (int)value > 0, "{0} should be positive")
        {
        }
    }
}
