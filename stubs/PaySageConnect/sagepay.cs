// STAND-IN for the payroll's FoxPro automation server (ProgID PaySageConnect.sagepay), a host
// program that can't be had; under Mono, which has no COM, the plug-in creates this class.
// Each VFP method logs its arguments, comma-joined, to <data folder>/<name>.log and answers from
// <data folder>/<name>.csv: a table answer gives every line as a row split at commas, any other
// answer fills the result's properties in declared order from the first line. The data folder
// is the call's tcDataLoc, or the current folder when the call has none.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using SisPremiseAppHRMS;
using UBS.SIS.Premise;

namespace PaySageConnect
{
    public class sagepay
    {
        public object OnInternetConnected(string ProductSno) => Answer<PremiseApp.APIResponse>(null, nameof(OnInternetConnected), ProductSno);
        public object OnInternetDisconnected(string ProductSno) => Answer<PremiseApp.APIResponse>(null, nameof(OnInternetDisconnected), ProductSno);
        public object GetCompanyList() => Table<CompanyListTable>(null, nameof(GetCompanyList));
        public object GetApprovingManager(string tcDataLoc, string tcCompany, string tcUserName) => Answer<ApprovingManagerResult>(tcDataLoc, nameof(GetApprovingManager), tcDataLoc, tcCompany, tcUserName);
        public object ApplyLeaveCount(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcSection) => Answer<NoOfLeaveDays>(tcDataLoc, nameof(ApplyLeaveCount), tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcSection);
        /// <summary>
        /// Answers from CheckLogin.csv whatever user name and password are passed. No credentials
        /// are checked here, whereas the payroll server validates the login against its own
        /// records.
        /// </summary>
        public object CheckLogin(string tcCompany, string tcDataLoc, string tcUserName, string tcPass) => Answer<ValidateUserResult>(tcDataLoc, nameof(CheckLogin), tcCompany, tcDataLoc, tcUserName, tcPass);
        public object CheckNotification(string tcDataLoc, string tcCompany, string tcUserName) => Answer<CheckNotification>(tcDataLoc, nameof(CheckNotification), tcDataLoc, tcCompany, tcUserName);
        /// <summary>
        /// No leave is recorded: the arguments only go to ApplyLeave.log and the result comes from
        /// ApplyLeave.csv. The payroll server, by contrast, updates its leave data.
        /// </summary>
        public object ApplyLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcReason, string tcRemarks, string tcDays, string tcSection) => Answer<TableUpdatedResult>(tcDataLoc, nameof(ApplyLeave), tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcReason, tcRemarks, tcDays, tcSection);
        public object ApplyLeaveValidation(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcReason, string tcRemarks) => Answer<ValidateLeaveDateResult>(tcDataLoc, nameof(ApplyLeaveValidation), tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcReason, tcRemarks);
        public object GetPaySlip(string tcDataLoc, string tcCompany, string tcUserName, string tcPay, string tcMonth, string ProductCode) => Table<PaySlipListTable>(tcDataLoc, nameof(GetPaySlip), tcDataLoc, tcCompany, tcUserName, tcPay, tcMonth, ProductCode);
        public object GetLeaveTypeListResult(string tcDataLoc, string tcCompany, string tcUserName) => Table<LeaveTypeListTable>(tcDataLoc, nameof(GetLeaveTypeListResult), tcDataLoc, tcCompany, tcUserName);
        public object GetEmployeeDetail(string tcDataLoc, string tcCompany, string tcUserName, string ProductCode) => Table<EmployeeInfoTable>(tcDataLoc, nameof(GetEmployeeDetail), tcDataLoc, tcCompany, tcUserName, ProductCode);
        public object GetUserList(string tcDataLoc) => Table<UserListTable>(tcDataLoc, nameof(GetUserList), tcDataLoc);
        public object GetPendingApprovalHOD(string tcDataLoc, string tcCompany, string tcUserName, string tcSort, string tcAD, string tcRangeFrom, string tcRangeTo) => Table<LeaveForApprovalHODTable>(tcDataLoc, nameof(GetPendingApprovalHOD), tcDataLoc, tcCompany, tcUserName, tcSort, tcAD, tcRangeFrom, tcRangeTo);
        public object GetPendingApproval(string tcDataLoc, string tcCompany, string tcUserName, string tcSort, string tcAD) => Table<LeaveForApprovalTable>(tcDataLoc, nameof(GetPendingApproval), tcDataLoc, tcCompany, tcUserName, tcSort, tcAD);
        public object GetLeaveHistory(string tcDataLoc, string tcCompany, string tcUserName, string tcRangeFrom, string tcRangeTo, string tcSort, string tcAD) => Table<LeaveHistoryListTable>(tcDataLoc, nameof(GetLeaveHistory), tcDataLoc, tcCompany, tcUserName, tcRangeFrom, tcRangeTo, tcSort, tcAD);
        public object GetApprovedLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcEmpno, string tcMonth, string tcSort, string tcAD) => Table<ApprovedLeaveTable>(tcDataLoc, nameof(GetApprovedLeave), tcDataLoc, tcCompany, tcUserName, tcEmpno, tcMonth, tcSort, tcAD);
        public object GetDataToEdit(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcSection, string tcEmpno) => Table<EditLeaveListTable>(tcDataLoc, nameof(GetDataToEdit), tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcSection, tcEmpno);
        public object EditCancelLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcReason, string tcRemarks, string tcDays, string tcSection, string tcTranType, string tcEmpNo, string tcOriginalDateFrom, string tcOriginalLeaveType, string tcOriginalSection) => Answer<LeaveEditResult>(tcDataLoc, nameof(EditCancelLeave), tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcReason, tcRemarks, tcDays, tcSection, tcTranType, tcEmpNo, tcOriginalDateFrom, tcOriginalLeaveType, tcOriginalSection);
        public object ApproveLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveType, string tcDateFrom, string tcDateTo, string tcSection, string tcEmpno) => Answer<ApproveLeaveResult>(tcDataLoc, nameof(ApproveLeave), tcDataLoc, tcCompany, tcUserName, tcLeaveType, tcDateFrom, tcDateTo, tcSection, tcEmpno);
        public object SendLeaveAcknowledgement(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo) => Table<LeaveAcknowledgementTable>(tcDataLoc, nameof(SendLeaveAcknowledgement), tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo);
        public object SendPendingApproval(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo, string tcLink) => Table<LeavePendingAcknowledgementTable>(tcDataLoc, nameof(SendPendingApproval), tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo, tcLink);
        public object SendCancelLeaveAcknowledgement(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo) => Table<LeaveCanceledAcknowledgementTable>(tcDataLoc, nameof(SendCancelLeaveAcknowledgement), tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo);
        public object SendLeaveApprovedAcknowledgement(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo, string tcEmpNo) => Table<LeaveApprovedAcknowledgementTable>(tcDataLoc, nameof(SendLeaveApprovedAcknowledgement), tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo, tcEmpNo);
        public object SendLeaveRejectedAcknowledgement(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo, string tcEmpNo) => Table<LeaveRejectedAcknowledgementTable>(tcDataLoc, nameof(SendLeaveRejectedAcknowledgement), tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo, tcEmpNo);
        public object DepartmentList(string tcDataLoc, string tcCompany, string tcUserName) => Table<DepartmentListTable>(tcDataLoc, nameof(DepartmentList), tcDataLoc, tcCompany, tcUserName);
        public object SearchEmployee(string tcDataLoc, string tcCompany, string tcUserName, string tcSearch, string tcDept, string tcSort, string tcAD) => Table<EmployeeSearchListTable>(tcDataLoc, nameof(SearchEmployee), tcDataLoc, tcCompany, tcUserName, tcSearch, tcDept, tcSort, tcAD);
        public object SearchEmployeePict(string tcDataLoc, string tcCompany, string tcUserName, string tcEmpNo) => Table<EmployeeSearchListPictTable>(tcDataLoc, nameof(SearchEmployeePict), tcDataLoc, tcCompany, tcUserName, tcEmpNo);
        public object SearchEmployeeInformation(string tcDataLoc, string tcCompany, string tcUserName, string tcEmpNo) => Table<EmployeeInformationListTable>(tcDataLoc, nameof(SearchEmployeeInformation), tcDataLoc, tcCompany, tcUserName, tcEmpNo);
        public object GetMemoList(string tcDataLoc, string tcCompany, string tcUserName) => Table<MemoListTable>(tcDataLoc, nameof(GetMemoList), tcDataLoc, tcCompany, tcUserName);
        public object CreateMemo(string tcDataLoc, string tcCompany, string tcUserName, string tcMessage, string tcSubject, string tcNID, string tcDept) => Answer<CreateMemoResult>(tcDataLoc, nameof(CreateMemo), tcDataLoc, tcCompany, tcUserName, tcMessage, tcSubject, tcNID, tcDept);
        public object RetrieveMemo(string tcDataLoc, string tcCompany, string tcUserName, string tcNoticeID) => Table<RetrieveMemoTable>(tcDataLoc, nameof(RetrieveMemo), tcDataLoc, tcCompany, tcUserName, tcNoticeID);
        public object GetEmpMemoList(string tcDataLoc, string tcCompany, string tcUserName) => Table<RetrieveEmpMemoTable>(tcDataLoc, nameof(GetEmpMemoList), tcDataLoc, tcCompany, tcUserName);
        public object CheckHRUser(string tcDataLoc, string tcCompany, string tcUserName) => Answer<CheckHRUser>(tcDataLoc, nameof(CheckHRUser), tcDataLoc, tcCompany, tcUserName);
        public object GetMemoEmail(string tcDataLoc, string tcCompany, string tcUserName) => Table<EmailListTable>(tcDataLoc, nameof(GetMemoEmail), tcDataLoc, tcCompany, tcUserName);
        public object DeleteHRMemo(string tcDataLoc, string tcCompany, string tcUserName, string tcNoticeID, string tcEmp, string tcType) => Answer<DelMemoResult>(tcDataLoc, nameof(DeleteHRMemo), tcDataLoc, tcCompany, tcUserName, tcNoticeID, tcEmp, tcType);
        public object CreateMessage(string tcDataLoc, string tcCompany, string tcUserName, string tcMessage, string tcSentTo) => Answer<CreateMessage>(tcDataLoc, nameof(CreateMessage), tcDataLoc, tcCompany, tcUserName, tcMessage, tcSentTo);
        public object MarkAsRead(string tcDataLoc, string tcCompany, string tcUserName, string tcNoticeID, string tcType) => Answer<MarkReadResult>(tcDataLoc, nameof(MarkAsRead), tcDataLoc, tcCompany, tcUserName, tcNoticeID, tcType);
        public object getCompanyLogo(string tcDataLoc, string tcCompany) => Table<companypictTable>(tcDataLoc, nameof(getCompanyLogo), tcDataLoc, tcCompany);
        public object CancelApprovedLeave(string tcDataLoc, string tcCompany, string tcUserName, string tcEmpNo, string tcDateLea, string tcLeaveType, string tcSection, string tcReason) => Answer<LeaveEditResult>(tcDataLoc, nameof(CancelApprovedLeave), tcDataLoc, tcCompany, tcUserName, tcEmpNo, tcDateLea, tcLeaveType, tcSection, tcReason);
        public object GetLeaveEntitlement(string tcDataLoc, string tcCompany, string tcUserName) => Table<entitlementTable>(tcDataLoc, nameof(GetLeaveEntitlement), tcDataLoc, tcCompany, tcUserName);
        public object GetLeaveTypeTotal(string tcDataLoc, string tcCompany, string tcUserName, string tcLeavetype) => Table<entitlementTable>(tcDataLoc, nameof(GetLeaveTypeTotal), tcDataLoc, tcCompany, tcUserName, tcLeavetype);
        public object GetApprovedHOD(string tcDataLoc, string tcCompany, string tcUserName, string tcSort, string tcAD, string tcRangeFrom, string tcRangeTo) => Table<ApprovedLeaveHODTable>(tcDataLoc, nameof(GetApprovedHOD), tcDataLoc, tcCompany, tcUserName, tcSort, tcAD, tcRangeFrom, tcRangeTo);
        public object CheckUserManager(string tcDataLoc, string tcCompany, string tcUserName) => Answer<CheckHRUser>(tcDataLoc, nameof(CheckUserManager), tcDataLoc, tcCompany, tcUserName);
        public object GetUserName(string tcDataLoc, string tcCompany, string tcUserName) => Answer<CheckHRUser>(tcDataLoc, nameof(GetUserName), tcDataLoc, tcCompany, tcUserName);
        public object SendLeaveApprovedCancelNotification(string tcDataLoc, string tcCompany, string tcUserName, string tcLeaveDate, string tcEmpNo) => Table<LeaveApprovedAcknowledgementTable>(tcDataLoc, nameof(SendLeaveApprovedCancelNotification), tcDataLoc, tcCompany, tcUserName, tcLeaveDate, tcEmpNo);
        public object ReApplyLeaveNotification(string tcDataLoc, string tcCompany, string tcUserName, string tcDateFrom, string tcDateTo, string tcDateFromOld, string tcDateToOld, string tcEmpNo) => Table<LeaveApprovedAcknowledgementTable>(tcDataLoc, nameof(ReApplyLeaveNotification), tcDataLoc, tcCompany, tcUserName, tcDateFrom, tcDateTo, tcDateFromOld, tcDateToOld, tcEmpNo);
        public object SendUserMessage(string CompanyID, string SageUserID, string cmMessage, string cmSubject, cmRecipientList cmRecipientList, string cmMessageType, string ProductSno) => Table<SageArrayTable>(null, nameof(SendUserMessage), CompanyID, SageUserID, cmMessage, cmSubject, cmRecipientList, cmMessageType, ProductSno);
        public object GetListMessages(string CompanyID, string SageUserId, int MessageType) => Table<SageArrayTable>(null, nameof(GetListMessages), CompanyID, SageUserId, MessageType);
        public object DeleteMessage(string CompanyID, string SageUserID, string cmMessageID, string cmDeleteType) => Answer<CheckHRUser>(null, nameof(DeleteMessage), CompanyID, SageUserID, cmMessageID, cmDeleteType);
        public object ReadMessage(string CompanyID, string SageUserID, string cmMessageID) => Answer<CheckHRUser>(null, nameof(ReadMessage), CompanyID, SageUserID, cmMessageID);
        public object CountUnreadMessage(string CompanyID, string SageUserID) => Answer<CheckHRUser>(null, nameof(CountUnreadMessage), CompanyID, SageUserID);
        public object GetMessageContent(string CompanyID, string SageUserId, string cmMessageID) => Table<SageArrayTable>(null, nameof(GetMessageContent), CompanyID, SageUserId, cmMessageID);
        public object UpdateSageUserId(UserInfo UserInfo) => Answer<CheckHRUser>(null, nameof(UpdateSageUserId), UserInfo);
        public object SageUserIdReject(string Email, string CompanyId) => Answer<CheckHRUser>(null, nameof(SageUserIdReject), Email, CompanyId);
        public object GetPayEmpList(string tcDataLoc, string tcCompany, string tcUserName) => Table<PayEmpListTable>(tcDataLoc, nameof(GetPayEmpList), tcDataLoc, tcCompany, tcUserName);
        public object GetListOfCompany() => Table<CompanyListTable>(null, nameof(GetListOfCompany));
        public object GetCompanyInformation(string tcDataLoc, string tcCompany, string tcUserName) => Table<CompanyInfoTable>(tcDataLoc, nameof(GetCompanyInformation), tcDataLoc, tcCompany, tcUserName);
        public object GetPayPersonalDetail(string tcDataLoc, string tcUserName, string tcEmpNo) => Table<PayEmpListTable>(tcDataLoc, nameof(GetPayPersonalDetail), tcDataLoc, tcUserName, tcEmpNo);
        /// <summary>
        /// No employee record changes here, since the values are only logged. The payroll server
        /// writes them to its employee data.
        /// </summary>
        public object UpdatePersonalDetail(string tcDataLoc, string tcUserName, string tcTrans, string tcEmpNo, string tcName, string tcNRIC, string tcdbirth, string tcAdd1, string tcAdd2, string tcNational, string tcPassport, string tcPhone, string tcMStatus, string tcTxDed, string tcNumChild, string tcPhoto) => Answer<UpdateSageUsers>(tcDataLoc, nameof(UpdatePersonalDetail), tcDataLoc, tcUserName, tcTrans, tcEmpNo, tcName, tcNRIC, tcdbirth, tcAdd1, tcAdd2, tcNational, tcPassport, tcPhone, tcMStatus, tcTxDed, tcNumChild, tcPhoto);
        public object UpdateEmploymentDetail(string tcDataLoc, string tcUserName, string tcEmpNo, string tcJTitle, string tcdept, string tcCat, string tcDComm, string tcDConfirm, string tcBrate, string tcPaymeth, string tcBank, string tcEpf, string tcSocso, string tcTax, string tcStatus, string tcSex, string tcAw1, string tcAw2, string tcAw3, string tcAw4, string tcAw5, string tcAw6) => Answer<UpdateSageUsers>(tcDataLoc, nameof(UpdateEmploymentDetail), tcDataLoc, tcUserName, tcEmpNo, tcJTitle, tcdept, tcCat, tcDComm, tcDConfirm, tcBrate, tcPaymeth, tcBank, tcEpf, tcSocso, tcTax, tcStatus, tcSex, tcAw1, tcAw2, tcAw3, tcAw4, tcAw5, tcAw6);
        public object GetFixedAllowanceInformation(string tcDataLoc, string tcUserName, string tcEmpNo) => Table<awlistTable>(tcDataLoc, nameof(GetFixedAllowanceInformation), tcDataLoc, tcUserName, tcEmpNo);
        public object GetCountryCode(string tcDataLoc, string tcUserName) => Table<awlistTable>(tcDataLoc, nameof(GetCountryCode), tcDataLoc, tcUserName);
        public object GetThisMonthAllowance(string tcDataLoc, string tcUserName) => Table<awlistTable>(tcDataLoc, nameof(GetThisMonthAllowance), tcDataLoc, tcUserName);
        public object GetPayrollProcess(string tcDataLoc, string tcUserName, string tcEmpNo) => Table<awlistTable>(tcDataLoc, nameof(GetPayrollProcess), tcDataLoc, tcUserName, tcEmpNo);
        public object GetPayrollProcessList(string tcDataLoc, string tcUserName) => Table<awlistTable>(tcDataLoc, nameof(GetPayrollProcessList), tcDataLoc, tcUserName);
        public object SetPaySummaryData(string tcDataLoc, string tcUserName) => Table<awlistTable>(tcDataLoc, nameof(SetPaySummaryData), tcDataLoc, tcUserName);
        public object GetNumberOfemployee(string tcDataLoc, string tcUserName) => Table<awlistTable>(tcDataLoc, nameof(GetNumberOfemployee), tcDataLoc, tcUserName);
        public object DaysFromLeave(string tcDataLoc, string tcUserName) => Table<LeaveTable>(tcDataLoc, nameof(DaysFromLeave), tcDataLoc, tcUserName);

        static string[] Lines(string dataLoc, string name, object[] args)
        {
            string folder = string.IsNullOrEmpty(dataLoc) ? Environment.CurrentDirectory : dataLoc;
            File.AppendAllText(Path.Combine(folder, name + ".log"), string.Join(",", args.Select(Text)) + Environment.NewLine);
            string csv = Path.Combine(folder, name + ".csv");
            // A missing CSV gives no lines, so a table answer has no rows and any other answer
            // keeps its type's default property values. The payroll server would instead read its
            // own data.
            return File.Exists(csv) ? File.ReadAllLines(csv).Where(l => l.Length > 0).ToArray() : new string[0];
        }

        static T Table<T>(string dataLoc, string name, params object[] args) where T : VfpTable, new()
        {
            return new T { Rows = Lines(dataLoc, name, args).Select(l => l.Split(',')).ToList() };
        }

        static T Answer<T>(string dataLoc, string name, params object[] args) where T : new()
        {
            T answer = new T();
            string line = Lines(dataLoc, name, args).FirstOrDefault();
            if (line != null)
            {
                string[] values = line.Split(',');
                PropertyInfo[] props = typeof(T).GetProperties().Where(p => p.CanWrite).ToArray();
                for (int i = 0; i < props.Length && i < values.Length; i++)
                    props[i].SetValue(answer, Convert.ChangeType(values[i], props[i].PropertyType, CultureInfo.InvariantCulture));
            }
            return answer;
        }

        /// <summary>An object argument is written as its items (GetCount, GetUser): values '|'-joined, items ';'-joined.</summary>
        static string Text(object arg)
        {
            MethodInfo count = arg?.GetType().GetMethod("GetCount");
            if (count == null)
                return Convert.ToString(arg, CultureInfo.InvariantCulture);
            MethodInfo user = arg.GetType().GetMethod("GetUser");
            return string.Join(";", Enumerable.Range(0, (int)count.Invoke(arg, null)).Select(i => user.Invoke(arg, new object[] { i })).Select(item =>
                string.Join("|", item.GetType().GetProperties().Select(p => p.GetValue(item)).Select(v => v is string[] ? string.Join(" ", (string[])v) : Convert.ToString(v, CultureInfo.InvariantCulture)))));
        }
    }

    /// <summary>A VFP table: cells read as Name(row, column), both 1-based, and NameLength rows.</summary>
    public abstract class VfpTable
    {
        internal List<string[]> Rows;

        protected string Cell(int row, int column)
        {
            string[] cells = Rows[row - 1];
            return column <= cells.Length ? cells[column - 1] : null;
        }
    }

    public class CompanyListTable : VfpTable
    {
        [IndexerName("CompanyList")]
        public string this[int row, int column] => Cell(row, column);
        public int CompanyListLength => Rows.Count;
    }

    public class PaySlipListTable : VfpTable
    {
        [IndexerName("PaySlipList")]
        public string this[int row, int column] => Cell(row, column);
        public int PaySlipListLength => Rows.Count;
    }

    public class LeaveTypeListTable : VfpTable
    {
        [IndexerName("LeaveTypeList")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveTypeListLength => Rows.Count;
    }

    public class EmployeeInfoTable : VfpTable
    {
        [IndexerName("EmployeeInfo")]
        public string this[int row, int column] => Cell(row, column);
        public int EmployeeInfoLength => Rows.Count;
    }

    public class UserListTable : VfpTable
    {
        [IndexerName("UserList")]
        public string this[int row, int column] => Cell(row, column);
        public int UserListLength => Rows.Count;
    }

    public class LeaveForApprovalHODTable : VfpTable
    {
        [IndexerName("LeaveForApprovalHOD")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveForApprovalHODLength => Rows.Count;
    }

    public class LeaveForApprovalTable : VfpTable
    {
        [IndexerName("LeaveForApproval")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveForApprovalLength => Rows.Count;
    }

    public class LeaveHistoryListTable : VfpTable
    {
        [IndexerName("LeaveHistoryList")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveHistoryListLength => Rows.Count;
    }

    public class ApprovedLeaveTable : VfpTable
    {
        [IndexerName("ApprovedLeave")]
        public string this[int row, int column] => Cell(row, column);
        public int ApprovedLeaveLength => Rows.Count;
    }

    public class EditLeaveListTable : VfpTable
    {
        [IndexerName("EditLeaveList")]
        public string this[int row, int column] => Cell(row, column);
        public int EditLeaveListLength => Rows.Count;
    }

    public class LeaveAcknowledgementTable : VfpTable
    {
        [IndexerName("LeaveAcknowledgement")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveAcknowledgementLength => Rows.Count;
    }

    public class LeavePendingAcknowledgementTable : VfpTable
    {
        [IndexerName("LeavePendingAcknowledgement")]
        public string this[int row, int column] => Cell(row, column);
        public int LeavePendingAcknowledgementLength => Rows.Count;
    }

    public class LeaveCanceledAcknowledgementTable : VfpTable
    {
        [IndexerName("LeaveCanceledAcknowledgement")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveCanceledAcknowledgementLength => Rows.Count;
    }

    public class LeaveApprovedAcknowledgementTable : VfpTable
    {
        [IndexerName("LeaveApprovedAcknowledgement")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveApprovedAcknowledgementLength => Rows.Count;
    }

    public class LeaveRejectedAcknowledgementTable : VfpTable
    {
        [IndexerName("LeaveRejectedAcknowledgement")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveRejectedAcknowledgementLength => Rows.Count;
    }

    public class DepartmentListTable : VfpTable
    {
        [IndexerName("DepartmentList")]
        public string this[int row, int column] => Cell(row, column);
        public int DepartmentListLength => Rows.Count;
    }

    public class EmployeeSearchListTable : VfpTable
    {
        [IndexerName("EmployeeSearchList")]
        public string this[int row, int column] => Cell(row, column);
        public int EmployeeSearchListLength => Rows.Count;
    }

    public class EmployeeSearchListPictTable : VfpTable
    {
        [IndexerName("EmployeeSearchListPict")]
        public string this[int row, int column] => Cell(row, column);
        public int EmployeeSearchListPictLength => Rows.Count;
    }

    public class EmployeeInformationListTable : VfpTable
    {
        [IndexerName("EmployeeInformationList")]
        public string this[int row, int column] => Cell(row, column);
        public int EmployeeInformationListLength => Rows.Count;
    }

    public class MemoListTable : VfpTable
    {
        [IndexerName("MemoList")]
        public string this[int row, int column] => Cell(row, column);
        public int MemoListLength => Rows.Count;
    }

    public class RetrieveMemoTable : VfpTable
    {
        [IndexerName("RetrieveMemo")]
        public string this[int row, int column] => Cell(row, column);
        public int RetrieveMemoLength => Rows.Count;
    }

    public class RetrieveEmpMemoTable : VfpTable
    {
        [IndexerName("RetrieveEmpMemo")]
        public string this[int row, int column] => Cell(row, column);
        public int RetrieveEmpMemoLength => Rows.Count;
    }

    public class EmailListTable : VfpTable
    {
        [IndexerName("EmailList")]
        public string this[int row, int column] => Cell(row, column);
        public int EmailListLength => Rows.Count;
    }

    public class companypictTable : VfpTable
    {
        [IndexerName("companypict")]
        public string this[int row, int column] => Cell(row, column);
        public int companypictLength => Rows.Count;
    }

    public class entitlementTable : VfpTable
    {
        [IndexerName("entitlement")]
        public string this[int row, int column] => Cell(row, column);
        public int entitlementLength => Rows.Count;
    }

    public class ApprovedLeaveHODTable : VfpTable
    {
        [IndexerName("ApprovedLeaveHOD")]
        public string this[int row, int column] => Cell(row, column);
        public int ApprovedLeaveHODLength => Rows.Count;
    }

    public class SageArrayTable : VfpTable
    {
        [IndexerName("SageArray")]
        public string this[int row, int column] => Cell(row, column);
        public int SageArrayLength => Rows.Count;
    }

    public class PayEmpListTable : VfpTable
    {
        [IndexerName("PayEmpList")]
        public string this[int row, int column] => Cell(row, column);
        public int PayEmpListLength => Rows.Count;
    }

    public class CompanyInfoTable : VfpTable
    {
        [IndexerName("CompanyInfo")]
        public string this[int row, int column] => Cell(row, column);
        public int CompanyInfoLength => Rows.Count;
    }

    public class awlistTable : VfpTable
    {
        [IndexerName("awlist")]
        public string this[int row, int column] => Cell(row, column);
        public int awlistLength => Rows.Count;
    }

    public class LeaveTable : VfpTable
    {
        [IndexerName("Leave")]
        public string this[int row, int column] => Cell(row, column);
        public int LeaveLength => Rows.Count;
    }
}
