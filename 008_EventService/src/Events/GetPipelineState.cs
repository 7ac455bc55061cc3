/*
 * Replyable broadcast that names a pipeline by its input and output types, with State and
 * MachineName fields.
 */
using EventService.Pipeline;
using System;

namespace EventService.Events
{
    public class GetPipelineState : ReplyableBroadcastEvent
    {
        public GetPipelineState() { }
        public GetPipelineState(Type input, Type output)
        {
            // Example: types Foo and Bar give "Foo -> Bar", with spaces around the arrow.
            this.PipelineIdentifier = input.Name + " -> " + output.Name;
        }
        public GetPipelineState(string inName, string outName)
        {
            this.PipelineIdentifier = inName + " -> " + outName;
        }
        public string PipelineIdentifier { get; set; }
        public PipelineState State { get; set; }
        public string MachineName { get; set; }
    }
}
