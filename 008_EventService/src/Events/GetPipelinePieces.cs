/*
 * Replyable broadcast that carries a list of pipeline piece descriptions.
 */
using EventService.Pipeline;
using System.Collections.Generic;

namespace EventService.Events
{
    public class GetPipelinePieces : ReplyableBroadcastEvent
    {
        public List<PieceInformation> Pieces { get; set; }
    }
}
