/*
 * Names a price list tied to a white-label operator ID. It holds its sales rates per destination
 * type as SMSGatewayPriceListDTO rows.
 */
using System.Collections.Generic;

namespace SMSGateway.Contracts.DTOs
{
    public class PriceListDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int WLOperatorID { get; set; }
        public List<SMSGatewayPriceListDTO> Prices { get; set; }
    }
}
