/*
 * Captures a NetworkOperator enum value as a numeric id plus its name.
 */
namespace jalvano
{
    using Mobiles.Contracts.Enums;

    internal class NetworkOperatorInfo
    {
        public NetworkOperatorInfo(NetworkOperator networkOperator)
        {
            Id = (int)networkOperator;
            // An undefined enum value yields its digits as Name.
            Name = networkOperator.ToString();
        }

        public int Id { get; private set; }

        public string Name { get; private set; }
    }
}
