using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using System.Collections;
using System.Configuration;


namespace ClaimSearchINFO
{
    #region Response 
    public class ContactDetails
    {
        public string typeOfContact { get; set; }
        public string effectiveDate { get; set; }
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string addressLine3 { get; set; }
        public string pinCode { get; set; }
        public string districtCode { get; set; }
        public string cityCode { get; set; }
        public string stateCode { get; set; }
        public string countryCode { get; set; }
        public string telephoneNumber { get; set; }
        public string mobileNumber { get; set; }
        public string faxNumber { get; set; }
        public string email1 { get; set; }
        public string email2 { get; set; }
        public string email3 { get; set; }
    }

    public class Party
    {
        public string indvOrOrg { get; set; }
        public string partyCode { get; set; }
        public string initial { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string lastName { get; set; }
        public string otherName { get; set; }
        public string businessName { get; set; }
        public string dateofBirth { get; set; }
        public string citizenshipId { get; set; }
        public string sex { get; set; }
        public string nationality { get; set; }
        public string occupation { get; set; }
        public string parentPartyCode { get; set; }
        public string effectiveDate { get; set; }
        public string company { get; set; }
        public List<ContactDetails> contactDetails { get; set; }
        public List<string> partyDetails { get; set; }
    }

    public class Relations
    {
        public string role { get; set; }
        public Party party { get; set; }
        public List<RelationAttribute> relationAttribute { get; set; }
    }
    public class RelationAttribute
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    public class Notes
    {
        public List<NoteProperty> noteproperty { get; set; }
    }
    public class NoteProperty
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    public class Documents
    {
        public List<Document> document { get; set; }
    }
    public class Document
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    public class ClaimdetailAttribute
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    public class CoverSetAttribute
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    public class RowAttributes
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    public class EntityGridRows
    {
        public List<RowAttributes> rowAttributes { get; set; }
    }
    public class EntityHeads
    {
        public string discountAmount { get; set; }
        public string discountReason { get; set; }
        public List<EntityGridRows> entityGridRows { get; set; }
    }
    public class ListOfCovers
    {
        public List<CoverSetAttribute> coverSetAttribute { get; set; }
        public List<EntityHeads> entityHeads { get; set; }
    }
    public class Columns
    {
        public string name { get; set; }
        public string value { get; set; }
        public List<Requirements> childRows { get; set; }
    }
    public class Rows
    {
        public List<Columns> columns { get; set; }
    }
    public class Requirements
    {
        public List<Rows> rows { get; set; }
    }
    public class ClaimPayment
    {
    }
    public class ClaimFollowUp
    {
    }
    public class ClaimDetail
    {
        public string claimNumber { get; set; }
        public string status { get; set; }
        public string pol_policy_number { get; set; }
        public string claimIntimationDate { get; set; }
        public string renewalFlag { get; set; }
        public string cancellationDate { get; set; }
        public string reopenIndicator { get; set; }
        public string TotalClaimedAmount { get; set; }
        public List<ClaimdetailAttribute> claimdetailAttribute { get; set; }
        public List<ListOfCovers> listOfCovers { get; set; }
        public List<ClaimPayment> claimPayment { get; set; }
        public List<Notes> notes { get; set; }
        public List<Documents> documents { get; set; }
        public List<Requirements> requirements { get; set; }
        public List<ClaimFollowUp> claimFollowUp { get; set; }
        public List<Relations> relations { get; set; }
    }

    public class Response
    {
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public string messages { get; set; }
    }
    public class getClaimRes
    {
        public ClaimDetail claimDetail { get; set; }
        public Response response { get; set; }
    }
    #endregion

    public class Searchresponse
    {
        public ClaimSerachResponse searchresponse(string Response)
        {

            getClaimRes resObj = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue }.
                Deserialize<getClaimRes>(Response);
            ClaimSerachResponse claimSearch = new ClaimSerachResponse();
            claimSearch.Response = new List<claimResponse>();

            #region Response
            claimResponse NewResponse = new claimResponse();
            NewResponse.document = new List<document>();
            string Requirement_Type = string.Empty;
            string DeductionReason = string.Empty;
            string DeductionReasonTxt = string.Empty;
            string RejectedAmountTxt = string.Empty;
            decimal Entity_DiscountAmount = 0;
            decimal RowAtt_DiscountAmount = 0;
            decimal RowAtt_DigitalTariff = 0;
            decimal RejectedAmount = 0;
            string DocName = string.Empty;

