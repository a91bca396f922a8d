/*
 * Each job of the app is driven against answer files that a PayrollData instance writes into its
 * own folder. d.Csv sets the rows that a named call answers with. The d.App method is then called,
 * and its rows, with values turned into numbers, booleans or dates, are checked with Col. Col
 * counts from 1, and Row(n, p) gives fields p1 to pn. d.Log returns one comma-joined line of
 * arguments for each time a named call was made. The answer name often differs from the method
 * name.
 */
using System;
using System.IO;
using System.Linq;
using global::SisPremiseAppHRMS;
using Xunit;
using static Program.Tests.SisPremiseAppHRMS.PayrollData;

namespace Program.Tests.SisPremiseAppHRMS
{
    /// <summary>Each job's calls, behind the refused licence check, on a data folder the test writes.</summary>
    [Collection("Premise")]
    public class CallTests
    {
        [Fact]
        public void H2_InternetNoticesAnswerFromAutomationServer()
        {
            PayrollData d = new PayrollData();
            d.Csv("OnInternetConnected", "1,Connected at head office");

            // Result comes from the answer's first field and Message from its second. The
            // disconnected notice has no answer file and gives 0.
            Assert.Equal(1, d.App.OnInternetConnected().Result);
            Assert.Equal("Connected at head office", d.App.OnInternetConnected().Message);
            Assert.Equal(0, d.App.OnInternetDisconnected().Result);
            // Two empty lines mean the connected call ran twice with no arguments.
            Assert.Equal(new[] { "", "" }, d.Log("OnInternetConnected"));
        }

        [Fact]
        public void H3_CompaniesSessionAndLogo()
        {
            PayrollData d = new PayrollData();
            string f = d.Folder, logo = Path.Combine(f, "logo.png");
            File.WriteAllBytes(logo, new byte[] { 1, 2, 3 });
            d.Csv("GetCompanyList", "Acme Pte Ltd,C01,acme", "Beta Sdn Bhd,C02,beta");
            d.Csv("GetListOfCompany", "C01,Acme", "C02,Beta");
            d.Csv("GetCompanyInformation", Row(8, "a"), Row(8, "b"));
            // The first logo path carries spaces on both sides, and the file still loads.
            d.Csv("getCompanyLogo", "C01," + f + ", " + logo + " ", "C02," + f + "," + logo);

            // Company IDs come from the answer's second field. Login name and password do not
            // reach the log.
            Assert.Equal(new[] { "C01", "C02" }, d.App.GetActiveCompanyList("admin", "secret").Select(c => c.CompanyId));
            // The session reads the same answer as the company list, which is why GetCompanyList
            // is logged twice below.
            SisAppSession session = d.App.InitSisAppSession("");
            Assert.Equal("SUBSPAY", session.AppId);
            Assert.Equal("Beta Sdn Bhd", session.CompanyList[1].CompanyName);
            Assert.Equal("Beta", Col(d.App.GetListOfCompany()[1], 2));
            Assert.Equal("b8", Col(d.App.GetCompanyInfo(f, "C01", "ann")[1], 8));
            Assert.Equal(new byte[] { 1, 2, 3 }, d.App.GetCompanyLogo(f, "C01")[0].Thumbnail);
            Assert.Equal(new[] { "", "" }, d.Log("GetCompanyList"));
            Assert.Equal(new[] { f + ",C01,ann" }, d.Log("GetCompanyInformation"));
            Assert.Equal(new[] { f + ",C01" }, d.Log("getCompanyLogo"));
        }

