/*
 * Replyable broadcast that asks pipelines to switch to a given PipelineState.
 */
using System;
using EventService.Pipeline;

namespace EventService.Events
{
    public class ChangePipelineState : ReplyableBroadcastEvent
    {
        /// <summary>
        /// The parameterless constructor satisfies the new() constraint and XmlSerializer.
        /// </summary>
        public ChangePipelineState() { }

        public ChangePipelineState(Type input, Type output, PipelineState state)
        {
            // Example: types Foo and Bar give "Foo->Bar", with no spaces.
            this.PipelineIdentifier = input.Name + "->" + output.Name;
            this.State = state;
        }
        public ChangePipelineState(string identifier, PipelineState state)
        {
            this.State = state;
            this.PipelineIdentifier = identifier;
        }
        public string MachineName { get; set; }
        public string PipelineIdentifier { get; set; }
        public PipelineState State { get; set; }
    }
}
