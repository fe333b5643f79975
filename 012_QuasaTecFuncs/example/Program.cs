// Short example of the runtime: creates a DBF table in a temporary folder from a structure array,
// appends records with FieldPut, lists with QOut the records that a FOR condition given as text
// selects (MCompile, VODBEval), formats numbers with Transform and dates with DToC after
// SetDateFormat, evaluates an expression with Evaluate and closes the table.
using System;
using System.IO;
using Vulcan;
using F = QuasaTecFuncs.Functions;

namespace RuntimeExample
{
    public static class Program
    {
        public static int Main()
        {
            string cDir = Path.Combine(Path.GetTempPath(), "qtexample" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cDir);
            __Array aStruct = new __Array((__Usual)new __Array((__Usual)"NAME", "C", 10, 0), new __Array((__Usual)"AGE", "N", 3, 0),
                new __Array((__Usual)"SALARY", "N", 9, 2), new __Array((__Usual)"BORN", "D", 8, 0));
            // lNew TRUE: the new table stays open in a new work area, under the alias PEOPLE
            F.DBCreate(Path.Combine(cDir, "people"), aStruct, "DBFNTX", true, "PEOPLE");

            string[] aNames = { "Ann", "Bob", "Cy", "Dora" };
            int[] aAges = { 42, 25, 37, 51 };
            double[] aSalaries = { 4200.5, 2800, 3950.75, 6100 };
            for (int i = 0; i < aNames.Length; i++)
            {
                F.DBAppend();
                F.FieldPut(1, aNames[i]);
                F.FieldPut(2, aAges[i]);
                F.FieldPut(3, aSalaries[i]);
                F.FieldPut(4, new __VODate(2024 - aAges[i], 3, 5));
            }

            F.SetDateFormat("dd.mm.yyyy");
            string cFor = "AGE > 30 .AND. SALARY < 5000";
            F.QOut("FOR " + cFor + ":");
            F.VODBEval(F.MCompile("QOut(NAME, Transform(SALARY, '9,999.99'), DToC(BORN))"), F.MCompile(cFor), __Usual._NIL, __Usual._NIL, __Usual._NIL, false);
            F.VODBGoTo(1);
            F.QOut("Record 1: " + F.Transform(F.FieldGet(3), "@E 9,999.99") + ", born " + F.DToC((__VODate)F.FieldGet(4)));
            F.QOut("Evaluate: " + (string)F.Evaluate("Upper(Trim(PEOPLE->NAME)) + ' is ' + Str(PEOPLE->AGE + 1, 3) + ' next year'"));

            F.DBCloseArea();
            F.QOut();
            Directory.Delete(cDir, true);
            return 0;
        }
    }
}
