/*
 * SIM card calls keyed by wlOperator, network operator and SimCardType: loading cards from a file,
 * and asking for one free card or amount free cards, each with an excluded list that is optional
 * for one card and required for several.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;

namespace Mobiles.Model
{
    public interface ISimCardRepository
    {
        Task<ResponseDTO> CreateSimCards(int wlOperator, NetworkOperator networkOperator, string filePath,SimCardType simCardType);
        Task<ResponseDTO<SimCardDTO>> GetFreeSimCard(int wloperator, NetworkOperator networkoperator,SimCardType simCardType, List<string> excluded = null);
        Task<ResponseDTO<List<SimCardDTO>>> GetFreeSimCards(int wloperator, NetworkOperator networkoperator, SimCardType simCardType,int amount, List<string> excluded);
    }
}
