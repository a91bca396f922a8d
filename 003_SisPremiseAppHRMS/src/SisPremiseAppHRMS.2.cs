/*
 * Defines the data shapes exchanged by the HRMS code. Row classes carry a
 * VfpIndexedColumnTableField number on each property, running from 1 in declaration order. Small
 * result classes hold a single flag, count, message or ID. ComVisible containers hold an array set
 * by the caller and return single elements by index, so the array must be assigned before any
 * accessor is called. Most classes have no logic, but GetCompanyLogo keeps a trimmed file path
 * privately and loads that file's bytes on demand through Thumbnail.
 */
namespace SisPremiseAppHRMS
{
    using System;
    using System.ComponentModel;
    using System.Data.OleDb;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Net.Mail;
    using System.Net.Mime;
    using global::SisPremiseAppHRMS.Core;

    /// <summary>
    /// Eight string properties numbered 1 to 8 in declaration order. Even dbirth is held as text,
    /// so no date parsing or validation happens in this class.
    /// </summary>
    public class GetSearchEmployeeInformation : object
    {
        /// <summary>
        /// The parameterless constructor adds nothing to the defaults, so every string property
        /// starts as null until it is set.
        /// </summary>
        public GetSearchEmployeeInformation()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string EmpNo { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string name { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string phone { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string phone2 { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string email { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string dbirth { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string dept { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string job { get; set; }
    }
    /// <summary>
    /// Memo row with seven numbered string properties. The createdon property is text rather than a
    /// DateTime, so ordering or comparing by it here would be string-based.
    /// </summary>
    public class GetMemoList : object
    {
        public GetMemoList()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string NoticeID { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string Content { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string Subject { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string createdon { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string createdby { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string deptcode { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string name { get; set; }
    }

    /// <summary>
    /// Unlike the row classes, this result has no attribute numbers and carries only the memo ID,
    /// held as a string.
    /// </summary>
    public class CreateMemoResult
    {
        public string NoticeID { get; set; }
    }
    /// <summary>
    /// Generic name/value pair: each instance holds one field name and its value as strings,
    /// numbered 1 and 2.
    /// </summary>
    public class RetrieveMemoList : object
    {
        public RetrieveMemoList()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string FieldName { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string FieldValue { get; set; }
    }
    /// <summary>
    /// Ten numbered properties. The status and modified properties are bool and default to false
    /// until set; every other property is a string, including cmdate.
    /// </summary>
    public class GetEmpMemoList : object
    {
        public GetEmpMemoList()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string NoticeID { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string UserID { get; set; }
        [VfpIndexedColumnTableField(3)]
        public bool status { get; set; }
        [VfpIndexedColumnTableField(4)]
        public bool modified { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string subject { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string contents { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string cmdate { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string createdby { get; set; }
        [VfpIndexedColumnTableField(9)]
        public string type { get; set; }
        [VfpIndexedColumnTableField(10)]
        public string name { get; set; }
    }
    /// <summary>
    /// Outcome holder that pairs a success flag with a free-text message. Neither property has an
    /// attribute number, and UserUpdated defaults to false.
    /// </summary>
    public class UpdateSageUsers : object
    {
        public UpdateSageUsers()
        {
        }

        public bool UserUpdated { get; set; }
        public string UserMessage { get; set; }
    }
    /// <summary>
    /// Same flag-plus-message shape as UpdateSageUsers. HRUser defaults to false and HRMessage to
    /// null.
    /// </summary>
    public class CheckHRUser : object
    {
        public CheckHRUser()
        {
        }

        public bool HRUser { get; set; }
        public string HRMessage { get; set; }
    }
    /// <summary>
    /// Has no explicit constructor, so the compiler-supplied parameterless one is used. The single
    /// Email property takes attribute number 1.
    /// </summary>
    public class GetEmailList : object
    {
        [VfpIndexedColumnTableField(1)]
        public string Email { get; set; }
    }
    /// <summary>
    /// Single-flag result that defaults to false when never assigned.
    /// </summary>
    public class DelMemoResult
    {
        public bool DelMemo { get; set; }
    }
    /// <summary>
    /// Single-flag result that defaults to false when never assigned.
    /// </summary>
    public class CreateMessage
    {
        public bool EmpMessage { get; set; }
    }
    /// <summary>
    /// Six numbered string properties. Despite the similar name, its shape differs from
    /// GetMessageList, which uses int IDs and a DateTime.
    /// </summary>
    public class GetMessageList2 : object
    {
        public GetMessageList2()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string NoticeID { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string createdby { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string contents { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string createdon { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string empno { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string name { get; set; }
    }
    /// <summary>
    /// Single-flag result that defaults to false when never assigned.
    /// </summary>
    public class MarkReadResult
    {
        public bool MarkRead { get; set; }
    }
    /// <summary>
    /// Single-flag result that defaults to false when never assigned.
    /// </summary>
    public class UpdateUserInfoResult
    {
        public bool UserInfoUpdated { get; set; }
    }
    /// <summary>
    /// Holds one count. It defaults to 0, so an unset result reads the same as zero unread items.
    /// </summary>
    public class CountUnreadResult
    {
        public int Unread { get; set; }
    }
    /// <summary>
    /// Company row whose third column is a file path. The path is stored privately and exposed only
    /// as file bytes through Thumbnail, not as text.
    /// </summary>
    public class GetCompanyLogo : object
    {
        public GetCompanyLogo()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string company { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string dataloc { get; set; }
        /// <summary>
        /// Backing store for the trimmed path. It is written only by the picture setter and read
        /// only by Thumbnail.
        /// </summary>
        private string _Picture;
        [VfpIndexedColumnTableField(3)]
        public string picture
        {
            // The getter returns null whatever was assigned, so the stored path can be reached
            // only through Thumbnail.
            get
            {
                return null;
            }

            // Trims surrounding whitespace before storing. For example, "logo.bmp   " is stored as
            // "logo.bmp". A null value makes Trim throw a NullReferenceException, so the setter
            // needs a non-null string.
            set
            {
                _Picture= value.Trim();
                
            }
        }

        /// <summary>
        /// Computed on every read rather than cached. It returns null when no path is stored or
        /// when no file exists at that path, and otherwise returns the file's full contents.
        /// </summary>
        public byte[] Thumbnail
        {
            get
            {
                // A null or empty stored path (for example, when picture was never set) yields
                // null without touching the file system.
                if (string.IsNullOrEmpty(_Picture))
                {
                    return null;
                }
                else
                {
                    // A missing file gives null rather than an exception. A relative path is
                    // checked against the process's current working directory.
                    if (!File.Exists(_Picture))
                    {
                        return null;
                    }
                    else
                    {
                        // Reads the whole file on each access, so repeated reads of Thumbnail hit
                        // the disk again. I/O errors such as denied access propagate to the
                        // caller.
                        return File.ReadAllBytes(_Picture);   
                    }
                }
            }
        }
    }
    /// <summary>
    /// Leave entitlement row. All seven amounts use decimal, so fractional day values such as 1.5
    /// are kept exactly; LeaveType is the only string.
    /// </summary>
    public class GetEntitlement : object
    {
        public GetEntitlement()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string LeaveType { get; set; }
        [VfpIndexedColumnTableField(2)]
        public decimal YearEntitled { get; set; }
        [VfpIndexedColumnTableField(3)]
        public decimal BalanceBForward { get; set; }
        [VfpIndexedColumnTableField(4)]
        public decimal Adjustment { get; set; }
        [VfpIndexedColumnTableField(5)]
        public decimal Total { get; set; }
        [VfpIndexedColumnTableField(6)]
        public decimal Used { get; set; }
        [VfpIndexedColumnTableField(7)]
        public decimal CurrentBal { get; set; }
        [VfpIndexedColumnTableField(8)]
        public decimal ProjectedBal { get; set; }
    }
    /// <summary>
    /// Sixteen numbered string properties, all held as text including the dates. The fields with
    /// suffix 1 and 2 (dateapproved, approvedby, remark/remarks) come in two sets kept side by
    /// side.
    /// </summary>
    public class GetApprovedHOD : object
    {
        public GetApprovedHOD()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string EmployeeNo { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string datelea { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string leavecode { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string dateapplied { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string dateapproved1 { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string approvedby1 { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string remark1 { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string dateapproved2 { get; set; }
        [VfpIndexedColumnTableField(9)]
        public string approvedby2 { get; set; }
        [VfpIndexedColumnTableField(10)]
        public string status { get; set; }
        [VfpIndexedColumnTableField(11)]
        public string remarks2 { get; set; }
        [VfpIndexedColumnTableField(12)]
        public string dateenter { get; set; }
        [VfpIndexedColumnTableField(13)]
        public string section { get; set; }
        [VfpIndexedColumnTableField(14)]
        public string leaveday { get; set; }
        [VfpIndexedColumnTableField(15)]
        public string empname { get; set; }
        [VfpIndexedColumnTableField(16)]
        public string appname { get; set; }
    }


    /// <summary>
    /// Exposed to COM. Callers reach individual users through GetUser and GetCount rather than
    /// enumerating the array.
    /// </summary>
    [ComVisible(true)]
    public class UserInfo
    {
        public string ReferenceKey { get; set; }
        /// <summary>
        /// The property shares its name with the UserList type. It must be assigned before GetUser
        /// or GetCount, which otherwise throw a NullReferenceException.
        /// </summary>
        public UserList[] UserList { get; set; }
        /// <summary>
        /// Returns the element at a zero-based index. An index below 0 or at or above the array
        /// length throws an IndexOutOfRangeException.
        /// </summary>
        public UserList GetUser(int index)
        {
            return this.UserList[index];
        }
        /// <summary>
        /// GetLength(0) on a one-dimensional array equals its Length. For example, three users give
        /// 3, so valid GetUser indexes are 0 to 2.
        /// </summary>
        public int GetCount()
        {
            return this.UserList.GetLength(0);
        }
    }
    /// <summary>
    /// COM-visible user record, nested inside UserInfo's array. It pairs profile fields with a list
    /// of company IDs read by index.
    /// </summary>
    [ComVisible(true)]
    public class UserList
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string MobileCountryIso3 { get; set; }
        public string MobileNumber { get; set; }
        public string UserLogo { get; set; }
        public string GivenName { get; set; }
        public string FamilyName { get; set; }
        /// <summary>
        /// Integer ID that defaults to 0 when not set.
        /// </summary>
        public int SageUserId { get; set; }
        public string[] CompanyIdList { get; set; }
        /// <summary>
        /// Zero-based lookup into CompanyIdList. It throws if the list is null or the index is out
        /// of range.
        /// </summary>
        public string GetCompanyList(int index)
        {
            return this.CompanyIdList[index];
        }
        /// <summary>
        /// Count of company IDs. For example, a list of two IDs returns 2, making 0 and 1 the valid
        /// indexes for GetCompanyList.
        /// </summary>
        public int GetCompanyCount()
        {
            return this.CompanyIdList.GetLength(0);
        }

    }

    /// <summary>
    /// Three numbered string properties for a payroll employee listing.
    /// </summary>
    public class GetPayEmpList : object
    {
        public GetPayEmpList()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string EmployeeNo { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string name { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string jtitle { get; set; }
    }
    /// <summary>
    /// Two numbered strings per company: a display name and a directory name.
    /// </summary>
    public class GetListOfCompany : object
    {
        public GetListOfCompany()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string companyname { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string dirname { get; set; }
    }
    /// <summary>
    /// Eight numbered string properties of company contact and registration data, all held as text.
    /// </summary>
    public class GetCompanyInfo : object
    {
        public GetCompanyInfo()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string companyname { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string address1 { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string address2 { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string address3 { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string telno { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string faxno { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string RocNo { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string country { get; set; }
    }
    /// <summary>
    /// The widest row here, with 26 numbered properties. All are strings, including basicrate and
    /// the dates, except the last two, which are bool and default to false.
    /// </summary>
    public class GetEmployeeDetailList : object
    {
        public GetEmployeeDetailList()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string empno { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string name { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string newnric { get; set; }
        [VfpIndexedColumnTableField(4)]
        public string oldnric { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string birthday { get; set; }
        [VfpIndexedColumnTableField(6)]
        public string add1 { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string add2 { get; set; }
        [VfpIndexedColumnTableField(8)]
        public string national { get; set; }
        [VfpIndexedColumnTableField(9)]
        public string passport { get; set; }
        [VfpIndexedColumnTableField(10)]
        public string phone { get; set; }
        [VfpIndexedColumnTableField(11)]
        public string mstatus { get; set; }
        [VfpIndexedColumnTableField(12)]
        public string spousework { get; set; }
        [VfpIndexedColumnTableField(13)]
        public string childpoint { get; set; }
        [VfpIndexedColumnTableField(14)]
        public string jobtitle { get; set; }
        [VfpIndexedColumnTableField(15)]
        public string deptcode { get; set; }
        [VfpIndexedColumnTableField(16)]
        public string category { get; set; }
        [VfpIndexedColumnTableField(17)]
        public string datehired { get; set; }
        [VfpIndexedColumnTableField(18)]
        public string dateconfirmed { get; set; }
        [VfpIndexedColumnTableField(19)]
        public string basicrate { get; set; }
        [VfpIndexedColumnTableField(20)]
        public string paymethod { get; set; }
        [VfpIndexedColumnTableField(21)]
        public string bankcode { get; set; }
        [VfpIndexedColumnTableField(22)]
        public string epfno { get; set; }
        [VfpIndexedColumnTableField(23)]
        public string socsono { get; set; }
        [VfpIndexedColumnTableField(24)]
        public string itaxno { get; set; }
        [VfpIndexedColumnTableField(25)]
        public bool spousedisabled { get; set; }
        [VfpIndexedColumnTableField(26)]
        public bool disabled { get; set; }
    }

    /// <summary>
    /// COM-visible wrapper with only an indexed getter and no count method, so callers must know
    /// the array length some other way.
    /// </summary>
    [ComVisible(true)]
    public class EmployeeDetailInfo
    {
        public EmployeeInfo[] EmployeeInfo { get; set; }
        /// <summary>
        /// Zero-based lookup that throws if EmployeeInfo is null or the index is out of range.
        /// </summary>
        public EmployeeInfo GetUser(int index)
        {
            return this.EmployeeInfo[index];
        }
    }
    /// <summary>
    /// Carries no attribute numbers, unlike the row classes. Every property is a string, including
    /// dates, BasicRate and the six AW slots.
    /// </summary>
    [ComVisible(true)]
    public class EmployeeInfo
    {
        /// <summary>
        /// Gets or sets the emp no.
        /// </summary>
        /// <value>The emp no.</value>
        public string EmpNo { get; set; }
        /// <summary>
        /// Gets or sets the name of the emp.
        /// </summary>
        /// <value>The name of the emp.</value>
        public string EmpName { get; set; }
        /// <summary>
        /// Gets or sets the NRIC.
        /// </summary>
        /// <value>The NRIC.</value>
        public string NRIC { get; set; }
        /// <summary>
        /// Gets or sets the birthday.
        /// </summary>
        /// <value>The birthday.</value>
        public string Birthday { get; set; }
        /// <summary>
        /// Gets or sets the sex.
        /// </summary>
        /// <value>The sex.</value>
        public string Sex { get; set; }
        /// <summary>
        /// Gets or sets the address1.
        /// </summary>
        /// <value>The address1.</value>
        public string Address1 { get; set; }
        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>The address2.</value>
        public string Address2 { get; set;}
        /// <summary>
        /// Gets or sets the nationality.
        /// </summary>
        /// <value>The nationality.</value>
        public string Nationality { get; set; }
        /// <summary>
        /// Gets or sets the passport.
        /// </summary>
        /// <value>The passport.</value>
        public string Passport { get; set; }
        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>The phone.</value>
        public string Phone { get; set; }
        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>The picture.</value>
        public string Picture { get; set; }
        /// <summary>
        /// Gets or sets the marital.
        /// </summary>
        /// <value>The marital.</value>
        public string Marital { get; set; }
        /// <summary>
        /// Gets or sets the spouse working.
        /// </summary>
        /// <value>The spouse working.</value>
        public string SpouseWorking { get; set; }
        /// <summary>
        /// Gets or sets the child point.
        /// </summary>
        /// <value>The child point.</value>
        public string ChildPoint { get; set; }
        /// <summary>
        /// Gets or sets the job title.
        /// </summary>
        /// <value>The job title.</value>
        public string JobTitle { get; set; }
        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>The department.</value>
        public string Department { get; set; }
        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        public string Category { get; set; }
        /// <summary>
        /// Gets or sets the date hired.
        /// </summary>
        /// <value>The date hired.</value>
        public string DateHired { get; set; }
        /// <summary>
        /// Gets or sets the date confirmed.
        /// </summary>
        /// <value>The date confirmed.</value>
        public string DateConfirmed { get; set; }
        /// <summary>
        /// Gets or sets the basic rate.
        /// </summary>
        /// <value>The basic rate.</value>
        public string BasicRate { get; set; }
        /// <summary>
        /// Gets or sets the pay method.
        /// </summary>
        /// <value>The pay method.</value>
        public string PayMethod { get; set; }
        /// <summary>
        /// Gets or sets the pay status.
        /// </summary>
        /// <value>The pay status.</value>
        public string PayStatus { get; set; }
        /// <summary>
        /// Gets or sets the bank acc.
        /// </summary>
        /// <value>The bank acc.</value>
        public string BankAcc { get; set; }
        /// <summary>
        /// Gets or sets the EPF.
        /// </summary>
        /// <value>The EPF.</value>
        public string EPF { get; set; }
        /// <summary>
        /// Gets or sets the SOCSO.
        /// </summary>
        /// <value>The SOCSO.</value>
        public string SOCSO { get; set; }
        /// <summary>
        /// Gets or sets the tax.
        /// </summary>
        /// <value>The tax.</value>
        public string Tax { get; set; }
        /// <summary>
        /// Gets or sets the AW1.
        /// </summary>
        /// <value>The AW1.</value>
        public string AW1 { get; set; }
        /// <summary>
        /// Gets or sets the AW2.
        /// </summary>
        /// <value>The AW2.</value>
        public string AW2 { get; set; }
        /// <summary>
        /// Gets or sets the AW3.
        /// </summary>
        /// <value>The AW3.</value>
        public string AW3 { get; set; }
        /// <summary>
        /// Gets or sets the AW4.
        /// </summary>
        /// <value>The AW4.</value>
        public string AW4 { get; set; }
        /// <summary>
        /// Gets or sets the AW5.
        /// </summary>
        /// <value>The AW5.</value>
        public string AW5 { get; set; }
        /// <summary>
        /// Gets or sets the AW6.
        /// </summary>
        /// <value>The AW6.</value>
        public string AW6 { get; set; }
    }

    /// <summary>
    /// Per-employee row. The awValue property is an int, so it holds only whole numbers; the
    /// description is text.
    /// </summary>
    public class AwListInfo
    {
        [VfpIndexedColumnTableField(1)]
        public string empno { get; set; }
        [VfpIndexedColumnTableField(2)]
        public int awValue { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string awDesp { get; set; }
    }

    /// <summary>
    /// Two numbered strings pairing a code with its name.
    /// </summary>
    public class CounCodeInfo : object
    {
        public CounCodeInfo()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string CounCode { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string CounName { get; set; }
    }
    /// <summary>
    /// Same value and description pair as AwListInfo but without the employee number, with
    /// numbering restarting at 1.
    /// </summary>
    public class AwTotalInfo : object
    {
        public AwTotalInfo()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public int awValue { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string awDesp { get; set; }
    }

    /// <summary>
    /// Pay row with six int amounts after the number and name, so any fractional part cannot be
    /// held in these properties.
    /// </summary>
    public class GetProcessPayInfo : object
    {
        public GetProcessPayInfo()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string empno { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string name { get; set; }
        [VfpIndexedColumnTableField(3)]
        public int basicpay { get; set; }
        [VfpIndexedColumnTableField(4)]
        public int allowance { get; set; }
        [VfpIndexedColumnTableField(5)]
        public int epf { get; set; }
        [VfpIndexedColumnTableField(6)]
        public int otpay { get; set; }
        [VfpIndexedColumnTableField(7)]
        public int itaxpcb { get; set; }
        [VfpIndexedColumnTableField(8)]
        public int socsoww { get; set; }
    }

    /// <summary>
    /// Deriving from System.Object is the same as deriving from object. Each row pairs a month
    /// label string with one whole-number value.
    /// </summary>
    public class PaySummaryInfoGraph : System.Object
    {
        public PaySummaryInfoGraph()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string month { get; set; }
        [VfpIndexedColumnTableField(2)]
        public int Value { get; set; }
    }
    /// <summary>
    /// Two numbered strings per employee: the number and the sex.
    /// </summary>
    public class NumberOfEmployeeList : object
    {
        public NumberOfEmployeeList()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string empno { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string sex { get; set; }
    }

    /// <summary>
    /// COM-visible container whose array property shares its name with the cmRecipientInfo type. It
    /// offers the same GetUser and GetCount pattern as UserInfo.
    /// </summary>
    [ComVisible(true)]
    public class cmRecipientList
    {
        public cmRecipientInfo[] cmRecipientInfo { get; set; }
        public cmRecipientInfo GetUser(int index)
        {
            return this.cmRecipientInfo[index];
        }
        /// <summary>
        /// Returns the array length. It throws a NullReferenceException if cmRecipientInfo was
        /// never assigned.
        /// </summary>
        public int GetCount()
        {
            return this.cmRecipientInfo.GetLength(0);
        }
    }

    /// <summary>
    /// Recipient entry holding a display string and two integer codes, both defaulting to 0.
    /// </summary>
    [ComVisible(true)]
    public class cmRecipientInfo
    {
        public string cmRecipient { get; set; }
        public int cmRecipientID { get; set; }
        public int cmRecipientType { get; set; }
        
    }
    /// <summary>
    /// Message row with twelve numbered properties. Sender, Recipient, status, type and read state
    /// are ints, and CreatedOn is a DateTime that defaults to DateTime.MinValue when unset.
    /// </summary>
    public class GetMessageList : object
    {
        public GetMessageList()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string Subject { get; set; }
        [VfpIndexedColumnTableField(2)]
        public int MsgID { get; set; }
        [VfpIndexedColumnTableField(3)]
        public DateTime CreatedOn { get; set; }
        [VfpIndexedColumnTableField(4)]
        public int Sender { get; set; }
        [VfpIndexedColumnTableField(5)]
        public string SenderName { get; set; }
        [VfpIndexedColumnTableField(6)]
        public int Recipient { get; set; }
        [VfpIndexedColumnTableField(7)]
        public string RecipientName { get; set; }
        [VfpIndexedColumnTableField(8)]
        public int RecipientType { get; set; }
        [VfpIndexedColumnTableField(9)]
        public int Status { get; set; }
        [VfpIndexedColumnTableField(10)]
        public int Type { get; set; }
        [VfpIndexedColumnTableField(11)]
        public int ReadStatus { get; set; }
        [VfpIndexedColumnTableField(12)]
        public string Message { get; set; }
    }
    /// <summary>
    /// Two numbered strings giving a recipient and a status per row. The status is text here rather
    /// than an int as in GetMessageList.
    /// </summary>
    public class MessageResult : object
    {
        public MessageResult()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string Recipient { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string Status { get; set; }
    }
    /// <summary>
    /// Same name/value pair shape as RetrieveMemoList, numbered 1 and 2.
    /// </summary>
    public class ShowMessageInbox : object
    {
        public ShowMessageInbox()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string FieldName { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string FieldValue { get; set; }
    }

    /// <summary>
    /// Three numbered strings. Both lastdate and dcount are text, so counting or date arithmetic
    /// needs conversion by the caller.
    /// </summary>
    public class GetLeaveDays : object
    {
        public GetLeaveDays()
        {
        }

        [VfpIndexedColumnTableField(1)]
        public string empno { get; set; }
        [VfpIndexedColumnTableField(2)]
        public string lastdate { get; set; }
        [VfpIndexedColumnTableField(3)]
        public string dcount { get; set; }
    }

}
