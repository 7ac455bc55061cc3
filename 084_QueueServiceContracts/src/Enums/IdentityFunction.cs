/*
 * Lists numeric permission codes for queue, overflow-rule, whitelabel and queue-member actions.
 * Every value is set explicitly, and they are not in declaration order. Most actions pair a plain
 * code with an _Other code one higher. The two History pairs differ by two and interleave, as
 * 10260, 10261, 10262 and 10263 show.
 */
namespace QueueService.Contracts.Enums
{
    public enum IdentityFunction
    {
        QueueService_Queue_Get = 10270,
        QueueService_Queue_Get_Other = 10271,
        QueueService_Queue_Create = 10272,
        QueueService_Queue_Create_Other = 10273,
        QueueService_Queue_Edit = 10274,
        QueueService_Queue_Edit_Other = 10275,
        QueueService_Queue_Delete = 10276,
        QueueService_Queue_Delete_Other = 10277,
        QueueService_Queue_History = 10260,
        QueueService_Queue_History_Other = 10262,
        /// <summary>
        /// The OtherCompanies and Whitelabel_Other codes stand alone, outside any pair.
        /// </summary>
        QueueService_Queue_OtherCompanies = 10485,
        QueueService_QueueOverflowRule_Get = 10278,
        QueueService_QueueOverflowRule_Get_Other = 10279,
        QueueService_QueueOverflowRule_Create = 10280,
        QueueService_QueueOverflowRule_Create_Other = 10281,
        QueueService_QueueOverflowRule_Edit = 10282,
        QueueService_QueueOverflowRule_Edit_Other = 10283,
        QueueService_QueueOverflowRule_Delete = 10284,
        QueueService_QueueOverflowRule_Delete_Other = 10285,
        QueueService_QueueOverflowRule_History = 10261,
        QueueService_QueueOverflowRule_History_Other = 10263,
        QueueService_QueueOverflowRule_OtherCompanies = 10487,
        QueueService_Whitelabel_Other = 10486,
        QueueService_QueueMember_AddMember = 10517,
        QueueService_QueueMember_AddMember_Other = 10518,
        QueueService_QueueMember_RemoveMember = 10524,
        QueueService_QueueMember_RemoveMember_Other = 10525,
    }
}
