namespace jalvoTra.ApiClients
{
    /// <summary>
    /// A rule that mail forwards can use (GET/POST {ErpURL}/api/EmailForward/EmailForwardRule(s));
    /// a forward's use of a rule is ErpService.Contracts.DTO.EmailForward_RuleDTO (its RuleID).
    /// No caller reads its values yet.
    /// </summary>
    public class EmailForwardRuleDTO
    {
    }
}
