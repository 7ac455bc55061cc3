/*
 * Kinds of entity a node can link to, numbered 1 to 5, with Unknown as 0.
 */
namespace IdentityService.DTO
{
    public enum LinkedNodeType
    { 
        Unknown = 0,
        RootNode = 1, 
        Whitelabel = 2,
        Company = 3,
        Department = 4,
        Employee = 5
    }
}
