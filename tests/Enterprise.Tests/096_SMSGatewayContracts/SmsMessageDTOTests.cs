/*
 * Checks that constructing SmsMessageDTO gives each instance a non-empty BatchID, and that two
 * instances created back to back get different ones.
 */
using System;
using SMSGateway.Contracts.DTOs;
using Xunit;

namespace Enterprise.Tests.SMSGatewayTests
{
    public class SmsMessageDTOTests
    {
        [Fact]
        public void Each_new_message_gets_its_own_batch_id()
        {
            var first = new SmsMessageDTO();
            var second = new SmsMessageDTO();

            Assert.NotEqual(Guid.Empty, first.BatchID);
            Assert.NotEqual(first.BatchID, second.BatchID);
        }
    }
}
