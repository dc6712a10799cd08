/*
 * Calls each BLL's ValidateScript on one record that passes and on three that each break one rule,
 * checking the returned flag and the exact message list. A passing record must give no messages
 * and a failing one exactly one, so the other fields in each case are kept valid. The wording
 * differs by rule: a missing text field gives "is required", an unparseable date "is invalid", and
 * a blank date "is required." with a full stop.
 */
using System.Collections.Generic;
using appBLL;
using appMODEL;
using Xunit;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// The rules that Add and Update rest on, through each BLL's own ValidateScript.
    /// </summary>
    public class ValidationTests
    {
        [Fact]
        public void NamesValidation()
        {
            var bll = new NamesBLL();
            List<string> messages; bool status; string error;
            var good = new Names { Lastname = "Smith", Firstname = "Ann", Date_of_Birth_Str = "03/04/1970", Update_Date_Str = "01/02/2020" };
            Assert.True(bll.ValidateScript(good, out messages, out status, out error));
            Assert.Empty(messages);

            // A Lastname of only a space counts as missing.
            var noName = new Names { Lastname = " ", Firstname = "Ann", Date_of_Birth_Str = "03/04/1970", Update_Date_Str = "01/02/2020" };
            Assert.False(bll.ValidateScript(noName, out messages, out status, out error));
            Assert.Equal(new[] { "Lastname is required" }, messages);

            var badDate = new Names { Lastname = "Smith", Firstname = "Ann", Date_of_Birth_Str = "not a date", Update_Date_Str = "01/02/2020" };
            Assert.False(bll.ValidateScript(badDate, out messages, out status, out error));
            Assert.Equal(new[] { "Date_of_Birth is invalid" }, messages);

            var blankDate = new Names { Lastname = "Smith", Firstname = "Ann", Date_of_Birth_Str = "03/04/1970", Update_Date_Str = "" };
            Assert.False(bll.ValidateScript(blankDate, out messages, out status, out error));
            Assert.Equal(new[] { "Update_Date is required." }, messages);
        }

        [Fact]
        public void Client_CareValidation()
        {
            var bll = new Client_CareBLL();
            List<string> messages; bool status; string error;
            var good = new Client_Care { Case_Manager = "Jones", Nature_of_Care = "Rehab", First_Date_of_Episode_Str = "03/04/2019", Discharge_Date_Str = "05/06/2019" };
            Assert.True(bll.ValidateScript(good, out messages, out status, out error));
            Assert.Empty(messages);

            // Leaving Nature_of_Care unset, and so null, must fail the same way as blank text.
            var noCare = new Client_Care { Case_Manager = "Jones", First_Date_of_Episode_Str = "03/04/2019", Discharge_Date_Str = "05/06/2019" };
            Assert.False(bll.ValidateScript(noCare, out messages, out status, out error));
            Assert.Equal(new[] { "Nature_of_Care is required" }, messages);

            // Month 13 and day 45 are out of range whichever order the date is read in, so this
            // fails on parsing.
            var badDate = new Client_Care { Case_Manager = "Jones", Nature_of_Care = "Rehab", First_Date_of_Episode_Str = "03/04/2019", Discharge_Date_Str = "13/45/2019" };
            Assert.False(bll.ValidateScript(badDate, out messages, out status, out error));
            Assert.Equal(new[] { "Discharge_Date is invalid" }, messages);

            // An unset date string, which is null, is reported as required rather than invalid.
            var blankDate = new Client_Care { Case_Manager = "Jones", Nature_of_Care = "Rehab", Discharge_Date_Str = "05/06/2019" };
            Assert.False(bll.ValidateScript(blankDate, out messages, out status, out error));
            Assert.Equal(new[] { "First_Date_of_Episode is required." }, messages);
        }

        [Fact]
        public void Client_MngtValidation()
        {
            var bll = new Client_MngtBLL();
            List<string> messages; bool status; string error;
            var good = new Client_Mngt { Discipline = "Physio", Client_Status = "Open", First_Date_of_Contact_Str = "03/04/2019", Discharge_Date_Str = "05/06/2019" };
            Assert.True(bll.ValidateScript(good, out messages, out status, out error));
            Assert.Empty(messages);

            // Here the missing text is an empty string, not null or whitespace.
            var noDiscipline = new Client_Mngt { Discipline = "", Client_Status = "Open", First_Date_of_Contact_Str = "03/04/2019", Discharge_Date_Str = "05/06/2019" };
            Assert.False(bll.ValidateScript(noDiscipline, out messages, out status, out error));
            Assert.Equal(new[] { "Discipline is required" }, messages);

            // Non-date text in the first contact date gives the invalid message for that field
            // alone.
            var badDate = new Client_Mngt { Discipline = "Physio", Client_Status = "Open", First_Date_of_Contact_Str = "soon", Discharge_Date_Str = "05/06/2019" };
            Assert.False(bll.ValidateScript(badDate, out messages, out status, out error));
            Assert.Equal(new[] { "First_Date_of_Contact is invalid" }, messages);

            // A whitespace-only date string counts as blank, so it gets the required message, not
            // the invalid one.
            var blankDate = new Client_Mngt { Discipline = "Physio", Client_Status = "Open", First_Date_of_Contact_Str = "03/04/2019", Discharge_Date_Str = " " };
            Assert.False(bll.ValidateScript(blankDate, out messages, out status, out error));
            Assert.Equal(new[] { "Discharge_Date is required." }, messages);
        }
    }
}
