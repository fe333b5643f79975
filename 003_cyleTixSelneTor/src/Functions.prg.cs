/*
 * Registers an entrant for an event in two stages through OLE DB, then mails the details.
 * WriteTempRegistration inserts a pending row stamped with SubmitDate. GetConfirmationNumber finds
 * that row's number by the same stamp, so it needs WriteTempRegistration to have run first on the
 * same instance. MoveConfNumIntoProduction copies the row into Registration, sets payment and
 * amount, and reloads the fields that sendEmails later formats. Each database method opens the
 * shared connection, closes it in finally, and returns an empty string on success or the
 * exception's message.
 */
using System;
using static QuasaTecFuncs.Functions;

using System.Data.OleDb;
using System.Runtime.InteropServices;
namespace cyleTix.SelneTor
{
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    public class CYTEBEXEvent {
        // Properties
        protected OleDbConnection oConn;
        /// <summary>
        /// Written only through the write-only ConnStr property and read by OpenConnection, so it
        /// must be set before any database method runs.
        /// </summary>
        protected string cConnStr;
        protected string cFullName;
        protected string cID;
        protected string cAddr1;
        protected string cAddr2;
        protected string cCity;
        protected string cState;
        protected string cPostal;
        protected string cPhone;
        protected string cEmail;
        protected string cDogName;
        protected string cDogAge;
        protected string cDogBreed;
        /// <summary>
        /// Formatted straight into the SQL text by both WriteTempRegistration and
        /// MoveConfNumIntoProduction rather than passed as a parameter.
        /// </summary>
        protected Decimal nAmt;
        protected string cPmt;
        protected DateTime dEventDate;
        protected string cConfNum;
        /// <summary>
        /// Holds the insert timestamp as text so GetConfirmationNumber can match the row
        /// WriteTempRegistration wrote; it stays null until WriteTempRegistration runs.
        /// </summary>
        protected string SubmitDate;
        public string DogAge
        {
            get { return cDogAge; }
            set { cDogAge = value; }
        }
        public string Postal
        {
            get { return cPostal; }
            set { cPostal = value; }
        }
        /// <summary>
        /// The parameters nAmt and EventDate hide the field and the property of the same names, so
        /// the cost and date reach only the caller's variables and leave the instance unchanged.
        /// </summary>
        public string GetEventCost(ref Decimal nAmt, ref DateTime EventDate) {
            OleDbCommand oCmd;
            OleDbDataReader oDr;
            string cSql;
            string cErrMsg;
            try {
                // A failed open becomes an exception here, so the catch returns the text "Error
                // Opening Connection" instead of OpenConnection's own message.
                cErrMsg=this.OpenConnection();
                if (! String.IsNullOrEmpty(cErrMsg)) {
                    throw new ApplicationException("Error Opening Connection");
                }
                oCmd=new OleDbCommand();
                oCmd.Connection=oConn;
                cSql="Select EventCost,EventDate from Events where";
                cSql=cSql+" EventID = ?";
                // Convert.ToInt32 turns a null ID into 0 and throws on non-numeric text; that
                // exception's message is what the method returns.
                oCmd.Parameters.AddWithValue("@EventID", Convert.ToInt32(cID));
                oCmd.CommandText=cSql;
                oCmd.CommandTimeout=300;
                oDr=oCmd.ExecuteReader();
                // The result of Read is not checked: with no matching event, reading a column
                // throws, the catch returns the message, and both ref arguments keep the values
                // they came in with.
                oDr.Read();
                nAmt=((Decimal)oDr["EventCost"]);
                EventDate=((DateTime)oDr["EventDate"]);
                oDr.Close();
                cErrMsg="";
            }
            catch ( Exception e ) {
                cErrMsg=e.Message;
            }
            finally {
                this.CloseConnection();
            }
            return cErrMsg;
        }
        /// <summary>
        /// Inserts one PendingRegistration row from the current field values, in which the numbered
        /// ConfNum column is not supplied.
        /// </summary>
        public string WriteTempRegistration() {
            OleDbCommand oCmd;
            string cSql;
            string cErrMsg;
            try {
                cErrMsg=this.OpenConnection();
                if (! String.IsNullOrEmpty(cErrMsg)) {
                    throw new ApplicationException("Error Opening Connection");
                }
                // DateTime.Now.ToString() uses the current culture's general format, which keeps
                // whole seconds, so two inserts in the same second get the same stamp.
                SubmitDate=DateTime.Now.ToString();
                cSql="insert into PendingRegistration (eventID,name,addr1,addr2,city,state,zip,phone,email,dogname,dogage,dogbreed,amt,SystemTS)";
                cSql=cSql+" Values (";
                cSql=cSql+" ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                cSql=cSql+", ?";
                // Only amt and SystemTS are literals in the text; the twelve ? markers before them
                // are bound positionally by the AddWithValue calls below, whose order must match
                // the column list.
                cSql=cSql+", "+nAmt.ToString();
                // The #-delimited date literal reuses the exact SubmitDate text that
                // GetConfirmationNumber later puts in its WHERE clause.
                cSql=cSql+", #"+SubmitDate+"#";
                cSql=cSql+" )";
                oCmd=new OleDbCommand();
                oCmd.Connection=oConn;
                oCmd.CommandText=cSql;
                // OLE DB ignores the @ names and binds by order. Every text value passes through
                // SQLString, so a name like "O'Neil" is stored as "O Neil", and a null field makes
                // SQLString throw, which ends the insert with an error message.
                oCmd.Parameters.AddWithValue("@EventID", Convert.ToInt32(ConstClass.SQLString(cID)));
                oCmd.Parameters.AddWithValue("@name", ConstClass.SQLString(cFullName));
                oCmd.Parameters.AddWithValue("@addr1", ConstClass.SQLString(cAddr1));
                oCmd.Parameters.AddWithValue("@addr2", ConstClass.SQLString(cAddr2));
                oCmd.Parameters.AddWithValue("@city", ConstClass.SQLString(cCity));
                oCmd.Parameters.AddWithValue("@state", ConstClass.SQLString(cState));
                oCmd.Parameters.AddWithValue("@zip", ConstClass.SQLString(cPostal));
                oCmd.Parameters.AddWithValue("@phone", ConstClass.SQLString(cPhone));
                oCmd.Parameters.AddWithValue("@email", ConstClass.SQLString(cEmail));
                oCmd.Parameters.AddWithValue("@dogname", ConstClass.SQLString(cDogName));
                oCmd.Parameters.AddWithValue("@dogage", ConstClass.SQLString(cDogAge));
                oCmd.Parameters.AddWithValue("@dogbreed", ConstClass.SQLString(cDogBreed));
                oCmd.CommandTimeout=300;
                oCmd.ExecuteNonQuery();
                cErrMsg="";
            }
            catch ( Exception e ) {
                cErrMsg=e.Message;
            }
            finally {
                this.CloseConnection();
            }
            return cErrMsg;
        }
        public string DogBreed
        {
            get { return cDogBreed; }
            set { cDogBreed = value; }
        }
        /// <summary>
        /// Promotes a pending registration: the four statements run in order on one open
        /// connection, and the first failure stops the rest and returns its message.
        /// </summary>
        public string MoveConfNumIntoProduction(string ConfNum) {
            OleDbCommand oCmd;
            OleDbDataReader oDr;
            string cSql;
            string cErrMsg;
            try {
                // The argument is stored in the field, so the ConfNum property reports it even if
                // a later step fails.
                cConfNum=ConfNum;
                cErrMsg=this.OpenConnection();
                if (! String.IsNullOrEmpty(cErrMsg)) {
                    throw new ApplicationException("Error Opening Connection");
                }
                oCmd=new OleDbCommand();
                oCmd.Connection=oConn;
                // The copy runs before the delete so the row exists in Registration before it
                // leaves PendingRegistration; SELECT * requires the two tables' columns to line
                // up.
                cSql="insert into Registration ";
                cSql=cSql+" select * from PendingRegistration where";
                cSql=cSql+" confnum = ?";
                oCmd.Parameters.AddWithValue("@confnum", Convert.ToInt32(cConfNum));
                oCmd.CommandText=cSql;
                oCmd.CommandTimeout=300;
                oCmd.ExecuteNonQuery();
                // Parameters are cleared before each new statement because positional binding
                // would otherwise send the earlier confnum value first.
                cSql="delete from PendingRegistration ";
                cSql=cSql+" where";
                cSql=cSql+" confnum = ?";
                oCmd.Parameters.Clear();
                oCmd.Parameters.AddWithValue("@confnum", Convert.ToInt32(cConfNum));
                oCmd.CommandText=cSql;
                oCmd.CommandTimeout=300;
                oCmd.ExecuteNonQuery();
                // PaymentBy and amt are set after the copy because the pending row has no payment
                // value and its amt came from WriteTempRegistration; a null Pmt is written as an
                // empty string.
                cSql="Update Registration ";
                cSql=cSql+" Set PaymentBy = ?";
                cSql=cSql+" ,amt = "+nAmt.ToString();
                cSql=cSql+" where confnum = ?";
                oCmd.Parameters.Clear();
                oCmd.Parameters.AddWithValue("@PaymentBy", cPmt ?? "");
                oCmd.Parameters.AddWithValue("@confnum", Convert.ToInt32(cConfNum));
                oCmd.CommandText=cSql;
                oCmd.CommandTimeout=300;
                oCmd.ExecuteNonQuery();
                // Joins Events on EventID so the reload also brings back the event date that
                // sendEmails prints.
                cSql="Select r.*,e.EventDate from Registration r, Events e";
                cSql=cSql+" where r.EventID = e.EventID";
                cSql=cSql+" and confnum = ?";
                oCmd.Parameters.Clear();
                oCmd.Parameters.AddWithValue("@confnum", Convert.ToInt32(cConfNum));
                oCmd.CommandText=cSql;
                oCmd.CommandTimeout=300;
                oDr=oCmd.ExecuteReader();
                oDr.Read();
                // Overwrites the fields with the stored, SQLString-cleaned values; Pmt and Amt
                // keep what the caller set, since they are not read back.
                cState=oDr["State"].ToString();
                cFullName=oDr["Name"].ToString();
                cAddr1=oDr["addr1"].ToString();
                cAddr2=oDr["addr2"].ToString();
                cCity=oDr["city"].ToString();
                cDogName=oDr["dogname"].ToString();
                cDogAge=oDr["dogage"].ToString();
                cDogBreed=oDr["dogbreed"].ToString();
                cPostal=oDr["zip"].ToString();
                cPhone=oDr["phone"].ToString();
                cEmail=oDr["email"].ToString();
                cID=oDr["EventID"].ToString();
                dEventDate=((DateTime)oDr["EventDate"]);
                oDr.Close();
                cErrMsg="";
            }
            catch ( Exception e ) {
                cErrMsg=e.Message;
            }
            finally {
                this.CloseConnection();
            }
            return cErrMsg;
        }
        /// <summary>
        /// The parameter cConfNum hides the field of that name, so the number found is returned
        /// only through the reference and the ConfNum property does not change.
        /// </summary>
        public string GetConfirmationNumber(ref string cConfNum) {
            OleDbCommand oCmd;
            OleDbDataReader oDR;
            string cSQL;
            string cErrMsg;
            try {
                cErrMsg=this.OpenConnection();
                if (! String.IsNullOrEmpty(cErrMsg)) {
                    throw new ApplicationException("Error Opening Connection");
                }
                oCmd=new OleDbCommand();
                oCmd.Connection=oConn;
                cSQL="Select ConfNum from PendingRegistration where";
                cSQL=cSQL+" name = ? and ";
                cSQL=cSQL+" dogname = ?";
                cSQL=cSQL+" and EventID = ?";
                // Name and dog name go through SQLString exactly as in WriteTempRegistration, so
                // the text compared equals the text stored.
                oCmd.Parameters.AddWithValue("@name", ConstClass.SQLString(cFullName));
                oCmd.Parameters.AddWithValue("@dogname", ConstClass.SQLString(cDogName));
                oCmd.Parameters.AddWithValue("@EventID", Convert.ToInt32(cID));
                // The stamp is appended after the parameters are added, which is allowed because
                // it is a literal, not a ? marker, and so does not shift the positional binding.
                cSQL=cSQL+" and SystemTS = #"+SubmitDate+"#";
                oCmd.CommandText=cSQL;
                oCmd.CommandTimeout=300;
                oDR=oCmd.ExecuteReader();
                // If several pending rows share name, dog, event and second, only the first one
                // read supplies the number; with none, reading the column throws and its message
                // is returned.
                oDR.Read();
                cConfNum=oDR["confnum"].ToString();
                oDR.Close();
                cErrMsg="";
            }
            catch ( Exception e ) {
                cErrMsg=e.Message;
            }
            finally {
                this.CloseConnection();
            }
            return cErrMsg;
        }
        public DateTime EventDate
        {
            get { return dEventDate; }
            set { dEventDate = value; }
        }
        public string ConfNum
        {
            get { return cConfNum; }
            set { cConfNum = value; }
        }
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public string Echo(string msg) {
            return msg;
        }
        public string City
        {
            get { return cCity; }
            set { cCity = value; }
        }
        /// <summary>
        /// Leaves every field at its default, so connection string and entrant data must be
        /// assigned through the properties afterwards.
        /// </summary>
        public CYTEBEXEvent() {
            return;
        }
        /// <summary>
        /// Sends two messages built from the current fields: a summary to fixed internal
        /// recipients, then, only when Email holds non-whitespace text, a confirmation to the
        /// entrant.
        /// </summary>
        public void sendEmails() {
            String cMsg;
            // Any exception while building or sending is caught and discarded, so a failed first
            // send also skips the entrant's message and the caller gets no signal either way.
            try {
                cMsg="";
                cMsg=cMsg+ChrW(13)+"\n";
                // The "D" format gives the long date in the current culture, so dEventDate must
                // already be loaded, for example by MoveConfNumIntoProduction.
                cMsg=cMsg+"          Event Date : "+this.dEventDate.ToString("D");
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"                Name : "+this.cFullName;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"             Address : "+this.cAddr1;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"                     : "+this.cAddr2;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"                City : "+this.cCity;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"               State : "+this.cState;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"                 Zip : "+this.cPostal;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"               Phone : "+this.cPhone;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"          Email Addr : "+this.cEmail;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"          Dog's Name : "+this.cDogName;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"           Dog's Age : "+this.cDogAge;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"         Dog's Breed : "+this.cDogBreed;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"        Payment Type : "+this.cPmt;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"          Amount Due : "+this.nAmt.ToString();
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"Confirmation Number  : "+this.cConfNum;
                cMsg=cMsg+ChrW(13)+"\n";
                cMsg=cMsg+"           Date/Time : "+DateTime.Now;
                System.Net.Mail.MailMessage Message = new System.Net.Mail.MailMessage();
                Message.From = new System.Net.Mail.MailAddress("herding@canine-school.example","Alex Carter");
                Message.To.Add("developer@devshop.example");
                Message.To.Add("developer.home@mail.example");
                Message.CC.Add("office@canine-school.example");
                Message.Subject = "New member payment info from HerdingRegister/after_create.asp";
                Message.Body = cMsg;
                // The client is created without a host or port, so those come from SmtpClient's
                // default settings; the same client sends both messages.
                System.Net.Mail.SmtpClient Sender = new System.Net.Mail.SmtpClient();
                Sender.Credentials = new System.Net.NetworkCredential( "SMTP_USERNAME" ,"SMTP_PASSWORD");
                Sender.Send(Message);
                // IsNullOrWhiteSpace skips the second message for a null, empty or blank address,
                // since MailMessage.To.Add would not accept one.
                if (! String.IsNullOrWhiteSpace(this.cEmail)) {
                    cMsg="Hello "+this.cFullName;
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"Thank you for registering for the Herding Seminar.";
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"We look forward to seeing you on "+this.dEventDate.ToString("D")+".";
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"";
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"As a reminder, we will start at 8:00am.";
                    cMsg=cMsg+ChrW(13)+ChrW(10)+" Please remember your sunscreen, a hat, chair, and of course your dog, crate and leash";
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"";
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"Your confirmation number is:"+this.cConfNum;
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"";
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"Thanks again!";
                    cMsg=cMsg+ChrW(13)+ChrW(10)+"Fieldcraft Canine Training";
                    Message = new System.Net.Mail.MailMessage();
                    Message.From = new System.Net.Mail.MailAddress("office@canine-school.example","Jordan Pike");
                    Message.To.Add(this.cEmail);
                    Message.Subject = "Confirmation Email for Herding Seminar";
                    Message.Body = cMsg;
                    Sender.Credentials = new System.Net.NetworkCredential( "SMTP_USERNAME" ,"SMTP_PASSWORD");
                    Sender.Send(Message);
                }
            }
            catch ( Exception ) {
            }
        }
        public string Addr2
        {
            get { return cAddr2; }
            set { cAddr2 = value; }
        }
        public string Phone
        {
            get { return cPhone; }
            set { cPhone = value; }
        }
        public Decimal Amt
        {
            get { return nAmt; }
            set { nAmt = value; }
        }
        public string ID
        {
            get { return cID; }
            set { cID = value; }
        }
        /// <summary>
        /// Write-only; the value is read only by OpenConnection.
        /// </summary>
        public string ConnStr
        {
            set {
                cConnStr = value;
            }
        }
        public string Addr1
        {
            get { return cAddr1; }
            set { cAddr1 = value; }
        }
        public string DogName
        {
            get { return cDogName; }
            set { cDogName = value; }
        }
        public string State
        {
            get { return cState; }
            set { cState = value; }
        }
        public string Pmt
        {
            get { return cPmt; }
            set { cPmt = value; }
        }
        /// <summary>
        /// The connection is opened when none is held, and each database method on the instance
        /// releases it when done. ConnStr must be set before the first database call. Returns an empty string on
        /// success, otherwise the error text.
        /// </summary>
        public string OpenConnection() {
            string cErrMsg;
            try {
                // An existing connection is reused as is, so repeated opens without a close do not
                // create a second one.
                if (oConn == null) {
                    oConn=new OleDbConnection(cConnStr);
                    oConn.Open();
                }
                cErrMsg="";
            }
            catch ( Exception e ) {
                cErrMsg=e.Message;
                // Clearing the reference after a failed open lets the next call try again with a
                // new connection object.
                oConn=null;
            }
            return cErrMsg;
        }
        /// <summary>
        /// Releases the connection OpenConnection opened, if one is held.
        /// </summary>
        protected void CloseConnection() {
            // Null after the close lets the next OpenConnection build a new connection, since the
            // guard there checks only for null.
            if (oConn != null) {
                oConn.Close();
                oConn=null;
            }
        }
        public string FullName
        {
            get { return cFullName; }
            set { cFullName = value; }
        }
        public string Email
        {
            get { return cEmail; }
            set { cEmail = value; }
        }
    }
}
namespace cyleTix.SelneTor
{
    /// <summary>
    /// SQLString copies a string while replacing each apostrophe and each left square bracket with
    /// a space, leaving the length unchanged; for example "O'Neil [x]" becomes "O Neil  x]".
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    public class ConstClass {
        // Methods
        public static string SQLString(string cString) {
            string apose;
            string lbrace;
            int nLen;
            int i;
            string c;
            string cRet;
            apose="'";
            lbrace="[";
            // Reading Length throws on a null input, so callers get an exception rather than an
            // empty result; an empty input skips the loop and returns "".
            nLen=cString.Length;
            i=1;
            cRet="";
            while (i <= nLen) {
                // The loop walks positions 1 to nLen and asks SubStr3 for one character at each,
                // building the result by concatenation.
                c=QuasaTecFuncs.Functions.SubStr3(cString, (uint)i, 1);
                // Only these two characters are changed; every other character, including a right
                // bracket, is copied through.
                if (c == apose) {
                    cRet=cRet+" ";
                }
                else if (c == lbrace) {
                    cRet=cRet+" ";
                }
                else {
                    cRet=cRet+c;
                }
                i = i + 1;
            }
            return cRet;
        }
    }
}