        [Fact]
        public void H4_UsersAndAccess()
        {
            PayrollData d = new PayrollData();
            string f = d.Folder;
            d.Csv("CheckLogin", "true,Welcome");
            d.Csv("CheckNotification", "false,true");
            d.Csv("CheckHRUser", "true,HR");
            d.Csv("GetUserName", "true,Ann Lee");
            d.Csv("GetUserList", "ann", "bob");
            d.Csv("UpdateSageUserId", "true,updated");
            d.Csv("SageUserIdReject", "false,rejected");
            UserInfo users = new UserInfo { UserList = new[] {
                new UserList { Email = "ann@x.com", GivenName = "Ann", SageUserId = 7, CompanyIdList = new[] { "C01", "C02" } },
                new UserList { Email = "bob@x.com", SageUserId = 8, CompanyIdList = new string[0] } } };

            // This reads CheckLogin. The logged line puts the company before the folder and ends
            // with the empty last argument.
            Assert.True(d.App.GetValidationList("C01", f, "ann", ""));
            Assert.False(d.App.CheckNotificationValue(f, "C01", "ann"));
            Assert.True(d.App.CheckHRUser(f, "C01", "ann"));
            Assert.False(d.App.CheckManagerUser(f, "C01", "ann"));
            Assert.Equal("Ann Lee", d.App.GetUserName(f, "C01", "ann"));
            Assert.Equal(new object[] { "ann", "bob" }, d.App.GetUserList(f).Select(u => Col(u, 1)));
            // Users are flattened into one argument: fields joined by |, unset ones left empty,
            // company IDs joined by spaces and users joined by ;.
            Assert.True(d.App.UpdateUserInfo(users));
            Assert.False(d.App.RejectSageId("ann@x.com", "C01"));
            Assert.Equal(new[] { "C01," + f + ",ann," }, d.Log("CheckLogin"));
            Assert.Equal(new[] { "ann@x.com|||||Ann||7|C01 C02;bob@x.com|||||||8|" }, d.Log("UpdateSageUserId"));
            Assert.Equal(new[] { "ann@x.com,C01" }, d.Log("SageUserIdReject"));
        }

        [Fact]
        public void H5_ApplyingForLeave()
        {
            PayrollData d = new PayrollData();
            string f = d.Folder;
            d.Csv("GetLeaveTypeListResult", "AL,Annual Leave", "MC,Medical Leave");
            d.Csv("ApplyLeaveCount", "2.5");
            d.Csv("ApplyLeaveValidation", "true,ok");
            d.Csv("ApplyLeave", "true");
            d.Csv("GetLeaveEntitlement", "AL,14,2,16,5.5,10.5,0,0", "MC,14,0,14,1,13,0,0");
            d.Csv("GetLeaveTypeTotal", "AL,14,2,16,5.5,10.5,0,0");
            d.Csv("DaysFromLeave", "2024-03-04,2024-03-06,AL", "2024-01-02,2024-01-02,MC");

            Assert.Equal(new object[] { "AL", "MC" }, d.App.GetLeaveTypeList(f, "C01", "ann").Select(r => Col(r, 1)));
            // The single field "2.5" comes back as a decimal.
            Assert.Equal(2.5m, d.App.GetNumberOfDays(f, "C01", "ann", "AL", "2024-03-04", "2024-03-06", "PM"));
            Assert.True(d.App.GetValidationDate(f, "C01", "ann", "AL", "2024-03-04", "2024-03-06", "trip", ""));
            Assert.True(d.App.ApplyLeave(f, "C01", "ann", "AL", "2024-03-04", "2024-03-06", "trip", "", "2.5", "PM"));
            // Column 5 of the entitlement rows is read as decimals 5.5 and 1.
            Assert.Equal(new object[] { 5.5m, 1m }, d.App.GetEntitlement(f, "C01", "ann").Select(r => Col(r, 5)));
            Assert.Single(d.App.GetLeaveTypeTotal(f, "C01", "ann", "AL"));
            Assert.Equal("MC", Col(d.App.GetNumberDaysLastLeave(f, "ann")[1], 3));
            // ApplyLeave passes all ten arguments through in order, empty ones included.
            Assert.Equal(new[] { f + ",C01,ann,AL,2024-03-04,2024-03-06,trip,,2.5,PM" }, d.Log("ApplyLeave"));
            Assert.Equal(new[] { f + ",C01,ann,AL" }, d.Log("GetLeaveTypeTotal"));
        }

