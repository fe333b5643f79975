/*
 * Checks the registration class CYTEBEXEvent and ConstClass.SQLString against a registration.mdb
 * database in a fresh temp folder. The constructor points the JET_DATA_DIR environment variable at
 * that folder, and Scalar reads the same file back through Mono.Data.Sqlite to confirm what the
 * registration methods wrote. Those methods return an empty string on success and a message on
 * failure, so the assertions compare strings.
 */
using System;
using System.IO;
using System.Reflection;
using cyleTix.SelneTor;
using Mono.Data.Sqlite;
using Xunit;

namespace Registration.Tests
{
    // One class: the tests share the JET_DATA_DIR setting, so they run one after another.
    public class RegistrationTests : IDisposable
    {
        /// <summary>
        /// Rows written through this connection string are expected in registration.mdb inside
        /// cDir, which is where Scalar reads them.
        /// </summary>
        private const string ConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=c:\\web\\devfest2008\\devfestdb\\registration.mdb;User Id=admin;Password=;";
        private readonly string cDir = Path.Combine(Path.GetTempPath(), "cytebex-" + Guid.NewGuid().ToString("N"));

        public RegistrationTests()
        {
            Directory.CreateDirectory(cDir);
            // Set for each instance, and xUnit builds one instance per test, so every test starts
            // with an empty folder.
            Environment.SetEnvironmentVariable("JET_DATA_DIR", cDir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("JET_DATA_DIR", null);
            // Collecting garbage and running finalizers first lets connections that were never
            // disposed release the database file. A delete that still fails with IOException is
            // ignored, and the folder is left behind.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(cDir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Opens a new connection for each query and returns the first column of the first row;
        /// count(*) comes back as a long, hence 1L and 0L.
        /// </summary>
        private object Scalar(string cSql)
        {
            using (var oConn = new SqliteConnection("Data Source=" + Path.Combine(cDir, "registration.mdb")))
            {
                oConn.Open();
                using (var oCmd = new SqliteCommand(cSql, oConn))
                    return oCmd.ExecuteScalar();
            }
        }

        private static CYTEBEXEvent NewEvent(string cName, string cDog)
        {
            // Every field gets a fixed value and only the name and the dog vary. ID "20" ties the
            // registration to the EventID = 20 rows queried below.
            return new CYTEBEXEvent { ConnStr = ConnStr, FullName = cName, DogName = cDog, ID = "20", Addr1 = "1 Elm St", Addr2 = "", City = "Springfield", State = "AL", Postal = "00000", Phone = "555", Email = "", DogAge = "2", DogBreed = "Kelpie" };
        }

        [Fact]
        public void StartRunsEveryStepAgainstTheDatabase()
        {
            var oOut = new StringWriter();
            TextWriter oOld = Console.Out;
            Console.SetOut(oOut);
            try
            {
                // Loads the TestCYTEBEX assembly by name and calls its static Start method through
                // reflection, with Console.Out redirected so the printed lines can be checked.
                Assembly.Load("TestCYTEBEX").GetType("TestCYTEBEX.Functions").GetMethod("Start").Invoke(null, null);
            }
            finally
            {
                Console.SetOut(oOld);
            }
            // Splitting on NewLine keeps empty lines, so index 2 is the third printed line.
            string[] aLines = oOut.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Jane", aLines[2]);
            Assert.Contains("Jane was here", aLines);
            Assert.Equal(4, Array.FindAll(aLines, c => c == "Result : OK").Length);
            Assert.Equal(1L, Scalar("select count(*) from PendingRegistration where Name = 'Jane Doe' and EventID = 20"));
            // The printed confirmation number must match the stored one, so the expected line is
            // built from the database value.
            Assert.Contains("Conf Number is : " + Scalar("select ConfNum from PendingRegistration"), aLines);
            Assert.Contains("Event Cost is: 125", aLines);
            Assert.Contains("Event Date is :" + new DateTime(2008, 10, 18), aLines);
        }

        [Fact]
        public void WrongDataSourceGivesTheErrorOnEveryStep()
        {
            CYTEBEXEvent oEvt = NewEvent("Jane Doe", "Finn");
            oEvt.ConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=c:\\nowhere\\missing.mdb;";
            // OpenConnection returns the error message it met, and WriteTempRegistration turns a
            // failed open into its own fixed message.
            Assert.StartsWith("Could not find file", oEvt.OpenConnection());
            Assert.Equal("Error Opening Connection", oEvt.WriteTempRegistration());
            // The missing file must not be created in cDir as a side effect.
            Assert.False(File.Exists(Path.Combine(cDir, "missing.mdb")));
        }

        [Fact]
        public void SQLStringBlanksQuotesAndBrackets()
        {
            Assert.Equal("Jane", ConstClass.SQLString("Jane"));
            // Each ' and each [ becomes a blank while ] stays, so the 12 characters of "O'Brien
            // [x]'" give 12 back.
            Assert.Equal("O Brien  x] ", ConstClass.SQLString("O'Brien [x]'"));
            Assert.Equal("", ConstClass.SQLString(""));
        }

        [Fact]
        public void ConfirmationNumberIsTheRowOfThisRegistration()
        {
            // The second name contains a quote, which is stored blanked as "Pat O Neil".
            CYTEBEXEvent oFirst = NewEvent("Ann Lee", "Rex"), oSecond = NewEvent("Pat O'Neil", "Rex");
            string cFirst = null, cSecond = null;
            Assert.Equal("", oFirst.WriteTempRegistration());
            Assert.Equal("", oSecond.WriteTempRegistration());
            // The numbers are fetched in the reverse order of writing, so each one must come from
            // its own row rather than from the latest insert.
            Assert.Equal("", oSecond.GetConfirmationNumber(ref cSecond));
            Assert.Equal("", oFirst.GetConfirmationNumber(ref cFirst));
            Assert.Equal(Scalar("select ConfNum from PendingRegistration where Name = 'Pat O Neil'").ToString(), cSecond);
            Assert.Equal(Scalar("select ConfNum from PendingRegistration where Name = 'Ann Lee'").ToString(), cFirst);
            Assert.NotEqual(cFirst, cSecond);
        }

        [Fact]
        public void MoveConfNumIntoProductionMovesThePendingRow()
        {
            CYTEBEXEvent oEvt = NewEvent("Ann Lee", "Rex");
            string cConf = null;
            Assert.Equal("", oEvt.WriteTempRegistration());
            Assert.Equal("", oEvt.GetConfirmationNumber(ref cConf));

            // A second instance that holds only the connection, the amount and the payment method;
            // the confirmation number alone picks the pending row.
            CYTEBEXEvent oPay = new CYTEBEXEvent { ConnStr = ConnStr, Amt = 125.5m, Pmt = "Check" };
            Assert.Equal("", oPay.MoveConfNumIntoProduction(cConf));
            Assert.Equal(0L, Scalar("select count(*) from PendingRegistration"));
            // SQLite's || joins the payment method, amount and name into one string.
            Assert.Equal("Check|125.5|Ann Lee", Scalar("select PaymentBy || '|' || Amt || '|' || Name from Registration where ConfNum = " + cConf));
            // the instance is refilled from the stored registration and its event
            Assert.Equal("Rex", oPay.DogName);
            Assert.Equal(new DateTime(2008, 10, 18), oPay.EventDate);

            // A confirmation number that matches no row returns a message and moves nothing.
            Assert.NotEqual("", oPay.MoveConfNumIntoProduction("x1"));
            Assert.Equal(1L, Scalar("select count(*) from Registration"));
        }
    }
}
