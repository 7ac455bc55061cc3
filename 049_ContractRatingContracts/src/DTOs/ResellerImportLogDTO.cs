/*
 * Tracks one reseller import for an operator and period: ImportStarted is always set, while the
 * import, deletion, normalising, aggregating and migration timestamps are nullable and stay null
 * until set.
 */
using System;

namespace ContractRating.Contracts.DTOs
{

    public class ResellerImportLogDTO
    {

        public int Id { get; set; }

        public int WlOperatorId { get; set; }

        public DateTime Period { get; set; }

        public bool DataCleared { get; set; }

        public DateTime ImportStarted { get; set; }

        public DateTime? Imported { get; set; }

        public DateTime? Deleted { get; set; }

        public DateTime? LastNormalized { get; set; }

        public DateTime? LastAggregated { get; set; }

        public bool Migrated { get; set; }

        public DateTime? MigratedDate { get; set; }
    }
}