        [Fact]
        public void H6_ApprovingLeave()
        {
            PayrollData d = new PayrollData();
            string f = d.Folder;
            d.Csv("GetApprovingManager", "M01,Mary Manager");
            d.Csv("GetPendingApproval", Row(15, "a"), Row(15, "b"));
            d.Csv("GetPendingApprovalHOD", Row(17, "a"), Row(17, "b"));
            d.Csv("ApproveLeave", "true");
            d.Csv("GetApprovedLeave", Row(9, "a"), Row(9, "b"));
            d.Csv("GetApprovedHOD", Row(16, "a"), Row(16, "b"));
            d.Csv("GetLeaveHistory", Row(14, "a"), Row(14, "b"));
            d.Csv("GetDataToEdit", Row(15, "a"), Row(15, "b"));
            d.Csv("EditCancelLeave", "true,edited");
            d.Csv("CancelApprovedLeave", "false,payroll closed");

            Assert.Equal("Mary Manager", d.App.GetApprovingManager(f, "C01", "ann"));
            Assert.Equal("b15", Col(d.App.GetLeaveForApprovalList(f, "C01", "mary", "date", "A")[1], 15));
            // This reads GetPendingApprovalHOD. Its two empty trailing arguments show up as the
            // two trailing commas in its log line.
            Assert.Equal("b17", Col(d.App.GetLeaveForApprovalListHOD(f, "C01", "mary", "date", "A", "", "")[1], 17));
            Assert.True(d.App.ApproveLeave(f, "C01", "mary", "AL", "2024-03-04", "2024-03-06", "PM", "E01"));
            Assert.Equal("b9", Col(d.App.GetApprovedList(f, "C01", "mary", "E01", "03", "date", "D")[1], 9));
            Assert.Equal("b16", Col(d.App.GetApprovedLeaveHOD(f, "C01", "mary", "date", "D", "1", "10")[1], 16));
            Assert.Equal("b14", Col(d.App.GetLeaveHistoryList(f, "C01", "ann", "1", "10", "date", "D")[1], 14));
            Assert.Equal("a1", Col(d.App.GetLeaveEditList(f, "C01", "ann", "AL", "2024-03-04", "2024-03-06", "PM", "E01")[0], 1));
            Assert.True(d.App.DoEditCancelLeave(f, "C01", "ann", "AL", "2024-03-05", "2024-03-06", "trip", "", "1.5", "PM", "E", "E01", "2024-03-04", "AL", "PM"));
            // The false comes from the answer's first field. The second field, the reason, is not
            // returned.
            Assert.False(d.App.DoCancelApprovedLeave(f, "C01", "mary", "E01", "2024-03-04", "AL", "PM", "wrong"));
            Assert.Equal(new[] { f + ",C01,mary,AL,2024-03-04,2024-03-06,PM,E01" }, d.Log("ApproveLeave"));
            Assert.Equal(new[] { f + ",C01,mary,date,A,," }, d.Log("GetPendingApprovalHOD"));
            Assert.Equal(new[] { f + ",C01,ann,AL,2024-03-05,2024-03-06,trip,,1.5,PM,E,E01,2024-03-04,AL,PM" }, d.Log("EditCancelLeave"));
        }

        [Fact]
        public void H7_LeaveEmails()
        {
            PayrollData d = new PayrollData();
            string f = d.Folder;
            // Each email answer has two rows whose third field is the answer's own name. Matching
            // that field proves each method reads the right answer.
            foreach (string vfp in new[] { "SendLeaveAcknowledgement", "SendPendingApproval", "SendCancelLeaveAcknowledgement", "SendLeaveApprovedAcknowledgement",
                "SendLeaveRejectedAcknowledgement", "SendLeaveApprovedCancelNotification", "ReApplyLeaveNotification" })
                d.Csv(vfp, "mary@x.com,Leave of Ann," + vfp, "hr@x.com,Leave of Ann," + vfp);

            Assert.Equal("SendLeaveAcknowledgement", Col(d.App.GetEmailLeaveAppList(f, "C01", "ann", "2024-03-04", "2024-03-06")[1], 3));
            Assert.Equal("SendPendingApproval", Col(d.App.GetEmailLeavePending(f, "C01", "ann", "2024-03-04", "2024-03-06", "http://hr/approve")[1], 3));
            Assert.Equal("SendCancelLeaveAcknowledgement", Col(d.App.GetEmailCancelled(f, "C01", "ann", "2024-03-04", "2024-03-06")[1], 3));
            Assert.Equal("SendLeaveApprovedAcknowledgement", Col(d.App.GetEmailApproved(f, "C01", "mary", "2024-03-04", "2024-03-06", "E01")[1], 3));
            Assert.Equal("SendLeaveRejectedAcknowledgement", Col(d.App.GetEmailRejected(f, "C01", "mary", "2024-03-04", "2024-03-06", "E01")[1], 3));
            Assert.Equal("hr@x.com", Col(d.App.SendLeaveApprovedCancelNotification(f, "C01", "mary", "2024-03-04", "E01")[1], 1));
            Assert.Equal(2, d.App.ReApplyLeaveNotification(f, "C01", "ann", "2024-03-05", "2024-03-06", "2024-03-04", "2024-03-06", "E01").Count);
            Assert.Equal(new[] { f + ",C01,ann,2024-03-04,2024-03-06,http://hr/approve" }, d.Log("SendPendingApproval"));
            Assert.Equal(new[] { f + ",C01,ann,2024-03-05,2024-03-06,2024-03-04,2024-03-06,E01" }, d.Log("ReApplyLeaveNotification"));
        }

