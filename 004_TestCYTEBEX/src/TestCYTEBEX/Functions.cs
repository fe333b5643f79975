/*
 * Runs a smoke test of the CYTEBEX event component and prints every step through QOut. It prints
 * one ConstClass SQLString result, then fills a single CYTEBEXEvent with sample registration
 * fields. It then calls Echo, OpenConnection, WriteTempRegistration, GetConfirmationNumber and
 * GetEventCost in that order on that same object. Each call returns a message string that counts
 * as success when Empty reports it empty. An exception skips the remaining steps, and the wait and
 * cleanup at the end still run.
 */
using System;
using System.Windows.Forms;

namespace TestCYTEBEX
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.CompilerGlobalScope]
    internal sealed class Functions
    {
        // This module serves as a container for Global Functions and Procedures
        // All members must be marked as STATIC (C#)
        private Functions()
        {
        }
        public static void Start()
        {
			Int32 nAdults = 0;
            // Init runs before any library call, so AppModule is set and both library methods have
            // run before QOut or CYTEBEXEvent are used.
            Module1.Init();
            cyleTix.SelneTor.CYTEBEXEvent oMIE;
            // cConfNumber starts null and is passed by ref to GetConfirmationNumber, so the
            // printed number is whatever that call leaves in it.
            String cMsg, cConfNumber = null;
            Decimal nCost;
            DateTime dEvtDate;
            try
            {
                QuasaTecFuncs.Functions.QOut("Starting ConstClass Test");
                QuasaTecFuncs.Functions.QOut(cyleTix.SelneTor.ConstClass.SQLString("Jane"));
                QuasaTecFuncs.Functions.QOut("Const class test finished");
                QuasaTecFuncs.Functions.QOut();

                QuasaTecFuncs.Functions.QOut("Starting CYTEBEXEvent Test");
                oMIE = new cyleTix.SelneTor.CYTEBEXEvent();
                oMIE.ConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=c:\\web\\devfest2008\\devfestdb\\registration.mdb;User Id=admin;Password=;";
                oMIE.FullName = "Jane Doe";
                oMIE.ID = "20";
                oMIE.Addr1 = "100 Main St";
                oMIE.Addr2 = "";
                oMIE.City = "Springfield";
                oMIE.State = "AL";
                oMIE.Postal = "00000";
                oMIE.Phone = "555-010-0000";
                oMIE.Email = "jane.doe@mail.example";
                oMIE.DogName = "Finn";
                oMIE.DogAge = "3";
                oMIE.DogBreed = "border Collie";
                QuasaTecFuncs.Functions.QOut("Testing Echo");
                QuasaTecFuncs.Functions.QOut(oMIE.Echo("Jane was here"));
                QuasaTecFuncs.Functions.QOut();

                QuasaTecFuncs.Functions.QOut("Testing opening a connection");
                cMsg = oMIE.OpenConnection();
                // An empty message prints "OK"; any other text is printed as the result itself.
                QuasaTecFuncs.Functions.QOut("Result : " + (QuasaTecFuncs.Functions.Empty(cMsg) ? "OK" : cMsg));
                QuasaTecFuncs.Functions.QOut();

                QuasaTecFuncs.Functions.QOut("Writing TempRegistration Record");
                cMsg = oMIE.WriteTempRegistration();
                QuasaTecFuncs.Functions.QOut("Result : " + (QuasaTecFuncs.Functions.Empty(cMsg) ? "OK" : cMsg));
                QuasaTecFuncs.Functions.QOut();

                QuasaTecFuncs.Functions.QOut("Getting the Confirmation Number");
                cMsg = oMIE.GetConfirmationNumber(ref cConfNumber);
                QuasaTecFuncs.Functions.QOut("Result : " + (QuasaTecFuncs.Functions.Empty(cMsg) ? "OK" : cMsg));
                QuasaTecFuncs.Functions.QOut("Conf Number is : " + cConfNumber);
                QuasaTecFuncs.Functions.QOut();

                // nCost starts from nAdults, which is 0, and dEvtDate starts as the default
                // DateTime. If GetEventCost leaves its ref arguments unchanged, a cost of 0 and
                // the default date are printed.
                nCost = nAdults;
                dEvtDate = new DateTime();
                cMsg = oMIE.GetEventCost(ref nCost, ref dEvtDate);
                QuasaTecFuncs.Functions.QOut("Result : " + (QuasaTecFuncs.Functions.Empty(cMsg) ? "OK" : cMsg));
                QuasaTecFuncs.Functions.QOut("Event Cost is: " + nCost.ToString());
                QuasaTecFuncs.Functions.QOut("Event Date is :" + dEvtDate.ToString());
                QuasaTecFuncs.Functions.QOut();

            }
            catch (Exception ex)
            {
                // The message box replaces QOut for failures, and no step after the failing call
                // runs.
                MessageBox.Show(ex.Message);
            }

            // This sits outside the try block, so the wait happens after both success and failure.
            QuasaTecFuncs.Functions._wait();
            oMIE = null;
            cConfNumber = null;
            cMsg = null;
            nCost = 0;
            dEvtDate = new DateTime();
            // Collect, then WaitForPendingFinalizers, blocks until finalizers of the just-dropped
            // objects have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