            if (resObj.claimDetail.claimNumber != null && resObj.claimDetail.claimNumber != "")
            {
                NewResponse.ClaimNumber = resObj.claimDetail.claimNumber.ToString();

            }
            if (resObj.claimDetail.pol_policy_number != null && resObj.claimDetail.pol_policy_number != "")
            {
                NewResponse.Policy_No = resObj.claimDetail.pol_policy_number.ToString();

            }
            if (resObj.claimDetail.status != null && resObj.claimDetail.status != "")
            {
                NewResponse.Status = resObj.claimDetail.status.ToString();

            }
            if (resObj.claimDetail.status != null && resObj.claimDetail.status != "")
            {
                NewResponse.Claim_SubStatus = resObj.claimDetail.status.ToString();

            }

            if (resObj.claimDetail.status != null && resObj.claimDetail.status != "")
            {
                NewResponse.Claim_Status = resObj.claimDetail.status.ToString();

            }
            if (resObj.claimDetail.TotalClaimedAmount != null && resObj.claimDetail.TotalClaimedAmount != "")
            {
                NewResponse.Claim_Amount = resObj.claimDetail.TotalClaimedAmount.ToString();
            }

            if (resObj.response.responseCode == "200")
            {

                if (resObj.claimDetail.claimdetailAttribute != null && resObj.claimDetail.claimdetailAttribute.Count > 0)
                {
                    for (int i = 0; resObj.claimDetail.claimdetailAttribute.Count > i; i++)
                    {
                        foreach (ClaimdetailAttribute x in resObj.claimDetail.claimdetailAttribute)
                        {
                            if (x.name == "Repudiation Comments")
                            {
                                NewResponse.Denial_Reason = x.value.ToString();
                            }
                            if (x.name == "Total Rejected Amount")
                            {
                                RejectedAmountTxt = x.value;
                                if (RejectedAmountTxt == null || RejectedAmountTxt == "")
                                {
                                    RejectedAmount = 0;
                                }
                                else
                                {
                                    RejectedAmount = decimal.Parse(RejectedAmountTxt);
                                }
                            }
                            if (x.name == "Total Approved Amount")
                            {
                                NewResponse.Final_Approved_Amount = x.value.ToString();

                            }
                            if (x.name == "Remarks")
                            {
                                NewResponse.Approval_Remark = x.value.ToString();

                            }
                            if (x.name == "Type of Pre-Auth Inward")
                            {
                                NewResponse.Intial_Approval = x.value.ToString();

                            }
                            if (x.name == "1st deficiency 1st Reminder date")
                            {
                                NewResponse.First_Reminder_Date = x.value.ToString();
                            }
                            if (x.name == "1st deficiency 2nd Reminder date")
                            {
                                NewResponse.Second_Reminder_Date = x.value.ToString();

                            }
                            if (x.name == "Deduction Reason")
                            {
                                NewResponse.Deduction_Reason = x.value.ToString();
                            }
                            if (x.name == "1st deficiency 3rd Reminder date")
                            {
                                NewResponse.Third_Reminder_Date = x.value.ToString();
                            }
                            if (x.name == "Query")
                            {
                                NewResponse.Discrepancy_Remark = x.value.ToString();
                            }
                            if (x.name == "1st deficiency raised date")
                            {
                                NewResponse.Deficiency_Raise_To = x.value.ToString();
                            }
                            if (x.name == "Total Approved Amount")
                            {
                                NewResponse.Approved_Amount_INR = x.value.ToString();

                            }

                            if (x.name == "Total Co pay deductible amount")
                            {
                                NewResponse.Co_payment = x.value.ToString();

                            }

                            if (x.name == "Rejection/Denial clause")
                            {
                                NewResponse.Checklist_of_Denial_Clauses = x.value.ToString();

                            }

                            if (x.name == "Deducted Amount")
                            {
                                NewResponse.Compulsory_Deduction = x.value.ToString();
                            }
                            if (x.name == "Insured Member Code")
                            {
                                NewResponse.Member_ID = x.value.ToString();

                            }

                            if (x.name == "Patient Name")
                            {
                                NewResponse.Member_Name = x.value.ToString();

                            }
                            if (x.name == "Type of Claim")
                            {
                                if (x.value == "CA")
                                {
                                    NewResponse.Claim_Type = "Cashless";
                                }
                                else if (x.value == "RI")
                                {
                                    NewResponse.Claim_Type = "Reimbursement";
                                }

                            }
                            if (x.name == "Total Rejected Amount")
                            {
                                NewResponse.Deducted_Amount = x.value.ToString();

                            }
                            if (x.name == "Total Discount")
                            {
                                NewResponse.Provider_Discount = x.value.ToString();
                            }
                            if (x.name == "Claim Reason")
                            {
                                NewResponse.Reason = x.value.ToString();
                            }
                            if (x.name == "Exhausted SI")
                            {
                                NewResponse.SumInsured_Exhausted_Amount = x.value.ToString();

                            }

                            if (x.name == "Document Received Date")
                            {
                                NewResponse.Document_Received_Date = x.value.ToString();
                            }


                            if (x.name == "Total Billed Amount")
                            {
                                NewResponse.Claim_Amount = x.value.ToString();
                            }
                            if (x.name == "Total Discount")
                            {
                                NewResponse.Discount_Amount = x.value.ToString();
                            }


                        }
                    }
                }

                if (resObj.claimDetail.listOfCovers.Count > 0)
                {
                    int i1 = 0;
                    while (resObj.claimDetail.listOfCovers.Count > i1)
                    {
                        foreach (CoverSetAttribute x in resObj.claimDetail.listOfCovers[i1].coverSetAttribute)
                        {
                            if (x.name == "Approved Amount")
                            {
                                NewResponse.Approved_Amount_INR = x.value.ToString();
                            }
                            if (x.name == "Approved Amount")
                            {
                                NewResponse.Interim_Approval_Amount = x.value.ToString();
                            }
                            if (x.name == "Cover Name")
                            {
                                NewResponse.Cover_Type = x.value.ToString();
                            }

                        }
                        i1++;
                    }
                    foreach (ListOfCovers listofcover in resObj.claimDetail.listOfCovers)
                    {
                        foreach (EntityHeads entityHead in listofcover.entityHeads)
                        {
                            if (entityHead.discountAmount != "")
                            {
                                Entity_DiscountAmount = Entity_DiscountAmount + decimal.Parse(entityHead.discountAmount);
                            }
                            NewResponse.Discount_Reason = entityHead.discountReason.ToString();

                            foreach (EntityGridRows entitygrid in entityHead.entityGridRows)
                            {
                                foreach (RowAttributes rowattribute in entitygrid.rowAttributes)
                                {

                                    if (rowattribute.name == "Digital tariff")
                                    {

                                        RowAtt_DigitalTariff = RowAtt_DigitalTariff + decimal.Parse(rowattribute.value);
                                    }
                                    if (rowattribute.name == "discountAmount")
                                    {


                                        RowAtt_DiscountAmount = RowAtt_DiscountAmount + decimal.Parse(rowattribute.value);

                                    }
                                    if (rowattribute.name == "discountReason")
                                    {
                                        NewResponse.Copay_reason = rowattribute.value.ToString();

                                    }
                                    if (rowattribute.name == "Room Type")
                                    {
                                        NewResponse.Opted_Room = rowattribute.value.ToString();
                                    }


                                    if (rowattribute.name == "Deduction Reason")
                                    {
                                        if (DeductionReason == null)
                                        {
                                            DeductionReason = rowattribute.value.ToString();
                                        }
                                        else
                                        {
                                            DeductionReasonTxt = DeductionReasonTxt + "," + rowattribute.value;
                                        }
                                        NewResponse.Deduction_Reason = "," + DeductionReasonTxt + "," + DeductionReason;

                                    }
                                }
                            }

                        }
                    }

                }
                decimal Amount = RejectedAmount - (RowAtt_DigitalTariff + Entity_DiscountAmount + RowAtt_DiscountAmount);
                NewResponse.AmountToBePaidByInsured = Amount.ToString();

                if (NewResponse.Raise_Date != null && NewResponse.Raise_Date != "")
                {
                    NewResponse.Raise_Date = resObj.claimDetail.claimIntimationDate.ToString();
                }
                else if (NewResponse.Close_Date != null && NewResponse.Close_Date != "")
                {

                    NewResponse.Close_Date = "";
                }
                else if (NewResponse.Final_Closure_Date != null && NewResponse.Final_Closure_Date != "")
                {
                    NewResponse.Final_Closure_Date = "";
                }
                else if (NewResponse.isChildClaim != null && NewResponse.isChildClaim != "")
                {
                    NewResponse.isChildClaim = "";
                }




                if (resObj.claimDetail.requirements.Count > 0)
                {
                    for (int i = 0; i < resObj.claimDetail.requirements.Count; i++)
                    {
                        if (resObj.claimDetail.requirements[i].rows != null)
                        {
                            for (int j = 0; j < resObj.claimDetail.requirements[i].rows.Count; j++)
                            {
                                if (resObj.claimDetail.requirements[i].rows[j].columns != null)
                                {
                                    for (int k = 0; k < resObj.claimDetail.requirements[i].rows[j].columns.Count; k++)
                                    {
                                        foreach (Columns x in resObj.claimDetail.requirements[i].rows[j].columns)
                                        {
                                            if (x.name == "Document Type")
                                            {


                                                if (x.value == "QUERY_LETTER")
                                                {
                                                    if (resObj.claimDetail.requirements[i].rows[j].columns[k].childRows != null)
                                                    {
                                                        for (int m = 0; m < resObj.claimDetail.requirements[i].rows[j].columns[k].childRows.Count; m++)
                                                        {
                                                            if (resObj.claimDetail.requirements[i].rows[j].columns[k].childRows[m].rows != null)
                                                            {
                                                                for (int l = 0; l < resObj.claimDetail.requirements[i].rows[j].columns[k].childRows[m].rows.Count; l++)
                                                                {

                                                                    if (resObj.claimDetail.requirements[i].rows[j].columns[k].childRows[m].rows != null)
                                                                    {
                                                                        foreach (Columns z in resObj.claimDetail.requirements[i].rows[j].columns[k].childRows[m].rows[l].columns)
                                                                        {
                                                                            if (z.name == "Document Title")
                                                                            {
                                                                                DocName = z.value.ToString();

                                                                            }
                                                                            if (z.name == "Type of Requirement")
                                                                            {

                                                                                Requirement_Type = z.value.ToString();

                                                                            }
                                                                            if (z.name == "Requirement Status")
                                                                            {
                                                                                if (z.value == "NR")
                                                                                {
                                                                                    document addDocument = new document();
                                                                                    addDocument.documentname = DocName;
                                                                                    addDocument.Requirement_Type = Requirement_Type;
                                                                                    addDocument.documentstatus = z.value.ToString();
                                                                                    NewResponse.document.Add(addDocument);
                                                                                }


                                                                            }



                                                                        }
                                                                    }

                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }


                                        }
                                    }
                                }

                            }
                        }
                    }
                }

                claimSearch.Response.Add(NewResponse);
            }

            else
            {
                NewResponse.ClaimNumber = string.Empty;
                NewResponse.Member_ID = string.Empty;
                NewResponse.Member_Name = string.Empty;
                NewResponse.Policy_No = string.Empty;
                NewResponse.Claim_SubStatus = string.Empty;
                NewResponse.Claim_Type = string.Empty;
                NewResponse.Cover_Type = string.Empty;
                NewResponse.Opted_Room = string.Empty;
                NewResponse.Claim_Amount = string.Empty;
                NewResponse.Deducted_Amount = string.Empty;
                NewResponse.Provider_Discount = string.Empty;
                NewResponse.Reason = string.Empty;
                NewResponse.Status = string.Empty;
                NewResponse.Compulsory_Deduction = string.Empty;
                NewResponse.Co_payment = string.Empty;
                NewResponse.Copay_reason = string.Empty;
                NewResponse.SumInsured_Exhausted_Amount = string.Empty;
                NewResponse.Approved_Amount_INR = string.Empty;
                NewResponse.Checklist_of_Denial_Clauses = string.Empty;
                NewResponse.Intial_Approval = string.Empty;
                NewResponse.Interim_Approval_Amount = string.Empty;
                NewResponse.Final_Approved_Amount = string.Empty;
                NewResponse.Approval_Remark = string.Empty;
                NewResponse.Deficiency_Raise_To = string.Empty;
                NewResponse.Raise_Date = string.Empty;
                NewResponse.Document_Received_Date = string.Empty;
                NewResponse.Close_Date = string.Empty;
                NewResponse.Claim_Status = string.Empty;
                NewResponse.First_Reminder_Date = string.Empty;
                NewResponse.Second_Reminder_Date = string.Empty;
                NewResponse.Third_Reminder_Date = string.Empty;
                NewResponse.Final_Closure_Date = string.Empty;
                NewResponse.Discrepancy_Remark = string.Empty;
                NewResponse.isChildClaim = string.Empty;
                NewResponse.Deduction_Reason = string.Empty;
                NewResponse.Discount_Reason = string.Empty;
                NewResponse.Discount_Amount = string.Empty;
                NewResponse.UTR_Number = string.Empty;
                NewResponse.Denial_Reason = string.Empty;
                NewResponse.AmountToBePaidByInsured = string.Empty;
                claimSearch.Response.Add(NewResponse);
            }
            #endregion

            return claimSearch;
        }
    }
    public class claimResponse
    {
        public string ClaimNumber { get; set; }
        public string Member_ID { get; set; }
        public string Member_Name { get; set; }
        public string Policy_No { get; set; }
        public string Claim_SubStatus { get; set; }
        public string Claim_Type { get; set; }
        public string Cover_Type { get; set; }
        public string Opted_Room { get; set; }
        public string Claim_Amount { get; set; }
        public string Deducted_Amount { get; set; }
        public string Provider_Discount { get; set; }
        public string Reason { get; set; }
        public string Status { get; set; }

        public string Compulsory_Deduction { get; set; }
        public string Co_payment { get; set; }
        public string Copay_reason { get; set; }
        public string SumInsured_Exhausted_Amount { get; set; }
        public string Approved_Amount_INR { get; set; }
        public string Checklist_of_Denial_Clauses { get; set; }
        public string Intial_Approval { get; set; }
        public string Interim_Approval_Amount { get; set; }
        public string Final_Approved_Amount { get; set; }
        public string Approval_Remark { get; set; }
        public string Deficiency_Raise_To { get; set; }
        public string Raise_Date { get; set; }
        public string Document_Received_Date { get; set; }
        public string Close_Date { get; set; }
        public string Claim_Status { get; set; }

        public string First_Reminder_Date { get; set; }
        public string Second_Reminder_Date { get; set; }
        public string Third_Reminder_Date { get; set; }
        public string Final_Closure_Date { get; set; }
        public string Discrepancy_Remark { get; set; }
        public string isChildClaim { get; set; }
        public string Deduction_Reason { get; set; }
        public string Discount_Reason { get; set; }
        public string Discount_Amount { get; set; }
        public string UTR_Number { get; set; }
        public string Denial_Reason { get; set; }

        public string AmountToBePaidByInsured { get; set; }
        public List<document> document { get; set; }



    }

    public class document
    {
        public string documentname { get; set; }
        public string documentstatus { get; set; }
        public string Requirement_Type { get; set; }
    }

    public class ClaimSerachResponse

    {
        public List<claimResponse> Response { get; set; }
    }

    #region Request
    public class Request
    {
        public string claimNumber { get; set; }


    }
    #endregion

    #region Interface 
    [ServiceContract]
    public interface IService1
    {
        [OperationContract]
        [WebInvoke(UriTemplate = "/ESB_claimsearch", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST")]
        ClaimSerachResponse claimsearch(Request req);

    }
    #endregion

    public class Service1 : IService1
    {
        public ClaimSerachResponse claimsearch(Request req)
        {
            string jsonReq = string.Empty;
            string jsonRes = string.Empty;
            String claimnumber = req.claimNumber.ToString();
            ClaimSerachResponse claimSearchResponse = new ClaimSerachResponse();
            string sResponse = string.Empty;
            DAL dLayer = new DAL();
            Hashtable htParam = new Hashtable();
            APIRequest aPI = new APIRequest();
            Searchresponse searchres = new Searchresponse();

            String uri = ConfigurationManager.AppSettings["ClaimsApiGetClaim"] + Uri.EscapeDataString(claimnumber);
            jsonReq = new JavaScriptSerializer().Serialize(req);
            htParam.Clear();
            htParam.Add("@RequestUri", WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.ToString());
            htParam.Add("@RequestMessage", jsonReq.ToString());
            int ID = dLayer.execute_sprc_with_return("sp_TPA_InsertServiceLog", htParam);
            htParam.Clear();
            htParam.Add("@RequestUri", uri.ToString());
            htParam.Add("@RequestMessage", "");
            int ID1 = dLayer.execute_sprc_with_return("sp_TPA_InsertServiceLog", htParam);
            aPI.callApi(uri, ref sResponse);
            sResponse = sResponse.Replace("200_", "");
            claimSearchResponse = searchres.searchresponse(sResponse);
            jsonRes = new JavaScriptSerializer().Serialize(claimSearchResponse);
            htParam.Clear();
            htParam.Add("@Id", ID);
            htParam.Add("@ResMessage", jsonRes);
            dLayer.execute_sprc("SP_UpdateLogs", htParam);
            htParam.Clear();
            htParam.Add("@Id", ID1);
            htParam.Add("@ResMessage", sResponse);
            dLayer.execute_sprc("SP_UpdateLogs", htParam);

            return claimSearchResponse;
        }


    }
}
