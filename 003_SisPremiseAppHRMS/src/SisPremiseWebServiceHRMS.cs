/*
 * Declares the data shapes that the HRMS web service hands back. Most are wrapper classes that
 * hold one list and carry a column count, paired with row classes whose properties are tagged with
 * 1-based column positions, so each row's layout is fixed by those numbers and not by property
 * names. Alongside them sit plain result classes that report a single flag, message or count, and
 * a session class carrying the app id, version and company list. One row class, the employee
 * picture row, keeps a file path and reads that file's bytes when asked.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.IO;
using SisPremiseAppHRMS.Core;

namespace SisPremiseAppHRMS
{
    /// <summary>
    /// Declares 3 columns, matching CompanyInfo, whose fields are tagged 1 to 3. In every pair
    /// shown here, the wrapper's count equals the highest field index of its row type, so adding a
    /// tagged field to a row means raising this number too.
    /// </summary>
    public class GetCompanyListResult
    {
        [VfpIndexedColumnTable(3)]
        public List<CompanyInfo> CompanyList { get; set; }
    }

    /// <summary>
    /// Holds the same CompanyInfo list as GetCompanyListResult but without a column-table tag, so
    /// this list is an ordinary property next to AppId and Version.
    /// </summary>
    public class SisAppSession
    {
        public string AppId { get; set; }
        public string Version { get; set; }
        
        public List<CompanyInfo> CompanyList { get; set; }        
    }

    /// <summary>
    /// Five columns, matching PayslipListInfo. A payslip comes back as many name/value rows, each
    /// with its own type and group, not as a single object with one property per pay item.
    /// </summary>
    public class GetPayslipListResult
    {
        [VfpIndexedColumnTable(5)]
        public List<PayslipListInfo> PaySlipList { get; set; }
    }

    /// <summary>
    /// Three columns, matching GetEmployeeInfo, so employee details also arrive as name/value rows
    /// plus an image column.
    /// </summary>
    public class GetEmployeeInfoResult
    {
        [VfpIndexedColumnTable(3)]
        public List<GetEmployeeInfo> EmployeeInfo { get; set; }
    }

    /// <summary>
    /// One column only: each row of the user list is a bare user id.
    /// </summary>
    public class GetUserListResult
    {
        [VfpIndexedColumnTable(1)]
        public List<GetUserList> UserList { get; set; }
    }
    /// <summary>
    /// 17 columns. The HOD approval row repeats the 15 columns of GetLeaveForApprovalList in the
    /// same order and adds empname at 16 and recordno at 17.
    /// </summary>
    public class GetLeaveApprovalHODResult
    {
        [VfpIndexedColumnTable(17)]
        public List<GetLeaveApprovalHOD> LeaveForApprovalHOD { get; set; }
    }

    public class GetLeaveForApprovalResult
    {

        /// <summary>
        /// 15 columns. In this row section sits at 14 and leaveday at 15.
        /// </summary>
        [VfpIndexedColumnTable(15)]
        public List<GetLeaveForApprovalList> LeaveForApproval { get; set; }

    }
    public class GetLeaveTypeListResult
    {
        [VfpIndexedColumnTable(2)]
        public List<GetLeaveTypeList> LeaveTypeList { get; set; }
    }
    public class GetLeaveHistoryListResult
    {
        /// <summary>
        /// 14 columns. The history row has no section column, so leaveday moves up to 14.
        /// </summary>
        [VfpIndexedColumnTable(14)]
        public List<GetLeaveHistoryList> LeaveHistoryList { get; set; }

    }
    public class GetLeaveEditListResult
    {
        /// <summary>
        /// 15 columns, but here leaveday is 14 and section is 15, the reverse of
        /// GetLeaveForApprovalList. Copying a row layout between these leave types would therefore
        /// put the two values in each other's places.
        /// </summary>
        [VfpIndexedColumnTable(15)]
        public List<GetLeaveEditList> EditLeaveList { get; set; }
    }
    public class GetApproveLeaveListResult
    {

        /// <summary>
        /// Nine columns. Each row is one date of leave (dateofleave), not a from/to range like the
        /// other leave rows.
        /// </summary>
        [VfpIndexedColumnTable(9)]
        public List<GetApproveLeaveList> ApprovedLeave { get; set; }

    }
    /// <summary>
    /// All five email acknowledgement wrappers share the same three-column shape of email, content
    /// and subject. They differ only in row type and property name.
    /// </summary>
    public class GetEmailLeaveAppResult
    {
        [VfpIndexedColumnTable(3)]
        public List<GetEmailLeaveApp> LeaveAcknowledgement { get; set; }
    }
    public class GetEmailLeavePendingResult
    {
        [VfpIndexedColumnTable(3)]
        public List<GetEmailLeavePending> LeavePendingAcknowledgement { get; set; }
    }
    public class GetEmailLeaveCancelledResult
    {
        [VfpIndexedColumnTable(3)]
        public List<GetEmailLeaveCancelled> LeaveCanceledAcknowledgement { get; set; }
    }
    public class GetEmailLeaveApprovedResult
    {
        [VfpIndexedColumnTable(3)]
        public List<GetEmailLeaveApproved> LeaveApprovedAcknowledgement { get; set; }
    }
    public class GetEmailLeaveRejectedResult
    {
        [VfpIndexedColumnTable(3)]
        public List<GetEmailLeaveRejected> LeaveRejectedAcknowledgement { get; set; }
    }
    public class GetDepartmentListResult
    {
        /// <summary>
        /// Two columns, matching GetDepartmentList's code and name.
        /// </summary>
        [VfpIndexedColumnTable(2)]
        public List<GetDepartmentList> DepartmentList { get; set; }
    }

    public class GetSearchEmployeeResult
    {
        /// <summary>
        /// Eight columns, matching GetSearchEmployeeList, which ends at Designation.
        /// </summary>
        [VfpIndexedColumnTable(8)]
        public List<GetSearchEmployeeList> EmployeeSearchList { get; set; }
    }

    public class GetSearchEmployeeListPictResult
    {

        /// <summary>
        /// Two columns, matching GetSearchEmployeeListPict's EmpNo and Picture. Thumbnail carries
        /// no index, so it is not one of the counted columns.
        /// </summary>
        [VfpIndexedColumnTable(2)]
        public List<GetSearchEmployeeListPict> EmployeeSearchListPict { get; set; }

    }

    public class GetSearchEmployeeInformationResult
    {

        [VfpIndexedColumnTable(8)]
        public List<GetSearchEmployeeInformation> EmployeeInformationList { get; set; }

    }

    public class GetMemoListResult
    {
        [VfpIndexedColumnTable(7)]
        public List<GetMemoList> MemoList { get; set; }
    }

    public class RetrieveMemoListResult
    {
        [VfpIndexedColumnTable(2)]
        public List<RetrieveMemoList> RetrieveMemo { get; set; }

    }

    public class GetEmpMemoListResult
    {
        [VfpIndexedColumnTable(10)]
        public List<GetEmpMemoList> RetrieveEmpMemo { get; set; }

    }

    public class GetEmailListResult
    {
        [VfpIndexedColumnTable(1)]
        public List<GetEmailList> EmailList { get; set; }

    }

    public class GetMessageListResult2
    {
        /// <summary>
        /// Wraps the same GetMessageList row type as GetMessageListResult, but declares 6 columns
        /// instead of 12. The two wrappers therefore describe different table widths for one row
        /// type.
        /// </summary>
        [VfpIndexedColumnTable(6)]
        public List<GetMessageList> GetMessageList2 { get; set; }

    }

    public class GetCompanyLogoResult
    {
        [VfpIndexedColumnTable(3)]
        public List<GetCompanyLogo> companypict { get; set; }
    }

    public class GetEntitlementResult
    {
        [VfpIndexedColumnTable(8)]
        public List<GetEntitlement> entitlement { get; set; }
    }

    public class GetApprovedHODResult
    {
        [VfpIndexedColumnTable(16)]
        public List<GetApprovedHOD> ApprovedLeaveHOD { get; set; }
    }
    
    public class GetPayEmpListResult
    {
        [VfpIndexedColumnTable(3)]
        public List<GetPayEmpList> PayEmpList { get; set; }
    }

    public class GetListOfCompanyResult
    {
        [VfpIndexedColumnTable(2)]
        public List<GetListOfCompany> CompanyList { get; set; }
    }

    public class GetCompanyInfoResult
    {
        [VfpIndexedColumnTable(8)]
        public List<GetCompanyInfo> CompanyInfo { get; set; }
    }

    public class GetEmployeeDetailListResult
    {
        [VfpIndexedColumnTable(26)]
        public List<GetEmployeeDetailList> PayEmpList { get; set; }

    }

    /// <summary>
    /// Several wrappers from here on name their list awlist even though each holds a different row
    /// type. A caller must go by the wrapper type, not the property name.
    /// </summary>
    public class AwListInfoResult
    {
        [VfpIndexedColumnTable(3)]
        public List<AwListInfo> awlist { get; set; }
    }

    public class CounCodeInfoResult
    {
        [VfpIndexedColumnTable(2)]
        public List<CounCodeInfo> awlist { get; set; }
    }

    public class AwTotalInfoResult
    {
        [VfpIndexedColumnTable(2)]
        public List<AwTotalInfo> awlist { get; set; }
    }

    public class GetProcessPayInfoResult
    {
        [VfpIndexedColumnTable(8)]
        public List<GetProcessPayInfo> awlist { get; set; }
    }

    public class PaySummaryInfoGraphResult
    {
        [VfpIndexedColumnTable(2)]
        public List<PaySummaryInfoGraph> awlist { get; set; }
    }

    public class NumberOfEmployeeListResult
    {
        [VfpIndexedColumnTable(2)]
        public List<NumberOfEmployeeList> awlist { get; set; }

    }
    public class GetMessageListResult
    {

        /// <summary>
        /// Twelve columns for GetMessageList rows, exposed under the property name SageArray, which
        /// MessageResultResult and ShowMessageInboxResult also use.
        /// </summary>
        [VfpIndexedColumnTable(12)]
        public List<GetMessageList> SageArray { get; set; }

    }

    public class MessageResultResult
    {

        [VfpIndexedColumnTable(2)]
        public List<MessageResult> SageArray { get; set; }

    }

    public class ShowMessageInboxResult
    {

        [VfpIndexedColumnTable(2)]
        public List<ShowMessageInbox> SageArray { get; set; }

    }

    public class GetLeaveDaysResult
    {

        [VfpIndexedColumnTable(3)]
        public List<GetLeaveDays> Leave { get; set; }

    }

    /// <summary>
    /// One company row. Name, id and login data take columns 1 to 3 in that order.
    /// </summary>
    public class CompanyInfo
    {
        [VfpIndexedColumnTableField(1)]
        public string CompanyName { get; set; }

        [VfpIndexedColumnTableField(2)]
        public string CompanyId { get; set; }

        [VfpIndexedColumnTableField(3)]
        public string LoginData { get; set; }

    }

    /// <summary>
    /// A plain flag-and-message result with no column tags. Message can explain the outcome whether
    /// Authenticated is true or false.
    /// </summary>
    public class ValidateUserResult
    {
        public bool Authenticated { get; set; }
        public string Message { get; set; }
    }

    public class CheckNotification
    {
        public bool NotAuthenticated { get; set; }
        public bool NotMessage { get; set; }
    }

    /// <summary>
    /// Same flag-and-message pattern as ValidateUserResult, used for the leave-date check.
    /// </summary>
    public class ValidateLeaveDateResult
    {
        public bool LeaveAuthenticate { get; set; }
        public string LeaveMessage { get; set; }
    }

    public class ApprovingManagerResult
    {
        public string ManagerID { get; set; }
        public string ManagerName { get; set; }
    }

    /// <summary>
    /// The count is a decimal, so a value such as 1.5 days is held exactly rather than rounded.
    /// </summary>
    public class NoOfLeaveDays
    {
        public decimal LeaveCount { get; set; }
    }

    public class TableUpdatedResult
    {
        public bool LeaveApplied { get; set; }
    }

    /// <summary>
    /// Pairs the edit outcome with a message, unlike ApproveLeaveResult and TableUpdatedResult,
    /// which return only a flag.
    /// </summary>
    public class LeaveEditResult
    {
        public bool LeaveEdited { get; set; }
        public string LeaveEditMessage { get; set; }
    }
    public class ApproveLeaveResult
    {
        public bool LeaveApproved { get; set; }
    }

    /// <summary>
    /// One payslip line. FieldGroup and FieldTypeG let the caller group lines, while FieldName and
    /// FieldValue carry the item itself.
    /// </summary>
    public class PayslipListInfo
    {
        [VfpIndexedColumnTableField(1)]
        public string FieldName { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string FieldValue { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string FieldType { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string FieldGroup { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string FieldTypeG { get; set; }
    }

    public class GetEmployeeInfo
    {
        [VfpIndexedColumnTableField(1)]
        public string FieldName { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string FieldValue { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string FieldImage { get; set; }
    }

    /// <summary>
    /// Only UserId is tagged, as column 1, which matches the one-column GetUserListResult.
    /// </summary>
    public class GetUserList
    {
        [VfpIndexedColumnTableField(1)]
        public string UserId { get; set; }



    }

    /// <summary>
    /// Pending-leave row. Dates are strings here, so any parsing or formatting happens outside
    /// these classes.
    /// </summary>
    public class GetLeaveForApprovalList
    {

        [VfpIndexedColumnTableField(1)]
        public string EmployeeNo { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string datefrom { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string dateto { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string leavecode { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string dateapplied { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string dateapproved1 { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string approvedby1 { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string remark1 { get; set; }
        [VfpIndexedColumnTableField(9)]
        public string dateapproved2 { get; set; }
        [VfpIndexedColumnTableField(10)]
        public string approvedby2 { get; set; }
        [VfpIndexedColumnTableField(11)]
        public string status { get; set; }
        [VfpIndexedColumnTableField(12)]
        public string remarks2 { get; set; }
        [VfpIndexedColumnTableField(13)]
        public string dateenter { get; set; }
        [VfpIndexedColumnTableField(14)]
        public string section { get; set; }
        [VfpIndexedColumnTableField(15)]
        public string leaveday { get; set; }

    }
    /// <summary>
    /// Same first 13 columns as the pending-leave row. The position of each field, not its name,
    /// decides which column value it receives.
    /// </summary>
    public class GetLeaveHistoryList
    {

        [VfpIndexedColumnTableField(1)]
        public string EmployeeNo { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string datefrom { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string dateto { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string leavecode { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string dateapplied { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string dateapproved1 { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string approvedby1 { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string remark1 { get; set; }
        [VfpIndexedColumnTableField(9)]
        public string dateapproved2 { get; set; }
        [VfpIndexedColumnTableField(10)]
        public string approvedby2 { get; set; }
        [VfpIndexedColumnTableField(11)]
        public string status { get; set; }
        [VfpIndexedColumnTableField(12)]
        public string remarks2 { get; set; }
        [VfpIndexedColumnTableField(13)]
        public string dateenter { get; set; }
        [VfpIndexedColumnTableField(14)]
        public string leaveday { get; set; }

    }
    /// <summary>
    /// Same fields as the pending-leave row, but with leaveday and section in swapped positions 14
    /// and 15.
    /// </summary>
    public class GetLeaveEditList
    {

        [VfpIndexedColumnTableField(1)]
        public string EmployeeNo { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string datefrom { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string dateto { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string leavecode { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string dateapplied { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string dateapproved1 { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string approvedby1 { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string remark1 { get; set; }
        [VfpIndexedColumnTableField(9)]
        public string dateapproved2 { get; set; }
        [VfpIndexedColumnTableField(10)]
        public string approvedby2 { get; set; }
        [VfpIndexedColumnTableField(11)]
        public string status { get; set; }
        [VfpIndexedColumnTableField(12)]
        public string remarks2 { get; set; }
        [VfpIndexedColumnTableField(13)]
        public string dateenter { get; set; }
        [VfpIndexedColumnTableField(14)]
        public string leaveday { get; set; }
        [VfpIndexedColumnTableField(15)]
        public string section { get; set; }

    }
    /// <summary>
    /// A code and description pair, two columns.
    /// </summary>
    public class GetLeaveTypeList
    {

        [VfpIndexedColumnTableField(1)]
        public string leavecode { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string leavedesc { get; set; }

    }

    /// <summary>
    /// A nine-column row. Besides approvedby it carries both name and appname, at positions 7 and
    /// 9.
    /// </summary>
    public class GetApproveLeaveList
    {

        [VfpIndexedColumnTableField(1)]
        public string employeeno { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string dateofleave { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string leavecode { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string section { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string dateapplied { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string approvedby { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string name { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string type { get; set; }
        [VfpIndexedColumnTableField(9)]
        public string appname { get; set; }

    }

    /// <summary>
    /// The widest row shown, at 17 columns. recordno is last at 17, after the employee name at 16.
    /// </summary>
    public class GetLeaveApprovalHOD
    {

        [VfpIndexedColumnTableField(1)]
        public string EmployeeNo { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string datefrom { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string dateto { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string leavecode { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string dateapplied { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string dateapproved1 { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string approvedby1 { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string remark1 { get; set; }
        [VfpIndexedColumnTableField(9)]
        public string dateapproved2 { get; set; }
        [VfpIndexedColumnTableField(10)]
        public string approvedby2 { get; set; }
        [VfpIndexedColumnTableField(11)]
        public string status { get; set; }
        [VfpIndexedColumnTableField(12)]
        public string remarks2 { get; set; }
        [VfpIndexedColumnTableField(13)]
        public string dateenter { get; set; }
        [VfpIndexedColumnTableField(14)]
        public string section { get; set; }
        [VfpIndexedColumnTableField(15)]
        public string leaveday { get; set; }
        [VfpIndexedColumnTableField(16)]
        public string empname { get; set; }
        [VfpIndexedColumnTableField(17)]
        public string recordno { get; set; }
    }

    /// <summary>
    /// Each email row gives the recipient in column 1, the body in 2 and the subject in 3. The four
    /// classes that follow repeat this exact order.
    /// </summary>
    public class GetEmailLeaveApp
    {

        [VfpIndexedColumnTableField(1)]
        public string email { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string content { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string subject { get; set; }

    }

    public class GetEmailLeavePending
    {

        [VfpIndexedColumnTableField(1)]
        public string email { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string content { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string subject { get; set; }

    }

    public class GetEmailLeaveCancelled
    {

        [VfpIndexedColumnTableField(1)]
        public string email { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string content { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string subject { get; set; }

    }

    public class GetEmailLeaveApproved
    {

        [VfpIndexedColumnTableField(1)]
        public string email { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string content { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string subject { get; set; }

    }

    public class GetEmailLeaveRejected
    {

        [VfpIndexedColumnTableField(1)]
        public string email { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string content { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string subject { get; set; }

    }
    /// <summary>
    /// Code in column 1, name in column 2.
    /// </summary>
    public class GetDepartmentList
    {
        [VfpIndexedColumnTableField(1)]
        public string DeptCode { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string DeptName { get; set; }
    }

    /// <summary>
    /// Eight columns in order: number, name, email, phone, sageid, department code and name, then
    /// designation.
    /// </summary>
    public class GetSearchEmployeeList
    {
        [VfpIndexedColumnTableField(1)]
        public string EmpNo { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string Name { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string Email { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string Phone { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string sageid { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string deptcode { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string deptname { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string Designation { get; set; }
    }

    /// <summary>
    /// Employee picture row. The picture path is stored privately when set, and its file bytes are
    /// exposed through Thumbnail, while Picture itself never gives the path back.
    /// </summary>
    public class GetSearchEmployeeListPict
    {
        /// <summary>
        /// Holds the trimmed path from the Picture setter. It stays null until Picture is set.
        /// </summary>
        private string _Picture;
        /// <summary>
        /// Computed on every read, with no caching. Each get touches the file system again, so
        /// reading it twice reads the file twice.
        /// </summary>
        public byte[] Thumbnail
        {
            get
            {

                // A row whose picture column was never set, or was blank after trimming, yields
                // null here before any file access.
                if (string.IsNullOrEmpty(_Picture))
                {
                    return null;
                }

                // A path that does not point to an existing file gives null rather than an
                // exception. File.Exists also returns false when the path cannot be checked, for
                // example because of access rights.
                if (!File.Exists(_Picture))
                {
                    return null;
                }

                // Reads the whole file into memory at once. If the file disappears or is locked
                // between the exists check and this call, ReadAllBytes throws.
                return File.ReadAllBytes(_Picture);
            }
        }
        [VfpIndexedColumnTableField(1)]
        public string EmpNo { get; set; }

        /// <summary>
        /// Column 2 of the picture table, which matches the two-column
        /// GetSearchEmployeeListPictResult.
        /// </summary>
        [VfpIndexedColumnTableField(2)]
        public string Picture
        {
            get
            {
                // Always returns null, so the stored path is never exposed through this property.
                // Callers get the image through Thumbnail instead.
                return null;
            }
            set
            {
                // Trimming removes padding around the stored path, so " a.jpg " is looked up as
                // "a.jpg". A null value throws NullReferenceException here, so this setter must
                // always receive a string.
                _Picture = value.Trim();
            }
        }
    }



}
