/*
 * Exposes a premise application to its host through a license check at startup, fixed answers for
 * authentication and access control, and a long set of methods marked SisPremiseCallable. Each
 * callable method passes its arguments, in declared order, to the inherited CallVfpMethod under a
 * named remote method, then returns one field of the typed result. The argument order in each call
 * is the contract with the named remote method, so reordering parameters changes what the remote
 * side receives. A few calls append the inherited ProductSno or ProductCode as a final argument.
 * Only the two internet-state handlers catch exceptions; OnSisAppInit throws on a missing license,
 * and a failure inside CallVfpMethod elsewhere reaches the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using UBS.SIS.Premise;
using UBS.Phoenix.License;
using SisPremiseAppHRMS.Core;


namespace SisPremiseAppHRMS
{
    /// <summary>
    /// Derives from ClassicPremiseApp and keeps no fields of its own, so every call depends only on
    /// its arguments and on inherited members such as ProductSno, ProductCode and CallVfpMethod.
    /// </summary>
    public class SisPremiseAppHRMS : ClassicPremiseApp
    {
        public override string DisplayName
        {
            get
            {
                return "Test Sis App";
            }
        }
        /// <summary>
        /// Supplies the base class with a fixed COM type name through this protected override.
        /// </summary>
        protected override string VfpComType { get { return "PaySageConnect.sagepay"; } }
      
       /// <summary>
       /// Authentication is demanded, but both Authenticate overloads below accept any credentials,
       /// so this flag gates on a check that always succeeds.
       /// </summary>
       public override bool RequireAuthentication
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Runs the license check first and only then changes process state, so a failed check
        /// leaves the current directory as it was.
        /// </summary>
        public override SisAppInitResult OnSisAppInit()
        {
            // The license client is pointed at a fixed local host and port rather than a
            // configured one.
            License license = new License("127.0.0.1", 8900);

            var li = license.LoadInfo(ProductSku.Family.SAGE300ERP);
            // A null from LoadInfo means no license for that product family was returned; the
            // MethodErrorException with code -1 stops initialisation before a result is built.
            if (li == null)
            {
                throw new MethodErrorException(-1, "No valid license found.");
            }

            // Resets the process-wide current directory to the folder holding this assembly, so
            // later relative file paths resolve there instead of the host's start folder; this
            // affects every other component in the same process.
            System.Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            UBS.SIS.Premise.Log.LogDebug("[SisPremiseApp] Set current directory to {0}", System.Environment.CurrentDirectory);
            SisAppInitResult result = new SisAppInitResult();
            result.LicenseInfo = li;
            result.Version = new Version(1, 0, 0, 0);
            return result;
           
        }


        /// <summary>
        /// Holds a host name and port pair as plain settable properties with no validation.
        /// </summary>
        private class FoxproInitResult
        {
            public string Host { get; set; }
            public int Port { get; set; }
        }
        public class PremiseUserInfo
        {
            public int SageUserId { get; set; }
            public string email { get; set; }
            public bool UserStatus { get; set; }
            public string MobileNumber { get; set; }
            public string GivenName { get; set; }
            public string FamilyName { get; set; }
            public List<string> CompanyIdList { get; set; }
        }
        public class PremiseCompanyInfo
        {
            public string CompanyId { get; set; }
            public string AdminPath { get; set; }
            public string CompanyName { get; set; }
            public string CompanyLogo { get; set; }
            public string RegNum { get; set; }
        }
        /// <summary>
        /// Bundles user and company lists; both properties are auto-properties, so they stay null
        /// until assigned.
        /// </summary>
        public class SyncPremiseData
        {
            public List<PremiseUserInfo> PremiseUserInfoList { get; set; }
            public List<PremiseCompanyInfo> PremiseCompanyInfoList { get; set; }
        }

        /// <summary>
        /// Returns a boxed true for any username and password, including null or empty strings.
        /// </summary>
        public override object Authenticate(string username, string password)
        {
            return true;
        }

        /// <summary>
        /// Same as the two-argument overload: any combination of credentials, company and caller
        /// yields true.
        /// </summary>
        public override object Authenticate(string username, string password, string companyid, string callerMethod)
        {
            return true;
        }
        /// <summary>
        /// Grants every access type for any token, including a null token.
        /// </summary>
        public override bool VerifyAccessControl(SisControlAccessType accessType, object accessToken)
        {
            return true;
        }
        /// <summary>
        /// Forwards the connect event to the remote method and turns any exception into an error
        /// response rather than letting it reach the host.
        /// </summary>
        [SisPremiseCallable]
        public override PremiseApp.APIResponse OnInternetConnected()
        {
            // This instance is returned only when CallVfpMethod throws, because on success it is
            // replaced by the remote result.
            PremiseApp.APIResponse response = new PremiseApp.APIResponse();

            try
            {
                // ProductSno is appended as the sole argument so the remote side receives the
                // product serial.
                response = this.CallVfpMethod<PremiseApp.APIResponse>("OnInternetConnected", ProductSno);
                return response;
            }
            catch (Exception ex)
            {
                // The fixed code -999 marks a local exception; the message and stack trace are
                // joined by a newline into Message.
                response.Result = -999;
                response.Message = ex.Message + "\n" + ex.StackTrace;
                return response;
            }

        }

        /// <summary>
        /// Mirrors OnInternetConnected, with the same -999 error response on any exception.
        /// </summary>
        [SisPremiseCallable]
        public override PremiseApp.APIResponse OnInternetDisconnected()
        {
            PremiseApp.APIResponse response = new PremiseApp.APIResponse();

            try
            {
                response = this.CallVfpMethod<PremiseApp.APIResponse>("OnInternetDisconnected", ProductSno);
                return response;
            }
            catch (Exception ex)
            {
                response.Result = -999;
                response.Message = ex.Message + "\n" + ex.StackTrace;
                return response;
            }

        }

        /// <summary>
        /// Returns a new empty list on each call, never null.
        /// </summary>
        public override List<SisUserInfo> GetSisUserList()
        {
            List<SisUserInfo> resultlist = new List<SisUserInfo>();
            return resultlist;
        }

        [SisPremiseCallable]
        public List<CompanyInfo> GetActiveCompanyList(string username, string password)
        {
            // Calls the remote GetCompanyList with no arguments and returns its CompanyList
            // unchanged.
            var result = CallVfpMethod<GetCompanyListResult>("GetCompanyList");
            return result.CompanyList;
        }

        [SisPremiseCallable]
        public SisAppSession InitSisAppSession(string args)
        {
            // AppId and Version are fixed strings; only the company list comes from the remote
            // side, fetched the same way as GetActiveCompanyList.
            SisAppSession InitSisAppSession1 = new SisAppSession();
            InitSisAppSession1.AppId = "SUBSPAY";
            InitSisAppSession1.Version = "Version 9";
            InitSisAppSession1.CompanyList = CallVfpMethod<GetCompanyListResult>("GetCompanyList").CompanyList;
            return InitSisAppSession1;
        }

        [SisPremiseCallable]
        public string GetApprovingManager(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // Returns the ManagerName field of the result as given.
            var result = CallVfpMethod<ApprovingManagerResult>("GetApprovingManager",
                tcDataLoc, tcCompany, tcUserName);
            return result.ManagerName;
        }

        [SisPremiseCallable]
        public decimal GetNumberOfDays(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcSection)
        {
            // Dates are passed as unparsed strings, so their format is whatever ApplyLeaveCount
            // accepts; the decimal LeaveCount is returned without rounding.
            var result = CallVfpMethod<NoOfLeaveDays>("ApplyLeaveCount", tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcSection);
            return result.LeaveCount;
        }

        [SisPremiseCallable]
        public bool GetValidationList(string tcCompany, string tcDataLoc, string tcUserName, string tcPass)
        {
            // The if/return pair yields exactly the Authenticated flag.
            var result = CallVfpMethod<ValidateUserResult>("CheckLogin",
                tcCompany, tcDataLoc, tcUserName, tcPass);
            if (result.Authenticated == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public bool CheckNotificationValue(string tcDataLoc, string tcCompany, string tcUserName)
        {
            var result = CallVfpMethod<CheckNotification>("CheckNotification",
                tcDataLoc, tcCompany, tcUserName);
            // Returns the NotAuthenticated flag as is: true when the remote sets it true, false
            // otherwise.
            if (result.NotAuthenticated == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public bool ApplyLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcReason, string tcRemarks, string tcDays, string tcSection)
        {
            // tcDays is forwarded as a string and not computed here; the result is the
            // LeaveApplied flag.
            var result = CallVfpMethod<TableUpdatedResult>("ApplyLeave",
              tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcReason, tcRemarks, tcDays, tcSection);
            return result.LeaveApplied;
        }

        [SisPremiseCallable]
        public bool GetValidationDate(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcReason, string tcRemarks)
        {
            // Calls ApplyLeaveValidation and returns the LeaveAuthenticate flag unchanged.
            var result = CallVfpMethod<ValidateLeaveDateResult>("ApplyLeaveValidation",
                tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcReason, tcRemarks);
            if (result.LeaveAuthenticate == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public List<PayslipListInfo> GetPayrollList(string tcDataLoc, string tcCompany, string tcUserName, string tcPay, string tcMonth)
        {
            // ProductCode is appended after tcMonth as a sixth argument.
            var result = CallVfpMethod<GetPayslipListResult>("GetPaySlip",
                    tcDataLoc, tcCompany, tcUserName, tcPay, tcMonth, ProductCode);
            return result.PaySlipList;
        }

        [SisPremiseCallable]
        public List<GetLeaveTypeList> GetLeaveTypeList(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // The remote method name here is the literal GetLeaveTypeListResult, not
            // GetLeaveTypeList.
            var result = CallVfpMethod<GetLeaveTypeListResult>("GetLeaveTypeListResult",
                tcDataLoc, tcCompany, tcUserName);
            return result.LeaveTypeList;
        }

        [SisPremiseCallable]
        public List<GetEmployeeInfo> GetEmployeeInfo(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // ProductCode is appended after the user name.
            var result = CallVfpMethod<GetEmployeeInfoResult>("GetEmployeeDetail",
                    tcDataLoc, tcCompany, tcUserName, ProductCode);
            return result.EmployeeInfo;
        }

        [SisPremiseCallable]
        public List<GetUserList> GetUserList(string tcDataLoc)
        {
            // Only the data location is passed, with no company or user filter.
            var result = CallVfpMethod<GetUserListResult>("GetUserList", tcDataLoc);
            return result.UserList;

        }

        [SisPremiseCallable]
        public List<GetLeaveApprovalHOD> GetLeaveForApprovalListHOD(string tcDataLoc, string tcCompany, string tcUserName, string tcSort, string tcAD, string tcRangeFrom, string tcRangeTo)
        {
            // Sort key and direction come before the range bounds in this call.
            var result = CallVfpMethod<GetLeaveApprovalHODResult>("GetPendingApprovalHOD",
                tcDataLoc, tcCompany, tcUserName, tcSort, tcAD, tcRangeFrom, tcRangeTo);
            return result.LeaveForApprovalHOD;
        }

        [SisPremiseCallable]
        public List<GetLeaveForApprovalList> GetLeaveForApprovalList(string tcDataLoc, string tcCompany, string tcUserName, string tcSort, string tcAD)
        {
            // Same as the HOD variant but without range bounds.
            var result = CallVfpMethod<GetLeaveForApprovalResult>("GetPendingApproval",
                tcDataLoc, tcCompany, tcUserName, tcSort, tcAD);
            return result.LeaveForApproval;
        }

        [SisPremiseCallable]
        public List<GetLeaveHistoryList> GetLeaveHistoryList(string tcDataLoc, string tcCompany, string tcUserName, string tcRangeFrom, string tcRangeTo, string tcSort, string tcAD)
        {
            // Unlike the HOD call, the range bounds come before the sort key and direction here.
            var result = CallVfpMethod<GetLeaveHistoryListResult>("GetLeaveHistory",
                tcDataLoc, tcCompany, tcUserName, tcRangeFrom, tcRangeTo, tcSort, tcAD);
            return result.LeaveHistoryList;
        }

        [SisPremiseCallable]
        public List<GetApproveLeaveList> GetApprovedList(string tcDataLoc, string tcCompany, string tcUserName, string tcEmpno, string tcMonth, string tcSort, string tcAD)
        {
            // Filters by employee number and month, then sort key and direction, in that order.
            var result = CallVfpMethod<GetApproveLeaveListResult>("GetApprovedLeave",
                tcDataLoc, tcCompany, tcUserName, tcEmpno, tcMonth, tcSort, tcAD);
            return result.ApprovedLeave;
        }


        [SisPremiseCallable]
        public List<GetLeaveEditList> GetLeaveEditList(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcSection, string tcEmpno)
        {
            // The employee number is the last argument, after the section.
            var result = CallVfpMethod<GetLeaveEditListResult>("GetDataToEdit",
                tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcSection, tcEmpno);
            return result.EditLeaveList;
        }

        [SisPremiseCallable]
        public bool DoEditCancelLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcReason, string tcRemarks, string tcDays, string tcSection, string tcTranType, string tcEmpNo, string tcOriginalDateFrom, string tcOriginalLeaveType, string tcOriginalSection)
        {
            // Fifteen arguments: the new leave values first, then transaction type and employee
            // number, then the original date, leave type and section that identify the record
            // being edited or cancelled.
            var result = CallVfpMethod<LeaveEditResult>("EditCancelLeave",
                tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcReason, tcRemarks, tcDays, tcSection, tcTranType, tcEmpNo,tcOriginalDateFrom, tcOriginalLeaveType, tcOriginalSection);
            return result.LeaveEdited;
        }

        [SisPremiseCallable]
        public bool ApproveLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo,string tcSection,string tcEmpno )
        {
            // Returns the LeaveApproved flag as given.
            var result = CallVfpMethod<ApproveLeaveResult>("ApproveLeave",
                tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcSection, tcEmpno);
            return result.LeaveApproved;
        }
        [SisPremiseCallable]
        public List<GetEmailLeaveApp> GetEmailLeaveAppList(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo)
        {
            // Calls SendLeaveAcknowledgement and returns its LeaveAcknowledgement list.
            var result = CallVfpMethod<GetEmailLeaveAppResult>("SendLeaveAcknowledgement",
                tcDataLoc, tcCompany,tcUserName,tcDateFrom,tcDateTo);
            return result.LeaveAcknowledgement;
        }

        [SisPremiseCallable]
        public List<GetEmailLeavePending> GetEmailLeavePending(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo, string tcLink)
        {
            // tcLink is the only extra argument compared with the acknowledgement call.
            var result = CallVfpMethod<GetEmailLeavePendingResult>("SendPendingApproval",
                tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo, tcLink);
            return result.LeavePendingAcknowledgement;
        }

        [SisPremiseCallable]
        public List<GetEmailLeaveCancelled> GetEmailCancelled(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo)
        {
            // Returns the LeaveCanceledAcknowledgement list from SendCancelLeaveAcknowledgement.
            var result = CallVfpMethod<GetEmailLeaveCancelledResult>("SendCancelLeaveAcknowledgement",
                tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo);
            return result.LeaveCanceledAcknowledgement;
        }

        [SisPremiseCallable]
        public List<GetEmailLeaveApproved> GetEmailApproved(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo, string tcEmpNo)
        {
            // The employee number is appended after the date range.
            var result = CallVfpMethod<GetEmailLeaveApprovedResult>("SendLeaveApprovedAcknowledgement",
                tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo, tcEmpNo);
            return result.LeaveApprovedAcknowledgement;
        }
        [SisPremiseCallable]
        public List<GetEmailLeaveRejected> GetEmailRejected(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo, string tcEmpNo)
        {
            // Same argument shape as GetEmailApproved, against SendLeaveRejectedAcknowledgement.
            var result = CallVfpMethod<GetEmailLeaveRejectedResult>("SendLeaveRejectedAcknowledgement",
                tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo, tcEmpNo);
            return result.LeaveRejectedAcknowledgement;
        }


        [SisPremiseCallable]
        public List<GetDepartmentList> GetDepartmentList(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // The remote method is named DepartmentList and the DepartmentList field is returned.
            var result = CallVfpMethod<GetDepartmentListResult>("DepartmentList",
                tcDataLoc, tcCompany, tcUserName);
            return result.DepartmentList;
        }

        [SisPremiseCallable]
        public List<GetSearchEmployeeList> GetSearchEmployeeList(string tcDataLoc, string tcCompany, string tcUserName, string tcSearch, string tcDept, string tcSort, string tcAD)
        {
            // tcSearch and tcDept come before the sort arguments.
            var result = CallVfpMethod<GetSearchEmployeeResult>("SearchEmployee",
                tcDataLoc, tcCompany, tcUserName, tcSearch, tcDept, tcSort, tcAD);
            return result.EmployeeSearchList;
        }
        [SisPremiseCallable]
        public List<GetSearchEmployeeListPict> GetSearchEmployeeListPict(string tcDataLoc, string tcCompany, string tcUserName, string tcEmpNo)
        {
            // Looks up one employee by number and returns the EmployeeSearchListPict list.
            var result = CallVfpMethod<GetSearchEmployeeListPictResult>("SearchEmployeePict",
                tcDataLoc, tcCompany, tcUserName, tcEmpNo);
            return result.EmployeeSearchListPict;
        }
        [SisPremiseCallable]
        public List<GetSearchEmployeeInformation> GetSearchEmployeeInformation(string tcDataLoc, string tcCompany, string tcUserName, string tcEmpNo)
        {
            // Same arguments as the picture lookup, against SearchEmployeeInformation.
            var result = CallVfpMethod<GetSearchEmployeeInformationResult>("SearchEmployeeInformation",
                tcDataLoc, tcCompany, tcUserName, tcEmpNo);
            return result.EmployeeInformationList;
        }

        [SisPremiseCallable]
        public List<GetMemoList> GetMemoList(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // Returns the MemoList field from GetMemoList.
            var result = CallVfpMethod<GetMemoListResult>("GetMemoList",
                tcDataLoc, tcCompany, tcUserName);
            return result.MemoList;
        }

        [SisPremiseCallable]
        public string CreateEditMemo(string tcDataLoc, string tcCompany, string tcUserName, string tcMessage, string tcSubject, string tcNID, string tcDept)
        {
            // tcNID is forwarded as given; the returned NoticeID string is the only output.
            var result = CallVfpMethod<CreateMemoResult>("CreateMemo",
                tcDataLoc, tcCompany, tcUserName, tcMessage, tcSubject, tcNID, tcDept);
            return result.NoticeID;
        }

        [SisPremiseCallable]
        public List<RetrieveMemoList> RetrieveMemoList(string tcDataLoc, string tcCompany, string tcUserName, string tcNoticeID)
        {
            // Fetches one memo by notice id and returns the RetrieveMemo list.
            var result = CallVfpMethod<RetrieveMemoListResult>("RetrieveMemo",
                tcDataLoc, tcCompany, tcUserName, tcNoticeID);
            return result.RetrieveMemo;
        }

        [SisPremiseCallable]
        public List<GetEmpMemoList> GetEmpMemoList(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // Returns the RetrieveEmpMemo field.
            var result = CallVfpMethod<GetEmpMemoListResult>("GetEmpMemoList",
                tcDataLoc, tcCompany, tcUserName);
            return result.RetrieveEmpMemo;
        }

        [SisPremiseCallable]
        public bool CheckHRUser(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // The type argument names the CheckHRUser type, not this method; its HRUser flag is
            // returned unchanged.
            var result = CallVfpMethod<CheckHRUser>("CheckHRUser",
                tcDataLoc, tcCompany, tcUserName);
            if (result.HRUser == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public List<GetEmailList> GetMemoEmail(string tcDataLoc, string tcCompany, string tcUserName)
        {
            var result = CallVfpMethod<GetEmailListResult>("GetMemoEmail",
                tcDataLoc, tcCompany, tcUserName);
            return result.EmailList;
        }

        [SisPremiseCallable]
        public bool DeleteHRMemo(string tcDataLoc, string tcCompany, string tcUserName, string tcNoticeID, string tcEmp, string tcType)
        {
            // Returns the DelMemo flag as given.
            var result = CallVfpMethod<DelMemoResult>("DeleteHRMemo",
                tcDataLoc, tcCompany, tcUserName, tcNoticeID, tcEmp, tcType);
            if (result.DelMemo == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public bool CreateMessage(string tcDataLoc, string tcCompany, string tcUserName, string tcMessage, string tcSentTo)
        {
            // CreateMessage in the type argument names a result type that shares this method's
            // name; the EmpMessage flag is returned.
            var result = CallVfpMethod<CreateMessage>("CreateMessage",
                tcDataLoc, tcCompany, tcUserName, tcMessage, tcSentTo);
            if (result.EmpMessage == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public bool MarkAsRead(string tcDataLoc, string tcCompany, string tcUserName, string tcNoticeID, string tcType)
        {
            // Returns the MarkRead flag as given.
            var result = CallVfpMethod<MarkReadResult>("MarkAsRead",
                tcDataLoc, tcCompany, tcUserName, tcNoticeID, tcType);
            if (result.MarkRead == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public List<GetCompanyLogo> GetCompanyLogo(string tcDataLoc, string tcCompany)
        {
            // The remote method name starts with a lower-case letter and is passed as written; the
            // companypict field is returned.
            var result = CallVfpMethod<GetCompanyLogoResult>("getCompanyLogo",
                tcDataLoc, tcCompany);
            return result.companypict;
        }

        [SisPremiseCallable]
        public bool DoCancelApprovedLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcEmpNo, string tcDateLea, string tcLeaveType, string tcSection, string tcReason)
        {
            // Reuses LeaveEditResult, so success is read from the same LeaveEdited flag as
            // DoEditCancelLeave.
            var result = CallVfpMethod<LeaveEditResult>("CancelApprovedLeave",
                tcDataLoc, tcCompany, tcUserName, tcEmpNo, tcDateLea, tcLeaveType, tcSection, tcReason);
            return result.LeaveEdited;
        }

        [SisPremiseCallable]
        public List<GetEntitlement> GetEntitlement(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // Returns the entitlement list for the user.
            var result = CallVfpMethod<GetEntitlementResult>("GetLeaveEntitlement",
                tcDataLoc, tcCompany, tcUserName);
            return result.entitlement;
        }

        [SisPremiseCallable]
        public List<GetEntitlement> GetLeaveTypeTotal(string tcDataLoc, string tcCompany, string tcUserName, string tcLeavetype)
        {
            // Uses the same result type as GetEntitlement, with the leave type as an extra filter.
            var result = CallVfpMethod<GetEntitlementResult>("GetLeaveTypeTotal",
                tcDataLoc, tcCompany, tcUserName, tcLeavetype);
            return result.entitlement;
        }

        [SisPremiseCallable]
        public List<GetApprovedHOD> GetApprovedLeaveHOD(string tcDataLoc, string tcCompany, string tcUserName, string tcSort, string tcAD, string tcRangeFrom, string tcRangeTo)
        {
            // Same argument order as GetLeaveForApprovalListHOD: sort arguments before range
            // bounds.
            var result = CallVfpMethod<GetApprovedHODResult>("GetApprovedHOD",
                tcDataLoc, tcCompany, tcUserName, tcSort, tcAD, tcRangeFrom, tcRangeTo);
            return result.ApprovedLeaveHOD;
        }

        [SisPremiseCallable]
        public bool CheckManagerUser(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // Reuses the CheckHRUser result type; here HRUser is the flag read from
            // CheckUserManager.
            var result = CallVfpMethod<CheckHRUser>("CheckUserManager",
                tcDataLoc, tcCompany, tcUserName);
            if (result.HRUser == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public string GetUserName(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // The name is carried back in the HRMessage field of the reused CheckHRUser result.
            var result = CallVfpMethod<CheckHRUser>("GetUserName",
                tcDataLoc, tcCompany, tcUserName);
            return result.HRMessage;
        }

        [SisPremiseCallable]
        public List<GetEmailLeaveApproved> SendLeaveApprovedCancelNotification(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveDate, string tcEmpNo)
        {
            // Shares the approved-leave result type, so the list comes from
            // LeaveApprovedAcknowledgement.
            var result = CallVfpMethod<GetEmailLeaveApprovedResult>("SendLeaveApprovedCancelNotification",
                tcDataLoc, tcCompany, tcUserName, tcLeaveDate, tcEmpNo);
            return result.LeaveApprovedAcknowledgement;
        }

        [SisPremiseCallable]
        public List<GetEmailLeaveApproved> ReApplyLeaveNotification(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo, string tcDateFromOld,string tcDateToOld,string tcEmpNo)
        {
            // New dates come before the old dates, then the employee number.
            var result = CallVfpMethod<GetEmailLeaveApprovedResult>("ReApplyLeaveNotification",
                tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo, tcDateFromOld, tcDateToOld, tcEmpNo);
            return result.LeaveApprovedAcknowledgement;
        }

        [SisPremiseCallable]
        public List<MessageResult> SendUserMessage(string CompanyID, string SageUserID, string cmMessage, string cmSubject, cmRecipientList cmRecipientList, string cmMessageType)
        {
            // cmRecipientList is forwarded as an object, and ProductSno is appended last.
            var result = CallVfpMethod<MessageResultResult>("SendUserMessage",
                CompanyID, SageUserID, cmMessage, cmSubject, cmRecipientList, cmMessageType, ProductSno);
            return result.SageArray;
        }

        [SisPremiseCallable]
        public List<GetMessageList> GetListMessages(string CompanyID, string SageUserId, int MessageType)
        {
            // MessageType is passed as an int, unlike the string arguments elsewhere.
            var result = CallVfpMethod<GetMessageListResult>("GetListMessages",
                CompanyID, SageUserId, MessageType);
            return result.SageArray;
        }

        [SisPremiseCallable]
        public string DeleteMessage(string CompanyID, string SageUserID, string cmMessageID, string cmDeleteType)
        {
            // The outcome is a string taken from HRMessage of the reused CheckHRUser result.
            var result = CallVfpMethod<CheckHRUser>("DeleteMessage",
                CompanyID, SageUserID, cmMessageID, cmDeleteType);
            return result.HRMessage;
        }

        [SisPremiseCallable]
        public string MarkMessageRead(string CompanyID, string SageUserID, string cmMessageID)
        {
            // Calls the remote ReadMessage and returns its HRMessage string.
            var result = CallVfpMethod<CheckHRUser>("ReadMessage",
                CompanyID, SageUserID, cmMessageID);
            return result.HRMessage;
        }

        [SisPremiseCallable]
        public string CountUnread(string CompanyID, string SageUserID)
        {
            // The unread count is returned as the HRMessage string, not as a number.
            var result = CallVfpMethod<CheckHRUser>("CountUnreadMessage",
                CompanyID, SageUserID);
            return result.HRMessage;
        }

        [SisPremiseCallable]
        public List<ShowMessageInbox> GetMessageContent(string CompanyID, string SageUserId, string cmMessageID)
        {
            // Returns the SageArray list for one message id.
            var result = CallVfpMethod<ShowMessageInboxResult>("GetMessageContent",
                CompanyID, SageUserId, cmMessageID);
            return result.SageArray;
        }

        [SisPremiseCallable]
        public bool UpdateUserInfo(UserInfo UserInfo)
        {
            // Passes the whole UserInfo object as the single argument and returns the HRUser flag.
            var result = CallVfpMethod<CheckHRUser>("UpdateSageUserId",
                UserInfo);
            if (result.HRUser == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public bool RejectSageId(string Email, string CompanyId)
        {
            // Calls SageUserIdReject with the e-mail and company id and returns the HRUser flag.
            var result = CallVfpMethod<CheckHRUser>("SageUserIdReject",
                Email, CompanyId);
            if (result.HRUser == false)
            {
                return false;
            }
            return true;
        }

        [SisPremiseCallable]
        public List<GetPayEmpList> GetPayEmpList(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // Returns the PayEmpList field.
            var result = CallVfpMethod<GetPayEmpListResult>("GetPayEmpList",
                tcDataLoc, tcCompany, tcUserName);
            return result.PayEmpList;
        }

        [SisPremiseCallable]
        public List<GetListOfCompany> GetListOfCompany()
        {
            // Calls GetListOfCompany with no arguments.
            var result = CallVfpMethod<GetListOfCompanyResult>("GetListOfCompany");
            return result.CompanyList;
        }

        [SisPremiseCallable]
        public List<GetCompanyInfo> GetCompanyInfo(string tcDataLoc, string tcCompany, string tcUserName)
        {
            // Returns the CompanyInfo field from GetCompanyInformation.
            var result = CallVfpMethod<GetCompanyInfoResult>("GetCompanyInformation",
                tcDataLoc, tcCompany, tcUserName);
            return result.CompanyInfo;
        }

        [SisPremiseCallable]
        public List<GetEmployeeDetailList> GetEmployeeDetail(string tcDataLoc, string tcUserName, string tcEmpNo)
        {
            // No company argument is passed; the call is keyed by data location, user and employee
            // number.
            var result = CallVfpMethod<GetEmployeeDetailListResult>("GetPayPersonalDetail",
                tcDataLoc, tcUserName, tcEmpNo);
            return result.PayEmpList;
        }

        [SisPremiseCallable]
        public bool UpdatePersonalDetail(string tcDataLoc, string tcUserName,
            string tcTrans, string tcEmpNo, string tcName, string tcNRIC, string tcdbirth,
            string tcAdd1, string tcAdd2, string tcNational, string tcPassport, string tcPhone,
            string tcMStatus, string tcTxDed, string tcNumChild, string tcPhoto)
        {
            // Sixteen string arguments are forwarded in declared order, the photo last; the
            // UserUpdated flag is returned.
            var result = CallVfpMethod<UpdateSageUsers>("UpdatePersonalDetail",
                tcDataLoc, tcUserName, tcTrans,tcEmpNo,tcName,tcNRIC,tcdbirth,tcAdd1,tcAdd2,tcNational,tcPassport,tcPhone,tcMStatus,tcTxDed,tcNumChild,tcPhoto);
            if (result.UserUpdated == false)
            {
                return false;
            }
            return true;
        }
        [SisPremiseCallable]
        public bool UpdateEmploymentDetail(string tcDataLoc, string tcUserName,string tcEmpNo, string tcJTitle,string tcdept, 
            string tcCat,string tcDComm,string tcDConfirm, string tcBrate,string tcPaymeth, string tcBank,string tcEpf, 
            string tcSocso, string tcTax,string tcStatus,string tcSex,string tcAw1,string tcAw2,string tcAw3,string tcAw4,
            string tcAw5,string tcAw6)
        {
            // Twenty-two string arguments, ending with the six allowance values tcAw1 to tcAw6 in
            // order; returns the UserUpdated flag.
            var result = CallVfpMethod<UpdateSageUsers>("UpdateEmploymentDetail",
                tcDataLoc, tcUserName, tcEmpNo, tcJTitle, tcdept,tcCat,tcDComm,tcDConfirm,tcBrate,tcPaymeth,tcBank,tcEpf,
            tcSocso,tcTax,tcStatus,tcSex,tcAw1,tcAw2,tcAw3,tcAw4,tcAw5,tcAw6);
            if (result.UserUpdated == false)
            {
                return false;
            }
            return true;
        }
        [SisPremiseCallable]
        public List<AwListInfo> GetEmployeeAwList(string tcDataLoc, string tcUserName, string tcEmpNo)
        {
            // Several result types in this class expose their list through a field named awlist;
            // this one comes from GetFixedAllowanceInformation.
            var result = CallVfpMethod<AwListInfoResult>("GetFixedAllowanceInformation",
                tcDataLoc, tcUserName, tcEmpNo);
            return result.awlist;
        }
        [SisPremiseCallable]
        public List<CounCodeInfo> GetCountryList(string tcDataLoc, string tcUserName)
        {
            // Returns the awlist field of the country-code result.
            var result = CallVfpMethod<CounCodeInfoResult>("GetCountryCode",
                tcDataLoc, tcUserName);
            return result.awlist;
        }
        [SisPremiseCallable]
        public List<AwTotalInfo> GetThisMonthAllowance(string tcDataLoc, string tcUserName)
        {
            // Keyed only by data location and user.
            var result = CallVfpMethod<AwTotalInfoResult>("GetThisMonthAllowance",
                tcDataLoc, tcUserName);
            return result.awlist;
        }
        [SisPremiseCallable]
        public List<GetProcessPayInfo> GetPayrollProcess(string tcDataLoc, string tcUserName,string tcEmpNo)
        {
            // Returns the payroll process entries for one employee.
            var result = CallVfpMethod<GetProcessPayInfoResult>("GetPayrollProcess",
                tcDataLoc, tcUserName, tcEmpNo);
            return result.awlist;
        }
        [SisPremiseCallable]
        public List<GetProcessPayInfo> GetPayrollProcessList(string tcDataLoc, string tcUserName)
        {
            // Same result type as GetPayrollProcess, without an employee filter.
            var result = CallVfpMethod<GetProcessPayInfoResult>("GetPayrollProcessList",
                tcDataLoc, tcUserName);
            return result.awlist;
        }

        [SisPremiseCallable]
        public List<PaySummaryInfoGraph> SetPaySummaryData(string tcDataLoc, string tcUserName)
        {
            // Despite the Set prefix, this returns the awlist of PaySummaryInfoGraph entries from
            // the remote call.
            var result = CallVfpMethod<PaySummaryInfoGraphResult>("SetPaySummaryData",
                tcDataLoc, tcUserName);
                return result.awlist;
        }

        [SisPremiseCallable]
        public List<NumberOfEmployeeList> GetNumberOfemployee(string tcDataLoc, string tcUserName)
        {
            // Returns the awlist of employee counts.
            var result = CallVfpMethod<NumberOfEmployeeListResult>("GetNumberOfemployee",
                tcDataLoc, tcUserName);
            return result.awlist;
        }

        [SisPremiseCallable]
        public List<GetLeaveDays> GetNumberDaysLastLeave(string tcDataLoc, string tcUserName)
        {
            // Calls DaysFromLeave and returns the Leave field.
            var result = CallVfpMethod<GetLeaveDaysResult>("DaysFromLeave",
                tcDataLoc, tcUserName);
            return result.Leave;
        }

    }
}