        [Fact]
        public void H8_Employees()
        {
            PayrollData d = new PayrollData();
            string f = d.Folder;
            d.Csv("GetEmployeeDetail", "E01,Ann Lee,Sales", "E02,Bob Tan,IT");
            d.Csv("DepartmentList", "SAL,Sales", "IT,Information Technology");
            d.Csv("SearchEmployee", Row(8, "a"), Row(8, "b"));
            File.WriteAllBytes(Path.Combine(f, "bob.png"), new byte[] { 9, 8 });
            // Only bob.png exists on disk, and only the second row's thumbnail is checked.
            d.Csv("SearchEmployeePict", "E01," + Path.Combine(f, "ann.png"), "E02," + Path.Combine(f, "bob.png"));
            d.Csv("SearchEmployeeInformation", Row(8, "a"), Row(8, "b"));
            d.Csv("GetPayEmpList", "E01,Ann Lee,x", "E02,Bob Tan,y");
            // Twenty-four text fields plus two booleans give 26 columns. The second row's column
            // 26 is true.
            d.Csv("GetPayPersonalDetail", Row(24, "a") + ",true,false", Row(24, "b") + ",false,true");
            d.Csv("UpdatePersonalDetail", "true,saved");
            d.Csv("UpdateEmploymentDetail", "false,locked");
            d.Csv("GetFixedAllowanceInformation", "AW101,150,Transport", "AW102,80,Meal");
            d.Csv("GetCountryCode", "SG,Singapore", "MY,Malaysia");

            Assert.Equal("Bob Tan", Col(d.App.GetEmployeeInfo(f, "C01", "bob")[1], 2));
            Assert.Equal("IT", Col(d.App.GetDepartmentList(f, "C01", "ann")[1], 1));
            Assert.Equal("b8", Col(d.App.GetSearchEmployeeList(f, "C01", "ann", "Tan", "", "name", "A")[1], 8));
            Assert.Equal(new byte[] { 9, 8 }, d.App.GetSearchEmployeeListPict(f, "C01", "ann", "E02")[1].Thumbnail);
            Assert.Equal("a1", Col(d.App.GetSearchEmployeeInformation(f, "C01", "ann", "E01")[0], 1));
            Assert.Equal("E02", Col(d.App.GetPayEmpList(f, "C01", "ann")[1], 1));
            // GetEmployeeDetail reads the GetPayPersonalDetail answer. The GetEmployeeDetail
            // answer is read by GetEmployeeInfo, as its log below shows.
            Assert.Equal(true, Col(d.App.GetEmployeeDetail(f, "ann", "E02")[1], 26));
            Assert.True(d.App.UpdatePersonalDetail(f, "ann", "E", "E01", "Ann Lee", "S1234567D", "1990-03-14", "1 Road", "", "SG", "", "91234567", "S", "0", "0", ""));
            Assert.False(d.App.UpdateEmploymentDetail(f, "ann", "E01", "Clerk", "SAL", "A", "2020-01-06", "2020-07-06", "3000", "B", "DBS", "", "", "", "A", "F", "1", "0", "0", "0", "0", "0"));
            // The allowance amounts come back as ints.
            Assert.Equal(new object[] { 150, 80 }, d.App.GetEmployeeAwList(f, "ann", "E01").Select(r => Col(r, 2)));
            Assert.Equal("Malaysia", Col(d.App.GetCountryList(f, "ann")[1], 2));
            Assert.Equal(new[] { f + ",C01,bob," }, d.Log("GetEmployeeDetail"));
            Assert.Equal(new[] { f + ",ann,E,E01,Ann Lee,S1234567D,1990-03-14,1 Road,,SG,,91234567,S,0,0," }, d.Log("UpdatePersonalDetail"));
        }

