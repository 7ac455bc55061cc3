/*
 * Stores one survey entry: the company, phone number, department and agent, the question and
 * answer as ints, and a Date.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class PhoneSurveyDTO
    {
        public int SurveyID { get; set; }
        public int Company { get; set; }
        public string PhoneNumber { get; set; }
        public string Department { get; set; }
        public string Agent { get; set; }
        public int Question { get; set; }
        public int Answer { get; set; }
        public DateTime Date { get; set; }
    }
}
