/*
 * Wraps a single version string so it can travel as an object.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class VersionDTO
    {
        public String Version { get; set; }
    }
}
