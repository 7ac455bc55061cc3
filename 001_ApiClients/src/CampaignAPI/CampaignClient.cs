/*
 * Wraps the ERP campaign endpoints at the address in the "ErpURL" setting. It loads and saves bulk
 * e-mail campaigns, queues mail, records and lists sent and unsent recipients, lists recipient
 * lists and sends a test mail. Each public method builds erpUrl + "/" + a relative path, sends one
 * GET or a JSON POST, and decodes the reply. Failures are handled in three ways. The POST wrappers
 * copy status and reason into a ResponseResultDTO and read the body only on success. The recipient
 * GETs read the body whatever the status. SendTestQmail throws through GetResponse.
 */
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;
using ErpService.Contracts.DTO;
using System.Text.Json;

namespace ApiClients.CampaignAPI
{
    public class CampaignClient: ICampaignClient
    {
        private readonly HttpClient httpClient;
        private readonly string erpUrl;
        /// <summary>
        /// Relative endpoint paths; each is appended to erpUrl after a slash, so they must not
        /// start with one.
        /// </summary>
        private readonly string getcampaign = "api/Campaign/LoadCampaign";
        private readonly string updatecampaign = "api/Campaign/CreateOrUpdateCampaign";
        private readonly string sendemails = "api/Campaign/QueueBulkMail";
        private readonly string saverecipientsnotsent = "api/Campaign/SaveRecipientsToSend";
        private readonly string deletesavedunsentrecipients = "api/Campaign/DeleteSavedUnsentRecipients";
        private readonly string getreceipients = "api/Campaign/GetRecipientsAlreadySent";
        private readonly string getrecipientsnotsent = "api/Campaign/GetRecipientsNotSent";
        public CampaignClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            erpUrl = configuration["ErpURL"];
        }
        public async Task<BulkEmailCampaignDTO> GetCampaign(int campaignID)
        {
            string requestURI = $"{erpUrl}/{getcampaign}?campaignID={campaignID}";
            HttpResponseMessage response = await httpClient.GetAsync(requestURI);
            if(response.IsSuccessStatusCode)
            {
                var responsecontent = await response.Content.ReadFromJsonAsync<BulkEmailCampaignDTO>();
                return responsecontent;
            }
            // A failed status is not reported separately: the error body is also parsed as
            // BulkEmailCampaignDTO, and a body that cannot be read as that JSON makes the read
            // throw.
            var exceptioncontent = response.Content.ReadFromJsonAsync<BulkEmailCampaignDTO>();
            return await exceptioncontent;
        }
        public async Task<int> CreateOrUpdateCampaign(BulkEmailCampaignDTO bulkEmailCampaign)
        {
            var requestURI = $"{erpUrl}/{updatecampaign}";
            var response = await httpClient.PostAsJsonAsync(requestURI,bulkEmailCampaign);
            // Status and reason are collected here, but only Result is returned below. A failed
            // request therefore gives the caller Result as it stood before assignment, with no
            // sign of the failure.
            ResponseResultDTO<int> result = new ResponseResultDTO<int>
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<int>();
                result.Result = responseContent;
            }
            return result.Result;
        }
        /// <summary>
        /// Wraps the campaign ID and recipients in a BulkEmailCampaignDetailsDTO and posts it to
        /// the QueueBulkMail path. Result holds the body's bool only on success, while StatusCode
        /// and Message show why a call failed.
        /// </summary>
        public async Task<ResponseResultDTO<bool>> SendBulkMail(int campaignID, List<BulkEmailRecipientDTO> receipients)
        {
            BulkEmailCampaignDetailsDTO campaignDetails = new BulkEmailCampaignDetailsDTO
            {
                CampaignID = campaignID,
                Receipients = receipients
            };
            var requestURI = $"{erpUrl}/{sendemails}";
            var response = await httpClient.PostAsJsonAsync(requestURI, campaignDetails);
           ResponseResultDTO<bool> result = new ResponseResultDTO<bool>
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<bool>();
                result.Result = responseContent;
            }
            return result;
        }
        /// <summary>
        /// Same request shape and result handling as SendBulkMail, against the SaveRecipientsToSend
        /// path.
        /// </summary>
        public async Task<ResponseResultDTO<bool>> SaveRecipientsToSend(int campaignID,List<BulkEmailRecipientDTO> recipients)
        {
            BulkEmailCampaignDetailsDTO campaignDetails = new BulkEmailCampaignDetailsDTO
            {
                CampaignID = campaignID,
                Receipients = recipients
            };
            var requestURI = $"{erpUrl}/{saverecipientsnotsent}";
            var response = await httpClient.PostAsJsonAsync(requestURI, campaignDetails);
            ResponseResultDTO<bool> result = new ResponseResultDTO<bool>
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<bool>();
                result.Result = responseContent;
            }
            return result;
        }
        /// <summary>
        /// Also a POST with the campaign and recipient list in the body, not an HTTP DELETE; the
        /// result handling matches SendBulkMail.
        /// </summary>
        public async Task<ResponseResultDTO<bool>> DeleteSavedUnsentRecipients(int campaignID, List<BulkEmailRecipientDTO> recipients)
        {
            BulkEmailCampaignDetailsDTO campaignDetails = new BulkEmailCampaignDetailsDTO
            {
                CampaignID = campaignID,
                Receipients = recipients
            };
            var requestURI = $"{erpUrl}/{deletesavedunsentrecipients}";
            var response = await httpClient.PostAsJsonAsync(requestURI, campaignDetails);
            ResponseResultDTO<bool> result = new ResponseResultDTO<bool>
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<bool>();
                result.Result = responseContent;
            }
            return result;
        }
        public async Task<List<BulkEmailRecipientDTO>> GetNotSentRecipients(int campaignID)
        {
            string requestURI = $"{erpUrl}/{getrecipientsnotsent}?campaignID={campaignID}";
            var response = await httpClient.GetAsync(requestURI);
            // The body is read whatever the status, so an error reply either deserializes into a
            // list or makes ReadFromJsonAsync throw.
            var responsecontent = await response.Content.ReadFromJsonAsync<List<BulkEmailRecipientDTO>>();
            return responsecontent;
        }
        /// <summary>
        /// Same as GetNotSentRecipients, but against the GetRecipientsAlreadySent path held in
        /// getreceipients.
        /// </summary>
        public async Task<List<BulkEmailRecipientDTO>> GetAlreadySentRecipients(int campaignID)
        {
            string requestURI = $"{erpUrl}/{getreceipients}?campaignID={campaignID}";
            var response = await httpClient.GetAsync(requestURI);
            var responsecontent = await response.Content.ReadFromJsonAsync<List<BulkEmailRecipientDTO>>();
            return responsecontent;
        }

        /// <summary>
        /// Each pair in the reply keys a list of RecipientListDTO by a string; as with the other
        /// recipient reads, the status is not checked.
        /// </summary>
        public async Task<List<KeyValuePair<string,List<RecipientListDTO>>>> GetRecipientLists()
        {
            const string getRecipientLists = "api/Campaign/GetRecipientLists";
            var response = await httpClient.GetAsync(erpUrl + "/" + getRecipientLists);
            var responsecontent = await response.Content.ReadFromJsonAsync<List<KeyValuePair<string,List<RecipientListDTO>>>>();
            return responsecontent;
        }

        /// <summary>
        /// Sends one fixed test mail from emailfrom to emailTo through the Qmail endpoint. The two
        /// addresses are the only values that change between calls.
        /// </summary>
        public async Task<ErpResponseDTO<int>> SendTestQmail(string emailfrom, string emailTo)
        {
            List<TagDTO> tags = new List<TagDTO>
            {
                            new TagDTO("Name", "mobile.Name"),
                            new TagDTO("InvoiceText", "invoice.InvoiceText"),
                            new TagDTO("Mobile", "mobile.MobileNumber"),
                            new TagDTO("Number", "mobile.MobileNumber"),
                            new TagDTO("ExportOperator5", "porting.ExportOperator"),
                            new TagDTO("ExportConfirmedDate", "GetFormatedDate(porting.ExportConfirmedDate)"),
                            new TagDTO("PortingDate", "GetFormatedDate(porting.ExportConfirmedDate)"),
                            new TagDTO("PortDate", "GetFormatedDate(porting.PortDate)"),
                            new TagDTO("CurrentDate", "GetFormatedDate(DateTime.Today)"),
                            new TagDTO("Kundenr", "accountNumber?.ToString()"),
                            new TagDTO("PIN1", "simCard.PIN1"),
                            new TagDTO("Address", "Address")
             };
            // This replaces the list built above, so only this single tag reaches the request. It
            // pairs the <%CompanyID%> placeholder in the body with the same value set in
            // CompanyID.
            tags = new List<TagDTO>
            { new TagDTO("CompanyID",  "2776")
              
            };
            // CompanyID, WLOperatorID, RecID and QMailSenderID are constants here, not arguments.
            QMailDTO qMailDTO = new QMailDTO
            {
                EmailTo = emailTo,
                EmailFrom = emailfrom,
                CompanyID = 2776,
                EmailBody = "Test sent to company with id : <%CompanyID%> ",
                Name="Email Test",
                WLOperatorID=1,
                IsHtml=true,
                RecID=15,
                QMailSenderID=3,
                Tags=tags
            };
            var requestURI = $"{erpUrl}/api/Qmail/SendQmail";
            var response = await httpClient.PostAsJsonAsync(requestURI, qMailDTO);
            var responseContent=await GetResponse<ErpResponseDTO<int>>(response);
            return responseContent;
        }
        /// <summary>
        /// Throws HttpRequestException on a failed status, then deserializes the body with
        /// Newtonsoft.Json rather than System.Text.Json.
        /// </summary>
        protected async Task<T> GetResponse<T>(HttpResponseMessage response)
        {
            response.EnsureSuccessStatusCode();
            var jsonString = await response.Content.ReadAsStringAsync();
            T seriliazedResult = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jsonString);

            // A body that decodes to null, such as the JSON literal null, is read again as a
            // serialized Exception and thrown if that gives an object; otherwise null is returned.
            // For a value type T this check is never true.
            if (seriliazedResult == null)
            {
                var exception = Newtonsoft.Json.JsonConvert.DeserializeObject<Exception>(jsonString);
                if (exception != null) { throw exception; }
            }

            return seriliazedResult;
        }
    }
}
