/*
 * One row of a pipeline state report, giving the piece identifier, the machine that hosts it, and
 * that piece's state.
 */
using System.Diagnostics;

namespace EventService.Pipeline
{
    [DebuggerDisplay("[{MachineName}]{Identifier}: {State}")]
    public class PieceInformation
    {
        public string Identifier { get; set; }
        public string MachineName { get; set; }
        public PipelineState State { get; set; }
    }
}