        [Fact]
        public void H9_Memos()
        {
            PayrollData d = new PayrollData();
            string f = d.Folder;
            d.Csv("GetMemoList", Row(7, "a"), Row(7, "b"));
            d.Csv("CreateMemo", "N0042");
            d.Csv("RetrieveMemo", "Subject,Party", "Message,Friday 5pm");
            d.Csv("GetEmpMemoList", "a1,a2,true,false,a5,a6,a7,a8,a9,a10", "b1,b2,false,true,b5,b6,b7,b8,b9,b10");
            d.Csv("GetMemoEmail", "ann@x.com", "bob@x.com");
            d.Csv("DeleteHRMemo", "true");
            d.Csv("CreateMessage", "true");
            d.Csv("MarkAsRead", "false");

            Assert.Equal("b7", Col(d.App.GetMemoList(f, "C01", "hr")[1], 7));
            Assert.Equal("N0042", d.App.CreateEditMemo(f, "C01", "hr", "Friday 5pm", "Party", "", "ALL"));
            Assert.Equal("Friday 5pm", Col(d.App.RetrieveMemoList(f, "C01", "ann", "N0042")[1], 2));
            // The text "true" in the fourth field becomes a boolean.
            Assert.Equal(true, Col(d.App.GetEmpMemoList(f, "C01", "ann")[1], 4));
            Assert.Equal("bob@x.com", Col(d.App.GetMemoEmail(f, "C01", "hr")[1], 1));
            Assert.True(d.App.DeleteHRMemo(f, "C01", "hr", "N0042", "E01", "HR"));
            Assert.True(d.App.CreateMessage(f, "C01", "hr", "Welcome", "E02"));
            Assert.False(d.App.MarkAsRead(f, "C01", "ann", "N0042", "EMP"));
            Assert.Equal(new[] { f + ",C01,hr,Friday 5pm,Party,,ALL" }, d.Log("CreateMemo"));
            Assert.Equal(new[] { f + ",C01,ann,N0042,EMP" }, d.Log("MarkAsRead"));
        }

        [Fact]
        public void H10_Messages()
        {
            PayrollData d = new PayrollData();
            d.Csv("SendUserMessage", "M1,sent to ann", "M2,sent to bob");
            d.Csv("GetListMessages", "M1,7,2024-03-01 09:00,8,Hello,1,Subject,0,0,1,0,x", "M2,7,2024-03-02 10:30,9,Hi,1,Other,1,0,1,0,y");
            d.Csv("DeleteMessage", "true,deleted");
            d.Csv("ReadMessage", "true,read");
            d.Csv("CountUnreadMessage", "true,3");
            d.Csv("GetMessageContent", "Subject,Hello", "Body,See you");
            cmRecipientList to = new cmRecipientList { cmRecipientInfo = new[] {
                new cmRecipientInfo { cmRecipient = "ann", cmRecipientID = 8, cmRecipientType = 1 }, new cmRecipientInfo { cmRecipient = "bob", cmRecipientID = 9, cmRecipientType = 1 } } };

            Assert.Equal("sent to bob", Col(d.App.SendUserMessage("C01", "7", "Hello", "Subject", to, "1")[1], 2));
            // The third field is parsed into a DateTime.
            Assert.Equal(new DateTime(2024, 3, 2, 10, 30, 0), Col(d.App.GetListMessages("C01", "7", 1)[1], 3));
            Assert.Equal("deleted", d.App.DeleteMessage("C01", "7", "M1", "S"));
            Assert.Equal("read", d.App.MarkMessageRead("C01", "7", "M2"));
            Assert.Equal("3", d.App.CountUnread("C01", "7"));
            Assert.Equal("See you", Col(d.App.GetMessageContent("C01", "7", "M2")[1], 2));
            // These calls take no folder. Recipients are flattened as name|id|type joined by ;,
            // followed by the last two arguments.
            Assert.Equal(new[] { "C01,7,Hello,Subject,ann|8|1;bob|9|1,1," }, d.Log("SendUserMessage"));
            Assert.Equal(new[] { "C01,7,1" }, d.Log("GetListMessages"));
        }

