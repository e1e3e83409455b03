/*
 * Holds one student record as a serializable bag of get/set properties, each reading and writing
 * its own private field with no validation or side effects. Some fields carry defaults, so a
 * freshly constructed instance is not all nulls and zeros.
 */
using System;
using System.Data.SqlClient;
using TOOL;
namespace IxteVia.Model
{  
    /// <summary>
    /// Runtime serialization works on the private fields, so renaming or retyping a field changes
    /// what serialized data contains.
    /// </summary>
    [Serializable]
    public class LmsStudentModel
    {
        private int _s_id;
        private string _s_name;
        private string _s_password;
        private string _s_nickname;
        private string _s_realname;
        /// <summary>
        /// Nullable with a default of 1, so it is non-null after construction but can be set to
        /// null later.
        /// </summary>
        private int? _s_sex = 1;
        private string _s_email;
        private string _s_telephone;
        private string _s_address;
        /// <summary>
        /// No initializer, so this stays null until S_MailCode is assigned.
        /// </summary>
        private int? _s_mailcode;
        /// <summary>
        /// DateTime.Now is read separately for each initializer when the instance is created, in
        /// local time, so S_RegDate and S_LastLogin can differ by a few ticks.
        /// </summary>
        private DateTime _s_regdate = DateTime.Now;
        private DateTime _s_lastlogin = DateTime.Now;
        /// <summary>
        /// S_Type may be null, unlike S_State and S_Money below, which are non-nullable and default
        /// to 1 and 0.
        /// </summary>
        private int? _s_type = 0;
        private int _s_state = 1;
        private int _s_money = 0;
        public LmsStudentModel()
        { }
        public int S_ID
        {
            set { _s_id = value; }
            get { return _s_id; }
        }
        public string S_Name
        {
            set { _s_name = value; }
            get { return _s_name; }
        }
        public string S_PassWord
        {
            set { _s_password = value; }
            get { return _s_password; }
        }
        public string S_NickName
        {
            set { _s_nickname = value; }
            get { return _s_nickname; }
        }
        public string S_RealName
        {
            set { _s_realname = value; }
            get { return _s_realname; }
        }
        public int? S_Sex
        {
            set { _s_sex = value; }
            get { return _s_sex; }
        }
        public string S_Email
        {
            set { _s_email = value; }
            get { return _s_email; }
        }
        public string S_Telephone
        {
            set { _s_telephone = value; }
            get { return _s_telephone; }
        }
        public string S_Address
        {
            set { _s_address = value; }
            get { return _s_address; }
        }
        public int? S_MailCode
        {
            set { _s_mailcode = value; }
            get { return _s_mailcode; }
        }
        public DateTime S_RegDate
        {
            set { _s_regdate = value; }
            get { return _s_regdate; }
        }
        public DateTime S_LastLogin
        {
            set { _s_lastlogin = value; }
            get { return _s_lastlogin; }
        }
        public int? S_Type
        {
            set { _s_type = value; }
            get { return _s_type; }
        }
        public int S_State
        {
            set { _s_state = value; }
            get { return _s_state; }
        }
        public int S_Money
        {
            set { _s_money = value; }
            get { return _s_money; }
        }

    }
}