        [Fact]
        public void H11_Payroll()
        {
            PayrollData d = new PayrollData();
            string f = d.Folder;
            d.Csv("GetPaySlip", Row(5, "a"), Row(5, "b"));
            d.Csv("GetThisMonthAllowance", "150,Transport", "80,Meal");
            d.Csv("GetPayrollProcess", "E01,Ann,3000,150,0,300,0,2850", "E01,Ann,3000,80,0,300,0,2780");
            d.Csv("GetPayrollProcessList", "E01,Ann,3000,150,0,300,0,2850", "E02,Bob,2500,0,0,250,0,2250");
            d.Csv("SetPaySummaryData", "Jan,5500", "Feb,5600");
            d.Csv("GetNumberOfemployee", "Sales,4", "IT,2");

            Assert.Equal("b5", Col(d.App.GetPayrollList(f, "C01", "ann", "1", "03")[1], 5));
            Assert.Equal(new object[] { 150, 80 }, d.App.GetThisMonthAllowance(f, "ann").Select(r => Col(r, 1)));
            // Column 8 of the second row becomes the int 2780.
            Assert.Equal(2780, Col(d.App.GetPayrollProcess(f, "ann", "E01")[1], 8));
            Assert.Equal("E02", Col(d.App.GetPayrollProcessList(f, "ann")[1], 1));
            Assert.Equal(5600, Col(d.App.SetPaySummaryData(f, "ann")[1], 2));
            // Each call converts its own columns, so this column 2 stays the string "2" while the
            // summary's column 2 above is the int 5600.
            Assert.Equal("2", Col(d.App.GetNumberOfemployee(f, "ann")[1], 2));
            Assert.Equal(new[] { f + ",C01,ann,1,03," }, d.Log("GetPaySlip"));
            Assert.Equal(new[] { f + ",ann,E01" }, d.Log("GetPayrollProcess"));
        }

        [Fact]
        public void ExceptionInsideNoticeGivesMinus999AndItsMessage()
        {
            PayrollData d = new PayrollData();
            // The answer row puts text where H2's row had the numeric result.
            d.Csv("OnInternetDisconnected", "offline,lost line");

            global::UBS.SIS.Premise.PremiseApp.APIResponse response = d.App.OnInternetDisconnected();

            // The failure is caught and turned into Result -999, and the message starts with the
            // reflection wrapper's text.
            Assert.Equal(-999, response.Result);
            Assert.StartsWith("Exception has been thrown by the target of an invocation.\n", response.Message);
        }

        [Fact]
        public void RowWhosePictureFileIsMissingGivesNullThumbnail()
        {
            PayrollData d = new PayrollData();
            // A path to a missing file and a blank path both give a null thumbnail rather than an
            // error.
            d.Csv("getCompanyLogo", "C01," + d.Folder + "," + Path.Combine(d.Folder, "missing.png"), "C02," + d.Folder + ",  ");

            Assert.All(d.App.GetCompanyLogo(d.Folder, "C01"), logo => Assert.Null(logo.Thumbnail));
        }

        [Fact]
        public void CallWithoutAnswerFileGivesNoRowsAndDefaults()
        {
            PayrollData d = new PayrollData();

            // With no answer file a list call returns no rows and a text call returns null. The
            // call is still logged with its arguments, including the empty folder.
            Assert.Empty(d.App.GetMemoList("", "C01", "hr"));
            Assert.Null(d.App.GetApprovingManager("", "C01", "ann"));
            Assert.Equal(new[] { ",C01,hr" }, d.Log("GetMemoList"));
        }
    }
}
